using FaceAccessTool.AutoTask;
using FaceAccessTool.Model;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class DeviceTaskTests
    {
        /// <summary>
        /// A terminal on 127.0.0.2 that answers every call with a blank uptime.
        /// </summary>
        static DeviceTaskTests()
        {
            // A static constructor runs once, before this class's first test, so the listener
            // serves every test. It never reads the request and always sends the same body.
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.2:{CommonModel.DevPort}/");
            listener.Start();
            // Both time and uptime are empty strings, so the beat task gets no usable uptime from
            // this terminal.
            byte[] reply = Encoding.UTF8.GetBytes("{\"data\":{\"time\":\"\",\"uptime\":\"\"},\"msg\":\"success\",\"result\":0}");
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Runs an endless task until it has reported count times, then stops it.
        /// </summary>
        private static void RunUntil(ThreadStart task, List<object> reports, int count)
        {
            Assert.NotNull(StandIn.Terminal);
            var thread = new Thread(task) { IsBackground = true };
            thread.Start();
            // Polls at most 200 times at 100 ms, about 20 seconds, and stops as soon as enough
            // reports are in.
            for (int i = 0; i < 200 && reports.Count < count; i++)
            {
                Thread.Sleep(100);
            }
            // Abort ends the task's endless loop by raising ThreadAbortException in that thread on
            // .NET Framework.
            thread.Abort();
            // Exactly count: extra reports that arrive before the abort also fail the test.
            Assert.Equal(count, reports.Count);
        }

        [Fact]
        public void LineDeviceTaskReportsTheTerminalOnlineWithItsDetailsAndOfflineForAWrongPassword()
        {
            // Two rows with the same IP but different passwords: in list order, the first should
            // be reported online and the second offline.
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevLoginPass = StandIn.Password },
                new DeviceModel { DevIP = "127.0.0.1", DevLoginPass = "wrong" });
            var reports = new List<object>();
            // The handler locks the list because the task thread adds to it while RunUntil reads
            // Count.
            LineDeviceTask.LineDevice handler = (ip, device) => { lock (reports) reports.Add(device); };
            LineDeviceTask.EventLineDevice += handler;
            try
            {
                RunUntil(LineDeviceTask.TaskLineDevice, reports, 2);
            }
            finally
            {
                LineDeviceTask.EventLineDevice -= handler;
            }

            var online = (DeviceModel)reports[0];
            var parameters = StandIn.Terminal.Parameters;
            Assert.Equal(("在线", (string)parameters["Mac_addr"], (string)parameters["firmware_version"], (string)parameters["SN"], (string)parameters["model"]),
                (online.DevState, online.DevMac, online.EditionNumber, online.DevSN, online.DevModel));
            Assert.Equal(((string)parameters["CpuTemp"] + "℃", "未联网"), (online.CpuTemp, online.Internet));
            Assert.Equal("离线", ((DeviceModel)reports[1]).DevState);
        }

        [Fact]
        public void BeatDeviceTaskReportsTheTerminalsUptimePastATerminalWithABlankOne()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.2" }, new DeviceModel { DevIP = "127.0.0.1", DevLoginPass = StandIn.Password });
            var reports = new List<object>();
            BeatDeviceTask.BeatDevice handler = (ip, devTime, devHour) => reports.Add((ip, devTime, devHour));
            BeatDeviceTask.EventBeatDevice += handler;
            try
            {
                RunUntil(BeatDeviceTask.TaskBeatDevice, reports, 1);
            }
            finally
            {
                BeatDeviceTask.EventBeatDevice -= handler;
            }

            var (ip, devTime, devHour) = ((string, int, string))reports[0];
            Assert.Equal("127.0.0.1", ip);
            Assert.InRange(devTime, 0, 5);
            // The expected text has 0 days and 0 hours, followed by the same minutes; for example,
            // devTime 3 gives 0天0时3分.
            Assert.Equal($"0天0时{devTime}分", devHour);
        }
    }
}
