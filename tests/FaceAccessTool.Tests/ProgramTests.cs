/*
 * Starts the built FaceAccessTool.exe under mono as a separate process, talking to the terminal
 * that StandIn serves. The test watches the device.json the program writes in the shared current
 * folder. It expects the device to be marked online with the terminal's MAC and with equal sent
 * and answered ping counts, and expects the terminal's platformIp to point at the program's own
 * listener on port 9999. It then posts to that listener: an unreadable body should get an empty
 * reply, and a valid record should be stored under the device IP.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class ProgramTests
    {
        private static DeviceModel ReadDevice()
        {
            try
            {
                return CommonModel.DeviceJsonList?[0];
            }
            catch (JsonException)
            {
                return null;
            }
        }

        [Fact]
        public void StartStoresWhatTheTasksReportAndKeepsTheRecordsTheTerminalPushes()
        {
            Assert.NotNull(StandIn.Terminal);
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevLoginPass = StandIn.Password });
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FaceAccessTool.exe")}\"")
            {
                WorkingDirectory = Directory.GetCurrentDirectory(),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                try
                {
                    DeviceModel device = null;
                    // Polls for up to 200 × 100 ms = 20 s, stopping once the device is online and
                    // at least two ping rounds have been counted.
                    for (int i = 0; i < 200 && (device?.DevState != "在线" || device.NetworkNumber < 2); i++)
                    {
                        Thread.Sleep(100);
                        device = ReadDevice() ?? device;
                    }
                    Assert.Equal(("在线", (string)StandIn.Terminal.Parameters["Mac_addr"]), (device.DevState, device.DevMac));
                    Assert.True(device.NetworkNumber >= 2);
                    Assert.Equal(device.NetworkNumber, device.NormalNumber);
                    Assert.Equal("http://127.0.0.1:9999/", (string)StandIn.Terminal.Parameters["platformIp"]);

                    string record = JsonConvert.SerializeObject(new { Mac_addr = device.DevMac, name = "王五", face_base64 = "AQ==", templatePhoto = "Ag==" });
                    Assert.Equal("", HttpHelper.HttpRequest("http://127.0.0.1:9999/", "not a record", "POST", 10000));
                    HttpHelper.HttpRequest("http://127.0.0.1:9999/", record, "POST", 10000);
                    // Gives the program time to store the pushed record before the record list is
                    // read.
                    Thread.Sleep(500);
                    List<RecordModel> records = CommonModel.RecordList("127.0.0.1");
                    Assert.Equal("王五", Assert.Single(records).UserName);
                }
                finally
                {
                    // Kill runs in finally so the child process never outlives a failed assertion.
                    program.Kill();
                }
            }
        }
    }
}
