using FaceAccessTool.Model;
using FaceDevice;
using System.IO;
using System.Threading;

namespace FaceAccessTool.Tests
{
    /// <summary>
    /// The terminal stand-in, started once for all tests on 127.0.0.1:8091 (the port the tasks call),
    /// with one whitelisted person and a snapshot picture.
    /// </summary>
    public static class StandIn
    {
        public const string Password = "123456";
        public static readonly byte[] Snapshot = { 0xFF, 0xD8, 0xFF, 0xD9 };
        public static readonly Terminal Terminal;

        static StandIn()
        {
            string people = Path.GetTempFileName();
            File.WriteAllText(people, "[{\"employee_number\":\"1001\",\"name\":\"张三\",\"usertype\":\"white\"}]");
            string snapshot = Path.GetTempFileName();
            File.WriteAllBytes(snapshot, Snapshot);
            Terminal = new Terminal(Password, people, snapshot);
            new Thread(() => FaceDevice.Program.Serve(Terminal, CommonModel.DevPort)) { IsBackground = true }.Start();
            Thread.Sleep(1000);
        }
    }
}
