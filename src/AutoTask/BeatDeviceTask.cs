/*
 * Polls every device in the shared device list once a minute for its system time and uptime,
 * stores both on the device model, and raises EventBeatDevice so subscribers can show them.
 * TaskBeatDevice never returns, so it has to run on its own thread. An error on one device is
 * logged and the loop moves on to the next device, while an error in the pass as a whole is logged
 * and the loop starts over.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using static FaceAccessTool.Model.EnumModel;

namespace FaceAccessTool.AutoTask
{
    public class BeatDeviceTask
    {
        /// <summary>
        /// Handlers receive the device IP, the device time converted to an int, and the uptime
        /// string exactly as the device reported it.
        /// </summary>
        public delegate void BeatDevice(string ip, int devTime, string devHour);
        public static event BeatDevice EventBeatDevice;

        /// <summary>
        /// 同步设备系统时间和在线时长60s/次
        /// </summary>
        public static void TaskBeatDevice()
        {
            while (true)
            {
                try
                {
                    // The list is read again on every pass, so changes to
                    // CommonModel.DeviceJsonList are picked up on the next minute; a null list
                    // goes straight to the sleep.
                    List<DeviceModel> deviceList = CommonModel.DeviceJsonList;
                    if (deviceList != null)
                    {
                        foreach (var deviceInfo in deviceList)
                        {
                            try
                            {
                                StartingTime startingTime = SdkWebHelper.getSystemStartingTime(deviceInfo.DevIP, CommonModel.DevPort, deviceInfo.DevLoginPass);

                                // A null reply skips the device: its stored values stay as they
                                // were and no event is raised.
                                if (startingTime == null)
                                {
                                    continue;
                                }
                                // Convert.ToInt32 throws if time is not a whole number or does not
                                // fit in an int; the inner catch logs it and the device keeps its
                                // previous values.
                                deviceInfo.DevTime = Convert.ToInt32(startingTime.time);
                                deviceInfo.DevHour = startingTime.uptime;

                                EventBeatDevice?.Invoke(deviceInfo.DevIP, deviceInfo.DevTime, deviceInfo.DevHour);
                            }
                            catch (Exception ex)
                            {
                                string msg = $"TaskBeatDevice设备{deviceInfo.DevIP}出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                                SysLogHelper.LogMessage("TaskBeatDevice", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
                            }
                        }
                    }
                    // The sleep is inside the outer try, so an exception there skips it and the
                    // next pass starts at once.
                    Thread.Sleep(60000);
                }
                catch (Exception ex)
                {
                    string msg = $"TaskBeatDevice任务出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                    SysLogHelper.LogMessage("TaskBeatDevice", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
                }
            }
        }
    }
}
