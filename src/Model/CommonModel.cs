/*
 * Holds the tool's shared constants, mutable static flags and on-disk layout in one static class.
 * Every path property and method builds its location under the current working directory and
 * creates the missing folder or empty file on each access, so callers get a usable path without
 * any setup. The device list lives in device.json, while each device's user and record lists are
 * JSON files named by that device's IP. The all-record methods walk device.json and then read or
 * clear each device's record file, and the searched-device list is read from CacheHelper.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using FaceAccessTool.Helper;

namespace FaceAccessTool.Model
{
   /// <summary>
   /// Nothing here is instance state, so any flag set through this class is seen by the whole
   /// process; the cache key constants are prefixes that callers extend with a suffix, and
   /// RecordUrlCache begins with the full RecordCache text, so its keys also start with that
   /// prefix.
   /// </summary>
   public class CommonModel
    {
        /// <summary>
        /// 设备缓存
        /// </summary>
       public const string DevCache = "faceaccess:tool:device:";

       /// <summary>
       /// 搜索设备缓存
       /// </summary>
       public const string SearchDevCache = "faceaccess:tool:searchdevice:";

       /// <summary>
       /// 记录缓存
       /// </summary>
       public const string RecordCache = "faceaccess:tool:record:";

       /// <summary>
       /// 记录Url缓存
       /// </summary>
       public const string RecordUrlCache = "faceaccess:tool:record:record:";

       /// <summary>
       /// 设备端口
       /// </summary>
       public const int DevPort = 8091;

       /// <summary>
       /// 设备登入用户
       /// </summary>
       public const string DevLoginUser = "E3";

       /// <summary>
       /// 设备登入密码
       /// </summary>
       public const string DevLoginPass = "123456";

       /// <summary>
       /// 设备登入方式
       /// </summary>
       public const string DevLogType = "handle";

       /// <summary>
       /// 是否记录
       /// </summary>
       public static bool IsRecord = false;

       /// <summary>
       /// 设备ping
       /// </summary>
       public static bool PingStatus = true;

       /// <summary>
       /// 授权状态
       /// </summary>
       public static bool AuthorizationStatus = true;

       /// <summary>
       /// 升级路劲
       /// </summary>
       public static string UpFilePath = "";

       /// <summary>
       /// 升级状态
       /// </summary>
       public static bool UpStatus = false;

       /// <summary>
       /// rtsp消息
       /// </summary>
       public const string DevRtspPath = "rtsp://{0}:554/live/mainstream";

       /// <summary>
       /// 是否客显
       /// </summary>
       public static bool IsCustomer
       {
           get
           {
               // The setting is read again on every access; a missing IsCustomer key gives null,
               // which Convert.ToBoolean turns into false, while text other than true or false (in
               // any case) throws FormatException.
               var isCustomer = ConfigurationManager.AppSettings["IsCustomer"];
               return Convert.ToBoolean(isCustomer);
           }
        }


       /// <summary>
       /// 搜索设备列表
       /// </summary>
       public static List<SearchDeviceModel> SearchDeviceList
       {
           get
           {
               // Returns the list last stored under the key faceaccess:tool:searchdevice:list
               // through CacheHelper.Set, or null if nothing was stored or it has been removed.
               return CacheHelper.Get<List<SearchDeviceModel>>(SearchDevCache + "list");
           }
        }

       /// <summary>
       /// 设备语言
       /// </summary>
       /// <returns></returns>
       public static List<ComboBoxModel> DevLanguageList()
       {
           // A new list is built on each call, so callers may change it freely; ids run from 0 to
           // 7, and each item's id equals its position in the list.
           var list = new List<ComboBoxModel>();
           list.Add(new ComboBoxModel() { id = 0, text = "中文" });
           list.Add(new ComboBoxModel() { id = 1, text = "英文" });
           list.Add(new ComboBoxModel() { id = 2, text = "繁体中文" });
           list.Add(new ComboBoxModel() { id = 3, text = "日文" });
           list.Add(new ComboBoxModel() { id = 4, text = "韩语" });
           list.Add(new ComboBoxModel() { id = 5, text = "西班牙文" });
           list.Add(new ComboBoxModel() { id = 6, text = "法语" });
           list.Add(new ComboBoxModel() { id = 7, text = "意大利语" });
           return list;
       }

       /// <summary>
       /// 核酸
       /// </summary>
       /// <returns></returns>
       public static List<ComboBoxModel> DevHesuanList()
       {
           // Same pattern: ids 0 to 4 equal list positions, with 0 meaning no limit and the other
           // entries being time windows of increasing length.
           var list = new List<ComboBoxModel>();
           list.Add(new ComboBoxModel() { id = 0, text = "无限制" });
           list.Add(new ComboBoxModel() { id = 1, text = "24小时" });
           list.Add(new ComboBoxModel() { id = 2, text = "48小时" });
           list.Add(new ComboBoxModel() { id = 3, text = "72小时" });
           list.Add(new ComboBoxModel() { id = 4, text = "7天" });
           return list;
       }


        /// <summary>
        /// 全部记录列表
        /// </summary>
        /// <returns></returns>
        public static List<RecordModel> AllRecordList()
       {
           List<RecordModel> list = new List<RecordModel>();
           // DeviceJsonList is null when device.json is empty; that gives an empty list.
           foreach (var item in DeviceJsonList ?? new List<DeviceModel>())
           {
               // RecordJosnFilePath creates an empty record file for a device that has none, so
               // this loop leaves one file per listed device; a null list read from a file is
               // skipped, not added.
               var recordList = RecordList(item.DevIP);
               if (recordList != null)
               {
                   list.AddRange(recordList);
               }
           }
           return list;
       }

        /// <summary>
        /// 清空所有记录
        /// </summary>
        public static void EmptyAllRecord()
       {
           var list = new List<RecordModel>();
           foreach (var item in DeviceJsonList ?? new List<DeviceModel>())
           {
               // Writing null replaces the record file of each device listed in device.json;
               // record files of devices not in that list are left untouched.
               FileHelper.WriteJson(null,RecordJosnFilePath(item.DevIP));
           }
           // Record images for all devices share one folder, so this single call clears them after
           // the per-device JSON files have been reset.
           FileHelper.ClearFiles(RecordImgSavePath);
       }

       /// <summary>
       /// 清空记录
       /// </summary>
       /// <param name="devIp"></param>
       /// <returns></returns>
       public static void EmptyRecord(string devIp)
       {
           // Only this device's JSON file is reset; its images stay in the record image folder,
           // which every device shares.
           FileHelper.WriteJson(null, RecordJosnFilePath(devIp));
       }

       #region 文件夹路径
       /// <summary>
       /// 日志路径
       /// </summary>
       public static string DevLogFilePath
       {
           get
           {
                // Each getter in this region checks for its folder or file and creates it on every
                // access, so the returned path can be used at once, at the cost of a file-system
                // check per call.
                var filePath = Directory.GetCurrentDirectory()+"\\Log\\";
                if (!FileHelper.IsExistDirectory(filePath))
                {
                    FileHelper.CreateDirectory(filePath);
                }
                return filePath;
            }
       }

       /// <summary>
       /// 配置文件路径
       /// </summary>
       public static string IniPath
       {
           get
           {
               // An empty my.ini is created when it is absent, so code that reads IniPath finds a
               // file there.
               var path = Directory.GetCurrentDirectory() + "\\my.ini";
               if (!FileHelper.IsExistFile(path))
               {
                   FileHelper.CreateFile(path);
               }
               return path;
           }
        }

       /// <summary>
       /// 是否安装WINpcap
       /// </summary>
       public static bool IsWinPcapInit { get; set; }

       /// <summary>
       /// WINpcao文件路径
       /// </summary>
       public static string WinPcapPath
       {
           get
           {
               // Unlike the other paths, this one is neither checked nor created, so a caller has
               // to test for the installer itself.
               return Directory.GetCurrentDirectory() + "\\File\\WinPcap\\WinPcap_4_1_3.exe";
           }
        }

       /// <summary>
       /// 设备列表路径
       /// </summary>
       public static string DeviceJsonFilePath
       {
           get
           {
               // An empty device.json is created when missing; reading such a file gives the null
               // case that AllRecordList and EmptyAllRecord guard against.
               var path = Directory.GetCurrentDirectory() + "\\Json\\device.json";
               if (!FileHelper.IsExistFile(path))
               {
                   FileHelper.CreateFile(path);
               }
               return path;
           }
        }

       /// <summary>
       /// 用户列表文件路径
       /// </summary>
       /// <param name="devIp">设备IP</param>
       /// <returns></returns>
       public static string UserJosnFilePath(string devIp)
       {
           var path = UserJsonSavePath+$"{devIp}_user.json";
           if (!FileHelper.IsExistFile(path))
           {
               FileHelper.CreateFile(path);
           }
           return path;
       }

       /// <summary>
       /// 记录列表文件路径
       /// </summary>
       /// <param name="devIp">设备IP</param>
       /// <returns></returns>
       public static string RecordJosnFilePath(string devIp)
       {
           // Same naming with _record.json, so each device IP maps to exactly one record file.
           var path = RecordJsonSavePath + $"{devIp}_record.json";
           if (!FileHelper.IsExistFile(path))
           {
               FileHelper.CreateFile(path);
           }
           return path;
       }

       /// <summary>
       /// 用户列表文件保持路径
       /// </summary>
       public static string UserJsonSavePath
       {
           get
           {
               var path = Directory.GetCurrentDirectory() + @"\Json\user\";
               if (!FileHelper.IsExistDirectory(path))
               {
                   FileHelper.CreateDirectory(path);
               }
               return path;
           }
       }

       /// <summary>
       /// 记录列表文件保持路径
       /// </summary>
       public static string RecordJsonSavePath
       {
           get
           {
               var path = Directory.GetCurrentDirectory() + @"\Json\record\";
               if (!FileHelper.IsExistDirectory(path))
               {
                   FileHelper.CreateDirectory(path);
               }
               return path;
           }
       }

       /// <summary>
       /// 图片文件保存路径
       /// </summary>
       public static string UserImgSavePath
       {
           get
           {
               // This folder is nested inside the user JSON folder, so user lists and user photos
               // share one tree.
               var path = Directory.GetCurrentDirectory() + @"\Json\user\img\";
               if (!FileHelper.IsExistDirectory(path))
               {
                   FileHelper.CreateDirectory(path);
               }
               return path;
           }
       }

       /// <summary>
       /// 记录图片保存路径
       /// </summary>
       public static string RecordImgSavePath
       {
           get
           {
               var path = Directory.GetCurrentDirectory() + @"\Json\record\img\";
               if (!FileHelper.IsExistDirectory(path))
               {
                   FileHelper.CreateDirectory(path);
               }
               return path;
           }
       }

       /// <summary>
       /// 图片保存文件路径
       /// </summary>
       /// <param name="peopleNo"></param>
       /// <returns></returns>
       public static string UserImgPath(string peopleNo)
       {
         return UserImgSavePath + peopleNo + ".jpg";
      }
       /// <summary>
       /// 记录件图片保存路径
       /// </summary>
       /// <param name="peopleNo"></param>
       /// <returns></returns>
       public static string RecordImgPath(string peopleNo)
       {
           // Same scheme in the record image folder, which EmptyAllRecord clears with a single
           // call.
           return RecordImgSavePath + peopleNo + ".jpg";
        }


       /// <summary>
       /// 用户保存列表
       /// </summary>
       /// <param name="devIp"></param>
       /// <returns></returns>
       public static List<PeopleModel> UserList(string devIp)
       {
           // The file is read again on every call; no copy of the list is kept in memory.
           return FileHelper.ReadJson<List<PeopleModel>>(UserJosnFilePath(devIp));
      }

       /// <summary>
       /// 记录保存列表
       /// </summary>
       /// <param name="devIp"></param>
       /// <returns></returns>
       public static List<RecordModel> RecordList(string devIp)
       {
           return FileHelper.ReadJson<List<RecordModel>>(RecordJosnFilePath(devIp));
       }

       /// <summary>
       /// 设备保存列表
       /// </summary>
       public static List<DeviceModel> DeviceJsonList
       {
           get
           {
               // device.json is reread on every access, so AllRecordList and EmptyAllRecord each
               // see its current content and read it once per call.
               return FileHelper.ReadJson<List<DeviceModel>>(DeviceJsonFilePath);
            }
        }
        #endregion
    }

}
