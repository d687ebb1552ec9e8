/*
 * Pings every device in the shared list about once a second while CommonModel.PingStatus is true.
 * Total attempts are counted in NetworkNumber and answered pings in NormalNumber on each device,
 * so the loss rate can be derived from the two. EventPingDevice reports both counters after each
 * ping. The flag is checked only between passes, and one exception ends the current pass for the
 * remaining devices.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using static FaceAccessTool.Model.EnumModel;

namespace FaceAccessTool.AutoTask
{
    public class PingDeviceTask
    {
        public delegate void PingDevice(string ip, int networkNumber, int normalNumber);
        public static event PingDevice EventPingDevice;

        /// <summary>
        /// Ping检查,获取丢包率1s/次
        /// </summary>
        public static void TaskPingDevice()
        {
            while (CommonModel.PingStatus)
            {
                try
                {
                    List<DeviceModel> deviceList = CommonModel.DeviceJsonList;
                    if (deviceList != null)
                    {
                        foreach (var deviceInfo in deviceList)
                        {
                            bool pingStatus = ClientHelper.IsPing(deviceInfo.DevIP);
                            if (pingStatus)
                            {
                                deviceInfo.NormalNumber++;
                            }
                            // Example: after 10 pings with 9 replies, NetworkNumber is 10 and
                            // NormalNumber is 9, which is a 10% loss. Nothing here resets the
                            // counters, so a restarted loop continues counting from the old
                            // values.
                            deviceInfo.NetworkNumber++;

                            EventPingDevice?.Invoke(deviceInfo.DevIP, deviceInfo.NetworkNumber, deviceInfo.NormalNumber);
                        }
                    }

                    Thread.Sleep(1000);
                }
                catch (Exception ex)
                {
                    string msg = $"PingDeviceTask任务出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                    SysLogHelper.LogMessage("PingDeviceTask", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
                }
            }
        }
    }
}
