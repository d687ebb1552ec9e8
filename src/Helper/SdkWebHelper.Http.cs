/*
 * Sends HTTP requests to a device's web API and uploads files as multipart forms. Both HttpRequest
 * overloads pass straight through to HttpHelper. heartBeat and getDeviceParameter post a JSON body
 * holding the password to a path on the device with a 6-second timeout, then parse the reply as
 * ResultResponse. Any exception in those two is logged, and the method returns its default result.
 * Upload_Request opens a file and hands it to PostForm, which writes each form item between
 * boundary lines and reads the reply through HttpHelper. The classes after SdkWebHelper hold
 * properties only and contain no logic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms.VisualStyles;
using log4net.Repository.Hierarchy;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        /// <summary>
        /// 发送Json请求, 交给HttpHelper
        /// </summary>
        public static string HttpRequest(string url, string data, string method, int timeout)
        {
            return HttpHelper.HttpRequest(url, data, method, timeout);
        }

        /// <summary>
        /// 发送Json请求, 交给HttpHelper
        /// </summary>
        public static string HttpRequest(Type type, string url, string data, string method, int timeout)
        {
            // The type argument is never used, so this overload behaves exactly like the one
            // above.
            return HttpHelper.HttpRequest(url, data, method, timeout);
        }

        /// <summary>
        /// 以multipart/form-data提交表单, IsFile的项作为文件
        /// </summary>
        public static string PostForm(string url, List<FormItemModel> formItems, CookieContainer cookieContainer, string refererUrl, Encoding encoding, int timeOut)
        {
            // A null encoding falls back to UTF-8. The same encoding is used for part headers,
            // text values and reading the response.
            encoding = encoding ?? Encoding.UTF8;
            // The boundary is the current tick count in hex, so ticks of 255 would give "----ff".
            // It must not occur inside any part's content.
            string boundary = "----" + DateTime.Now.Ticks.ToString("x");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            // Both timeouts are in milliseconds. Upload_Request passes 60000, which is one minute.
            request.Timeout = timeOut;
            request.ReadWriteTimeout = timeOut;
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.CookieContainer = cookieContainer;
            request.Referer = refererUrl;
            using (Stream body = request.GetRequestStream())
            {
                foreach (FormItemModel item in formItems)
                {
                    // A file part's header ends with the blank line, so the raw bytes follow
                    // directly. A text part carries its value inline after the blank line. Keys,
                    // file names and values are inserted as they are, without escaping.
                    string header = item.IsFile
                        ? $"--{boundary}\r\nContent-Disposition: form-data; name=\"{item.Key}\"; filename=\"{item.FileName}\"\r\nContent-Type: application/octet-stream\r\n\r\n"
                        : $"--{boundary}\r\nContent-Disposition: form-data; name=\"{item.Key}\"\r\n\r\n{item.Value}";
                    byte[] headerBytes = encoding.GetBytes(header);
                    body.Write(headerBytes, 0, headerBytes.Length);
                    if (item.IsFile)
                    {
                        // Rewinding means the whole stream is sent even if it was read before. It
                        // also means the stream must support seeking, or setting Position throws.
                        item.FileContent.Position = 0;
                        item.FileContent.CopyTo(body);
                    }
                    // Every part, file or text, ends with CRLF so the next boundary line starts on
                    // its own line.
                    byte[] newLine = encoding.GetBytes("\r\n");
                    body.Write(newLine, 0, newLine.Length);
                }
                // The closing boundary has two trailing dashes to end the form. With an empty item
                // list, this is the only line sent.
                byte[] end = encoding.GetBytes($"--{boundary}--\r\n");
                body.Write(end, 0, end.Length);
            }
            // The request stream has already been closed by the using block before the response is
            // read.
            return HttpHelper.ReadResponse(request, encoding);
        }

        /// <summary>
        /// 上传一个文件, 表单项名为file
        /// </summary>
        public static string Upload_Request(string url, string filePath, string fileName)
        {
            // The using block keeps the file open until PostForm has copied it and the reply has
            // come back.
            using (FileStream file = File.OpenRead(filePath))
            {
                List<FormItemModel> formItems = new List<FormItemModel>();
                // Value is set to the path, but PostForm writes Value only for non-file items, so
                // the path is not sent.
                formItems.Add(new FormItemModel { Key = "file", Value = filePath, FileName = fileName, FileContent = file });
                // Cookies, referer and encoding are all null here, so no cookies or referer are
                // sent and PostForm falls back to UTF-8.
                return PostForm(url, formItems, null, null, null, 60000);
            }
        }

        /// <summary>
        /// 设备心跳, 0为在线, 失败返回-1
        /// </summary>
        public static int heartBeat(string IP, int Port, string pwd)
        {
            // The result stays -1 when the call throws, the reply is blank, or the reply
            // deserializes to null. Otherwise the device's own result code is returned, whatever
            // its value.
            int result = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/heartBeat", IP, Port);
                // The body is a JSON object with one password field, for example
                // {"password":"abc"}.
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 6000);
                if (!string.IsNullOrWhiteSpace(response))
                {
                    ResultResponse rp = JsonConvert.DeserializeObject<ResultResponse>(response);
                    if (rp != null)
                    {
                        result = rp.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("heartBeat", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        /// <summary>
        /// 获取设备参数, 失败返回null
        /// </summary>
        public static devPara getDeviceParameter(string IP, int Port, string pwd)
        {
            devPara result = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getDeviceParameter", IP, Port);
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 6000);
                if (!string.IsNullOrWhiteSpace(response))
                {
                    ResultResponse rp = JsonConvert.DeserializeObject<ResultResponse>(response);
                    // Only result 0 counts as success. The data field is turned back into text and
                    // parsed a second time as devPara.
                    if (rp != null && rp.result == 0)
                    {
                        result = JsonConvert.DeserializeObject<devPara>(rp.data.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getDeviceParameter", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }
    }

    public class CpuSn
    {
        public string sn { get; set; }
    }

    public class StartingTime
    {
        public string time { get; set; }
        public string uptime { get; set; }
    }

    /// <summary>
    /// BaseData and Platform have the same key/value shape but are separate types. Each list
    /// property uses one of them.
    /// </summary>
    public class PlatformDock
    {
        public string appid { get; set; }
        public string appkey { get; set; }
        public string equipmentId { get; set; }
        public string host { get; set; }
        public string manufacturerId { get; set; }
        public string password { get; set; }
        public List<Platform> platform { get; set; }
        public int platformType { get; set; }
        public int platformStatus { get; set; }
        public string port { get; set; }
        public string projectId { get; set; }
        public string projectName { get; set; }
        public string user { get; set; }
        public string updateTime { get; set; }
        public int updateNow { get; set; }
        public string websocket { get; set; }
        public int tangshanCode { get; set; }
        public List<BaseData> tangshanCodeArray { get; set; }
        public int tangshanPostion { get; set; }
        public List<BaseData> tangshanPostionArray { get; set; }
        public JlinkData jlinkData { get; set; }
    }

    public class JlinkData
    {
        public int jlinkSwitch { get; set; }
        public string jlinkUrl { get; set; }
        public string jlinkEquipmentId { get; set; }
        public int jlinkStatus { get; set; }
    }

    public class BaseData
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    public class Platform
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
