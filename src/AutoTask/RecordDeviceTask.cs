/*
 * Runs a small HTTP server that receives recognition records pushed by devices as JSON. Each
 * record becomes a RecordModel with display labels, its face images are saved to disk, and
 * EventRecordDevice is raised. Run blocks the thread that calls it and hands each accepted request
 * to the thread pool, so HandleRequest can run on several threads at once. End clears
 * CommonModel.IsRecord and closes the shared listener, which ends Run's loop through its catch
 * block. Records whose MAC matches no device in the list are dropped.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using static FaceAccessTool.Model.EnumModel;

namespace FaceAccessTool.AutoTask
{
    public class RecordDeviceTask
    {
        /// <summary>
        /// Handlers are called on a thread-pool thread, not on the thread that called Run.
        /// </summary>
        public delegate void RecordDevice(RecordModel model);
        public static event RecordDevice EventRecordDevice;

        /// <summary>
        /// Run creates this listener and End closes it; it stays null until Run is first called,
        /// which is why End uses a null-conditional close.
        /// </summary>
        private static HttpListener listener;

        /// <summary>
        /// 运行一个简易http服务器来接收识别记录
        /// </summary>
        public static void Run(string url)
        {
            try
            {
                // Setting the flag here means a new Run undoes an earlier End.
                CommonModel.IsRecord = true;
                listener = new HttpListener();
                // HttpListener only accepts a prefix that ends with a slash; a bad url throws here
                // and the error is logged.
                listener.Prefixes.Add(url);
                listener.Start();

                // The flag is only checked between requests. While GetContext is blocked waiting,
                // only closing the listener can end the wait.
                while (CommonModel.IsRecord)
                {
                    HttpListenerContext context = listener.GetContext();
                    // Each request gets its own pool thread, so a slow body read or image write
                    // does not hold up accepting the next request.
                    ThreadPool.QueueUserWorkItem(HandleRequest, context);
                }
            }
            catch (Exception ex)
            {
                string msg = $"RecordDeviceTask任务出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                SysLogHelper.LogMessage("RecordDeviceTask", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
        }

        /// <summary>
        /// 结束监听
        /// </summary>
        public static void End()
        {
            CommonModel.IsRecord = false;
            listener?.Close();
        }

        //处理请求，返回状态码200
        static void HandleRequest(object obj)
        {
            HttpListenerContext context = obj as HttpListenerContext;
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;

            try
            {
                List<byte> buffer = new List<byte>();

                byte[] data = new byte[2048];
                int length = 0, total = 0;
                // The body is read in 2048-byte chunks until Read returns 0; total always equals
                // buffer.Count, so the decode covers exactly the bytes received.
                do
                {
                    length = request.InputStream.Read(data, 0, data.Length);
                    total += length;
                    buffer.AddRange(data.Take(length));
                }
                while (length != 0);
                string bodyString = Encoding.UTF8.GetString(buffer.ToArray(), 0, total);

                // An empty body, a null deserialization result, or an unknown MAC returns early
                // without writing a JSON body. The finally still closes the response, so the
                // device receives HttpListener's default 200 status with an empty body.
                if (string.IsNullOrEmpty(bodyString))
                    return;

                JsonGRecord jsonGRecord = JsonConvert.DeserializeObject<JsonGRecord>(bodyString);

                if (jsonGRecord == null)
                    return;

                string mac = string.Empty;
                if (!string.IsNullOrEmpty(jsonGRecord.Mac_addr))
                {
                    // Newlines are removed before the exact, case-sensitive comparison with
                    // DevMac, which LineDeviceTask fills from the device's version query.
                    mac = jsonGRecord.Mac_addr.Replace("\n", "");
                }

                DeviceModel device = CommonModel.DeviceJsonList?.FirstOrDefault(x => x.DevMac == mac);
                if (device == null)
                {
                    return;
                }

                RecordModel recordModel = new RecordModel();
                recordModel.DevMac = mac;
                // IdentifyType values "0", "2" and "3" have their own labels; anything else,
                // including "1" or null, gets the default label.
                switch (jsonGRecord.IdentifyType)
                {
                    case "0":
                        recordModel.RecordType = "人脸识别";
                        break;
                    case "2":
                        recordModel.RecordType = "人证识别";
                        break;
                    case "3":
                        recordModel.RecordType = "IC卡识别";
                        break;
                    default:
                        recordModel.RecordType = "陌生人识别";
                        break;
                }

                // Only "0" and "1" are recognised here; every other value maps to the unknown
                // label.
                switch (jsonGRecord.resultStatus)
                {
                    case "0":
                        recordModel.ResultCode = "对比失败";
                        break;
                    case "1":
                        recordModel.ResultCode = "识别成功";
                        break;
                    default:
                        recordModel.ResultCode = "未知";
                        break;
                }

                recordModel.UserName = jsonGRecord.name;
                recordModel.PeopleNo = "";
                recordModel.IDNumber = jsonGRecord.idNum;
                recordModel.CardNo = jsonGRecord.icNum;

                // Each sex value is accepted in numeric, Chinese or English form.
                switch (jsonGRecord.sex)
                {
                    case "0":
                    case "男":
                    case "Male":
                        recordModel.Sex = "男";
                        break;
                    case "1":
                    case "女":
                    case "Female":
                        recordModel.Sex = "女";
                        break;
                    default:
                        recordModel.Sex = "未知";
                        break;
                }

                // F1 always keeps one decimal place, so 37 becomes "37.0" and 36.5 stays "36.5".
                recordModel.Temperature = jsonGRecord.temperature.ToString("F1");
                // With no time the record gets the current local time. Otherwise DateTime.Parse
                // uses the current culture and throws on unparsable text; the catch logs it and
                // the event is not raised.
                recordModel.MatchTime = string.IsNullOrEmpty(jsonGRecord.time) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : (DateTime.Parse(jsonGRecord.time)).ToString("yyyy-MM-dd HH:mm:ss");
                recordModel.DevName = jsonGRecord.devicename;
                recordModel.DevMac = mac;
                recordModel.DevIp = device.DevIP;
                recordModel.DevSN = jsonGRecord.SN;

                // A healthCode outside 0–3 leaves HealthCode unset, and likewise an rna.ret
                // outside 0–2 leaves RnaRet unset.
                switch (jsonGRecord.healthCode)
                {
                    case 0:
                        recordModel.HealthCode = "未启用";
                        break;
                    case 1:
                        recordModel.HealthCode = "绿码";
                        break;
                    case 2:
                        recordModel.HealthCode = "黄码";
                        break;
                    case 3:
                        recordModel.HealthCode = "红码";
                        break;
                }

                if (jsonGRecord.rna != null)
                {
                    switch (jsonGRecord.rna.ret)
                    {
                        case 0:
                            recordModel.RnaRet = "未知";
                            break;
                        case 1:
                            recordModel.RnaRet = "阴性";
                            break;
                        case 2:
                            recordModel.RnaRet = "阳性";
                            break;
                    }
                    recordModel.RnaTime = jsonGRecord.rna.time;
                    recordModel.RnaSrc = jsonGRecord.rna.src;
                }

                if (jsonGRecord.antiboby != null)
                {
                    recordModel.Vaccine = jsonGRecord.antiboby.src;
                    recordModel.VaccineTime = jsonGRecord.antiboby.time;
                }
                // Only the generated name is kept on the model; CommonModel.RecordImgPath turns it
                // into the file path the bytes are written to.
                string matchImage = RandomHelper.GetGuid(true, "N");
                string matchImagePath = CommonModel.RecordImgPath(matchImage);
                // face_base64 is decoded without any check, so a missing or invalid value throws.
                // The record is then logged as an error and no event or reply body is produced.
                File.WriteAllBytes(matchImagePath, Convert.FromBase64String(jsonGRecord.face_base64));
                recordModel.MatchImage = matchImage;

                if (!string.IsNullOrEmpty(jsonGRecord.templatePhoto))
                {
                    string templateImage = RandomHelper.GetGuid(true, "N");
                    string templateImagePath = CommonModel.RecordImgPath(templateImage);
                    File.WriteAllBytes(templateImagePath, Convert.FromBase64String(jsonGRecord.templatePhoto));
                    recordModel.TemplateImage = templateImage;
                }
                // The event is raised before the reply is written, so slow handlers delay the
                // device's response.
                EventRecordDevice?.Invoke(recordModel);
                response.StatusDescription = "200";
                response.StatusCode = 200;
                // The reply serializes to result 0, message "OK" and a null data field.
                ReturnResult res = new ReturnResult();
                res.result = 0;
                res.message = "OK";
                var arr = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(res));
                using (Stream output = response.OutputStream)
                {
                    output.Write(arr, 0, arr.Length);
                }
            }
            catch (Exception ex)
            {
                string msg = $"RecordDeviceTask处理记录出错,原因:{SysLogHelper.GetErrorLogInfo(ex, true, false)}";
                SysLogHelper.LogMessage("RecordDeviceTask", msg, SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            finally
            {
                // Close runs on every path, including early returns and errors, so every accepted
                // connection is completed.
                response.Close();
            }
        }

        /// <summary>
        /// Shape of the JSON reply sent to devices; data is never set here, so it is always
        /// serialized as null.
        /// </summary>
        public class ReturnResult
        {
            public int result { get; set; }
            public string message { get; set; }
            public Object data { get; set; }
        }
    }
}
