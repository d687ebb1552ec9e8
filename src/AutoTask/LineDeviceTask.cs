/*
 * Checks every device in the shared list every five seconds with a heartbeat call. A status of 0
 * marks the device online and refreshes its MAC, firmware, model, serial number, CPU temperature
 * and internet flag from two more device queries; any other result marks it offline.
 * EventLineDevice is raised for each device after each check, whether the check succeeded, failed
 * or threw, so subscribers always receive the latest state. TaskLineDevice loops forever and must
 * run on its own thread.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System;
using System.Collections.Generic;
using System.Threading;
using static FaceAccessTool.Model.EnumModel;

namespace FaceAccessTool.AutoTask
{
    public class LineDeviceTask
    {
        /// <summary>
        /// Handlers get the IP together with the device model that was just updated in the shared
        /// list.
        /// </summary>
        public delegate void LineDevice(string ip, DeviceModel deviceModel);
        public static event LineDevice EventLineDevice;

        /// <summary>
        /// 检查设备状态5s/次
        /// </summary>
        public static void TaskLineDevice()
        {
            while (true)
            {
                try
                {
                    List<DeviceModel> deviceList = CommonModel.DeviceJsonList;
                    if (deviceList != null)
                    {
                        foreach (var deviceInfo in deviceList)
                        {
                            try
                            {
                                int heartBeatStatus = SdkWebHelper.heartBeat(deviceInfo.DevIP, CommonModel.DevPort, deviceInfo.DevLoginPass);
                                // Only a return value of 0 counts as reachable; every other value
                                // takes the offline branch.
                                if (heartBeatStatus == 0)
                                {
                                    deviceInfo.DevState = "在线";

                                    // Both queries use the same port and password as the
                                    // heartbeat. If either call throws or returns null, the field
                                    // reads below throw, and the catch marks the device offline
                                    // even though the heartbeat succeeded.
                                    devPara devPara = SdkWebHelper.getDeviceParameter(deviceInfo.DevIP, CommonModel.DevPort, deviceInfo.DevLoginPass);
                                    DeviceVersion deviceVersion = SdkWebHelper.getDeviceVersion(deviceInfo.DevIP, CommonModel.DevPort, deviceInfo.DevLoginPass);

                                    // The MAC stored here is the value RecordDeviceTask matches
                                    // incoming records against, so records from a device are only
                                    // accepted after a successful pass here.
                                    deviceInfo.DevMac = deviceVersion.macaddr;
                                    deviceInfo.EditionNumber = deviceVersion.firmware_version;
                                    deviceInfo.EditionTime = deviceVersion.sysvertime;
                                    deviceInfo.DevModel = deviceVersion.model;
                                    deviceInfo.DevSN = devPara.SN;
                                    deviceInfo.CpuTemp = CommonHelper.GetCpuTemp(devPara.CpuTemp);
                                    // Internet is compared as text: only exactly "true" or "false"
                                    // set a label, and any other value clears the field instead of
                                    // keeping the old one.
                                    if (deviceVersion.Internet == "true")
                                    {
                                        deviceInfo.Internet = "已联网";
                                    }
                                    else if (deviceVersion.Internet == "false")
                                    {
                                        deviceInfo.Internet = "未联网";
                                    }
                                    else
                                    {
                                        deviceInfo.Internet = "";
                                    }
                                }
                                else
                                {
                                    // Going offline clears only the state and the internet flag;
                                    // MAC, firmware and the other details from the last good check
                                    // stay in place.
                                    deviceInfo.DevState = "离线";
                                    deviceInfo.Internet = "";
                                }
                            }
                            catch
                            {
                                // Every exception, including those from the detail queries, is
                                // swallowed without logging and treated as offline.
                                deviceInfo.DevState = "离线";
                                deviceInfo.Internet = "";
                            }
                            finally
                            {
                                // Because the call sits in finally, the event fires exactly once
                                // per device per pass on every path.
                                EventLineDevice?.Invoke(deviceInfo.DevIP, deviceInfo);
                            }
                        }
                    }

                    // This sleep is inside the try, so an exception in the outer block skips it
                    // and the loop retries immediately.
                    Thread.Sleep(5000);

                }
                catch (Exception ex)
                {
                    string msg = $"TaskLineDevice任务出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                    SysLogHelper.LogMessage("TaskLineDevice", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
                }
            }
        }
    }
}
