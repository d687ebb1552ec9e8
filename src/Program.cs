/*
 * Wires the device tasks to the files kept by CommonModel and starts them. Main first runs the
 * authorization task. It then subscribes handlers that print each report and store it, in the
 * device list file or in that device's record file. Next it sets every listed device's record push
 * address to the RecordUrl setting, starts three background threads, and runs RecordDeviceTask on
 * the main thread. Every file update takes one static lock, so two tasks reporting at once cannot
 * overwrite each other's read-modify-write.
 */
using FaceAccessTool.AutoTask;
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;

namespace FaceAccessTool
{
    public class Program
    {
        /// <summary>
        /// device.json 和记录文件的读写锁
        /// </summary>
        private static readonly object JsonLock = new object();

        /// <summary>
        /// 启动: 订阅任务事件, 设置设备记录推送地址, 启动设备任务并接收识别记录
        /// </summary>
        public static void Main(string[] args)
        {
            AuthorizationTask.TaskSysAuthorization();

            LineDeviceTask.EventLineDevice += (ip, device) =>
            {
                Console.WriteLine($"{ip} 状态:{device.DevState} MAC:{device.DevMac} SN:{device.DevSN} 版本:{device.EditionNumber}({device.EditionTime}) 型号:{device.DevModel} CPU温度:{device.CpuTemp} {device.Internet}");
                // Only the fields the line task reports are copied onto the stored row; DevTime,
                // DevHour and the ping counts set by the other handlers keep their values.
                UpdateDevice(ip, row =>
                {
                    row.DevState = device.DevState;
                    row.DevMac = device.DevMac;
                    row.DevSN = device.DevSN;
                    row.EditionNumber = device.EditionNumber;
                    row.EditionTime = device.EditionTime;
                    row.DevModel = device.DevModel;
                    row.CpuTemp = device.CpuTemp;
                    row.Internet = device.Internet;
                });
            };
            BeatDeviceTask.EventBeatDevice += (ip, devTime, devHour) =>
            {
                Console.WriteLine($"{ip} 在线时长:{devTime}分钟 {devHour}");
                UpdateDevice(ip, row =>
                {
                    row.DevTime = devTime;
                    row.DevHour = devHour;
                });
            };
            PingDeviceTask.EventPingDevice += (ip, networkNumber, normalNumber) =>
            {
                Console.WriteLine($"{ip} Ping:{normalNumber}/{networkNumber}");
                UpdateDevice(ip, row =>
                {
                    row.NetworkNumber = networkNumber;
                    row.NormalNumber = normalNumber;
                });
            };
            RecordDeviceTask.EventRecordDevice += record =>
            {
                Console.WriteLine($"{record.DevIp} 识别记录:{record.RecordType} {record.ResultCode} {record.UserName} {record.MatchTime}");
                // Same lock as UpdateDevice. A null list, as RecordList gives when a device has no
                // records, starts a new one. The whole list is then written back, so the file
                // grows by one entry per record.
                lock (JsonLock)
                {
                    List<RecordModel> recordList = CommonModel.RecordList(record.DevIp) ?? new List<RecordModel>();
                    recordList.Add(record);
                    FileHelper.WriteJson(recordList, CommonModel.RecordJosnFilePath(record.DevIp));
                }
            };

            // Read once and used both for each device's push address and for RecordDeviceTask.Run;
            // a missing key gives null.
            string url = ConfigurationManager.AppSettings["RecordUrl"];
            List<DeviceModel> deviceList = CommonModel.DeviceJsonList;
            // A null device list, as an empty device file gives, skips the push setup, but the
            // tasks still start.
            if (deviceList != null)
            {
                foreach (var deviceInfo in deviceList)
                {
                    // The result is only printed, so a device that refuses or cannot be reached
                    // does not stop startup.
                    int result = SdkWebHelper.setIdentifyCallBck(deviceInfo.DevIP, CommonModel.DevPort, deviceInfo.DevLoginPass, 1, url);
                    Console.WriteLine($"{deviceInfo.DevIP} 记录推送地址 {url}: {result}");
                }
            }

            // Background threads do not keep the process alive: if RecordDeviceTask.Run returns,
            // Main ends and these threads stop with it.
            new Thread(LineDeviceTask.TaskLineDevice) { IsBackground = true }.Start();
            new Thread(BeatDeviceTask.TaskBeatDevice) { IsBackground = true }.Start();
            new Thread(PingDeviceTask.TaskPingDevice) { IsBackground = true }.Start();
            RecordDeviceTask.Run(url);
        }

        /// <summary>
        /// 把任务报告的值存入 device.json 中该设备的一行
        /// </summary>
        private static void UpdateDevice(string ip, Action<DeviceModel> update)
        {
            // Reads the list, changes one row and writes the whole list back under the lock. An IP
            // not in the list, or a null list, leaves the file untouched. With duplicate IPs only
            // the first matching row is updated.
            lock (JsonLock)
            {
                List<DeviceModel> deviceList = CommonModel.DeviceJsonList;
                DeviceModel row = deviceList?.FirstOrDefault(x => x.DevIP == ip);
                if (row != null)
                {
                    update(row);
                    FileHelper.WriteJson(deviceList, CommonModel.DeviceJsonFilePath);
                }
            }
        }
    }
}
