/*
 * Checks that PingDeviceTask.TaskPingDevice reports, for each listed device IP, how many pings it
 * sent and how many were answered, and that it returns once CommonModel.PingStatus turns false.
 * The handler keeps the latest counts per IP and clears PingStatus once both devices have
 * reported, so the thread should end within the 20-second join.
 */
using FaceAccessTool.AutoTask;
using FaceAccessTool.Model;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class PingDeviceTaskTests
    {
        [Fact]
        public void CountsEveryPingAndTheAnsweredOnesUntilPingStatusIsCleared()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1" }, new DeviceModel { DevIP = "no-such-terminal.invalid" });
            var counts = new Dictionary<string, (int, int)>();
            PingDeviceTask.PingDevice handler = (ip, networkNumber, normalNumber) =>
            {
                counts[ip] = (networkNumber, normalNumber);
                // Stays true after the first report (one key) and turns false only once both IPs
                // have reported.
                CommonModel.PingStatus = counts.Count < 2;
            };
            PingDeviceTask.EventPingDevice += handler;
            try
            {
                var task = new Thread(PingDeviceTask.TaskPingDevice);
                task.Start();
                Assert.True(task.Join(20000));
            }
            finally
            {
                PingDeviceTask.EventPingDevice -= handler;
                // Set back to true so that tasks started by later tests do not stop at once.
                CommonModel.PingStatus = true;
            }

            Assert.Equal((1, 1), counts["127.0.0.1"]);
            // A name under .invalid never resolves, so its one ping is sent but never answered.
            Assert.Equal((1, 0), counts["no-such-terminal.invalid"]);
        }
    }
}
