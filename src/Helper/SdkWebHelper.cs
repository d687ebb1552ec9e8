/*
 * Wraps a device's HTTP interface as static calls that each take the device IP, port and password
 * and return a parsed object or an integer result code. The read calls and the restore calls
 * serialize the password into a JSON body, send it through HttpRequest and unwrap a ResultResponse
 * envelope whose result field is 0 on success. The two upload calls put the password in the query
 * string instead and send a local file through Upload_Request. Each method catches any exception,
 * logs it through SysLogHelper under the method's own name, and returns its default (null or -1)
 * rather than throwing, so callers must check the return value. The methods share no state and can
 * be called in any order.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;

namespace FaceAccessTool.Helper
{
    //SDK接口API

    //APIs for sdk web.
    public partial class SdkWebHelper
    {
        //获取设备版本号。

        public static DeviceVersion getDeviceVersion(string IP, int Port, string pwd)
        {
            // Stays null unless the envelope parses with result 0, so null covers a network
            // failure, an empty reply, a nonzero result and a parse error alike.
            DeviceVersion DeviceVersion = null;
            try
            {
                // Plain http with no path prefix; IP may be a host name or address, as it is
                // inserted into the URL unchanged.
                string requestUrl = string.Format("http://{0}:{1}/getDeviceVersion", IP, Port);
                var postData = new
                {
                    password = pwd
                };
                // The anonymous object serializes as {"password":"..."}, so the device sees the
                // field name password exactly.
                var responseHtml = HttpRequest(requestUrl, JsonConvert.SerializeObject(postData), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    //成功的请求：
                    //{“data”:{“ModuleId”:0,“IIP”:“100.100.1.49”,“FPGAVersion”:807,“SerialNo”:1510,“SipVersion”:3,“PicLibVer”:1,“MCUVersion”:varchar(768),“BPVersion”:766,“UVersion”:65}, "msg":"success", "result":0}
                    //失败的请求：
                    //{"data":{},"msg":"fail","result":…}

                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    // A reply of only whitespace is skipped above, and the JSON literal null
                    // deserializes to a null envelope, so both leave the result null.
                    if (responseResult != null)
                    {
                        if (responseResult.result == 0)
                        {
                            // The inner data token is turned back into text and parsed a second
                            // time into the target type; if data is null, ToString throws and the
                            // catch below logs it and returns null.
                            DeviceVersion = JsonConvert.DeserializeObject<DeviceVersion>(responseResult.data.ToString());
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Logs to file only; the exception is swallowed here, so nothing propagates to the
                // caller.
                SysLogHelper.LogMessage("getDeviceVersion",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // Null means failure for any reason, and the caller cannot tell which.
            return DeviceVersion;
        }


        //获取设备抓拍到图片。

        public static SnapPic getDeviceSnapPicture(string IP, int Port, string pwd)
        {
            // Same null-on-failure contract as getDeviceVersion.
            SnapPic SnapPic = null;
            try
            {
                string requestUrl = string.Format("http://{0}:{1}/getDeviceSnapPicture", IP, Port);
                var postData = new
                {
                    password = pwd
                };
                // Same JSON password body and 60000 argument as the other JSON calls.
                var responseHtml = HttpRequest(requestUrl, JsonConvert.SerializeObject(postData), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    //成功的请求：
                    //{"data":{"PicData":strin..,"RGB":1530,"RecordID":2951,"RecordType":"User","ReplyID":15},"msg":"success","result":20..}
                    //2022年2月17日 16:17:01 返回报文格式修改
                    //{"data":{"data":{"enPersonType":101,"nCapSendTime":1645085821,"nRecordType":0,"szBase64Image":"/9j/4AAQ……wA="},"msg":"success","result":0}
                    //失败的请求
                    //{"data":{},"msg":"fail","result":…}
                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    if (responseResult != null)
                    {
                        if (responseResult.result == 0)
                        {
                            // The SnapPic shape has to match the fields inside data, because
                            // fields it does not declare are dropped on this second parse.
                            SnapPic = JsonConvert.DeserializeObject<SnapPic>(responseResult.data.ToString());
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception in the request or in either parse ends here, and null is returned.
                SysLogHelper.LogMessage("getDeviceSnapPicture",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // Null when no picture could be read; callers must check it before use.
            return SnapPic;
        }


        //上传自定义LOGO。

        public static int setDeviceLogo(string IP, int Port, string pwd, string Filepath)
        {
            // -1 is left when an exception occurs or the reply cannot be parsed into an envelope;
            // an empty reply instead yields 1 below.
            int result = -1;
            try
            {
                // The password goes in the query string, so it is escaped; for example "a b&c"
                // becomes "a%20b%26c", and without this the & would split the parameter.
                string requestUrl = string.Format("http://{0}:{1}/setDeviceLogo?password={2}", IP, Port, Uri.EscapeDataString(pwd));
                List<FormItemModel> InputFiles = new List<FormItemModel>();
                // File.OpenRead throws for a missing or locked path, so a bad Filepath ends in the
                // catch and returns -1.
                InputFiles.Add(new FormItemModel { Key = "file", Value = Filepath, FileName = Path.GetFileName(Filepath), FileContent = File.OpenRead(Filepath) });
                string responseHtml;
                // The using block closes the opened file stream once Upload_Request returns, even
                // if it throws.
                using (InputFiles[0].FileContent)
                {
                    // The remote file name is the local file's name, e.g. "C:\\img\\logo.png" is
                    // sent as "logo.png".
                    responseHtml = Upload_Request(requestUrl, Filepath, Path.GetFileName(Filepath));
                }
                //成功的请求：
                //{"msg":"fail", "result" : 1}
                //失败的请求：
                //{"data":{},"msg":"fail","result":…}

                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    //修正结果
                    responseHtml = responseHtml.Substring(0, responseHtml.LastIndexOf("}") + 1);
                    // The reply was cut after its last closing brace to drop trailing bytes; with
                    // no brace LastIndexOf gives -1, the cut length is 0, the empty text parses to
                    // null and the result stays -1.
                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    if (responseResult != null)
                    {
                        // The device's own code is returned as is, so 0 means success and any
                        // other value is passed through.
                        result = responseResult.result;
                    }
                }
                else
                {
                    // An empty or whitespace reply is reported as 1, which is distinct from the -1
                    // used for exceptions.
                    result = 1;
                }

            }
            catch (Exception ex)
            {
                // Upload, file and parse errors all end here, and -1 is returned.
                SysLogHelper.LogMessage("setDeviceLogo",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // -1 for an exception or unparsable reply, 1 for an empty reply, otherwise the
            // device's result code.
            return result;
        }


        //恢复初始默认Logo图片。

        public static int restoreDeviceLogo(string IP, int Port, string pwd)
        {
            // Unlike the upload calls, an empty reply leaves -1 here, because there is no else
            // branch.
            int result = -1;
            try
            {
                string requestUrl = string.Format("http://{0}:{1}/restoreDeviceLogo", IP, Port);
                var postData = new
                {
                    password = pwd
                };
                // No data field is read for this call; only the envelope's result is used.
                var responseHtml = HttpRequest(requestUrl, JsonConvert.SerializeObject(postData), "POST", 60000);
                //成功的请求：
                //{"msg":"success", "result" : 0}
                //失败的请求：
                //{"data":{},"msg":"fail","result":…}
                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    if (responseResult != null)
                    {
                        // The device's code is passed through unchanged; 0 means the default logo
                        // was restored.
                        result = responseResult.result;
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("restoreDeviceLogo",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // -1 when the call failed before a usable envelope was read.
            return result;
        }


        // 2022-04-11 新增 上传UI文件

        public static int setDeviceUI(string IP, int Port, string pwd, string Filepath)
        {
            // Same result contract as setDeviceLogo: -1 for an exception or parse failure, 1 for
            // an empty reply.
            int result = -1;
            try
            {
                // The name sent to the device comes from RandomHelper rather than from the local
                // path, so the local file name does not reach the device.
                string fileName = RandomHelper.GetGuid(true, "N");
                // Escaped for the same reason as in setDeviceLogo.
                string requestUrl = string.Format("http://{0}:{1}/setDeviceUI?password={2}", IP, Port, Uri.EscapeDataString(pwd));
                List<FormItemModel> InputFiles = new List<FormItemModel>();
                // Opening the file here is what makes a missing path fail early into the catch.
                InputFiles.Add(new FormItemModel { Key = "file", Value = Filepath, FileName = fileName, FileContent = File.OpenRead(Filepath) });
                string responseHtml;
                using (InputFiles[0].FileContent)
                {
                    // The third argument is the generated name, not Path.GetFileName as in
                    // setDeviceLogo.
                    responseHtml = Upload_Request(requestUrl, Filepath, fileName);
                }
                //成功的请求：
                //{"msg":"fail", "result" : 1}
                //失败的请求：
                //{"data":{},"msg":"fail","result":…}

                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    //修正结果
                    responseHtml = responseHtml.Substring(0, responseHtml.LastIndexOf("}") + 1);
                    // Same trailing-text trim and parse as setDeviceLogo, so a reply with no brace
                    // leaves -1.
                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    if (responseResult != null)
                    {
                        result = responseResult.result;
                    }
                }
                else
                {
                    // An empty reply is reported as 1, as in setDeviceLogo.
                    result = 1;
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceUI",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // Returned to the caller, which has to compare it with 0 to detect success.
            return result;
        }


        //2022-04-11 新增 恢复首默认UI图片。

        public static int restoreDeviceUI(string IP, int Port, string pwd)
        {
            // -1 survives an empty reply, a null envelope and any exception.
            int result = -1;
            try
            {
                string requestUrl = string.Format("http://{0}:{1}/restoreDeviceUI", IP, Port);
                var postData = new
                {
                    password = pwd
                };
                // JSON body with the password, the same as restoreDeviceLogo but sent to the UI
                // endpoint.
                var responseHtml = HttpRequest(requestUrl, JsonConvert.SerializeObject(postData), "POST", 60000);
                //成功的请求：
                //{"msg":"success", "result" : 0}
                //失败的请求：
                //{"data":{},"msg":"fail","result":…}
                if (!string.IsNullOrWhiteSpace(responseHtml))
                {
                    var responseResult = JsonConvert.DeserializeObject<ResultResponse>(responseHtml);
                    if (responseResult != null)
                    {
                        // The device's code is passed through; 0 means success.
                        result = responseResult.result;
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("restoreDeviceUI",
                                SysLogHelper.GetErrorLogInfo(ex, false, false),
                                SysLogHelper.LogLevel.Error,
                                SysLogHelper.WriteLogType.FileLog,
                                "");
            }
            // The integer contract matches restoreDeviceLogo.
            return result;
        }

    }
}
