/*
 * Static helpers that send commands to a face-access device over HTTP at the given IP and port,
 * with the device password carried in each request. Four of the methods POST a JSON body holding
 * the password, plus a settings object for the network setter, and read back a ResultResponse
 * envelope. The setter and the delete method return the envelope's result code, with -1 if no
 * usable reply arrived. The two getters return the envelope's data as a typed object only when the
 * result is 0, and null otherwise. The advert upload instead sends the files as a multipart form
 * and puts the password in the query string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// SDK HTTP交互
    /// </summary>
    public partial class SdkWebHelper
    {
        /// <summary>
        /// 设置设备网络
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public static int setDeviceNetwork(string IP, int Port, string pwd, DeviceNetwork para)
        {
            // Stays -1 when the reply is blank, deserializes to null, or any step throws, so
            // callers cannot tell those cases apart.
            int result = -1;
            try
            {
                string reqpara = string.Format("http://{0}:{1}/setDeviceNetwork", IP, Port);
                // The ExpandoObject serializes as a plain JSON object, here
                // {"password":...,"data":{...}}, with the network settings nested under data.
                dynamic obj = new System.Dynamic.ExpandoObject();
                obj.password = pwd;
                obj.data = para;
                string response_para = SdkWebHelper.HttpRequest(typeof(SdkWebHelper), reqpara, JsonConvert.SerializeObject(obj), "POST", 60000);
                // A null or whitespace reply skips parsing and keeps the -1 default.
                if (!string.IsNullOrWhiteSpace(response_para))
                {
                    ResultResponse oper_model = JsonConvert.DeserializeObject<ResultResponse>(response_para);
                    if (oper_model != null)
                    {
                        // The device's own code is passed through unchanged; the getters in this
                        // class treat 0 as success.
                        result = oper_model.result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the method name and never rethrown, so the caller
                // only sees the -1.
                SysLogHelper.LogMessage("setDeviceNetwork", SysLogHelper.GetErrorLogInfo(ex, false, false));
            }
            return result;
        }

        /// <summary>
        /// 获取设备网络
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static DeviceNetwork getDeviceNetwork(string IP, int Port, string pwd)
        {
            // Null is returned for every failure path: no reply, non-zero result, or a parse
            // exception.
            DeviceNetwork result = null;
            try
            {
                string reqpara = string.Format("http://{0}:{1}/getDeviceNetwork", IP, Port);
                dynamic obj = new System.Dynamic.ExpandoObject();
                obj.password = pwd;
                string response_para = SdkWebHelper.HttpRequest(typeof(SdkWebHelper), reqpara, JsonConvert.SerializeObject(obj), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(response_para))
                {
                    ResultResponse oper_model = JsonConvert.DeserializeObject<ResultResponse>(response_para);
                    if (oper_model != null)
                    {
                        // Any non-zero device code leaves the result null without logging
                        // anything.
                        if (oper_model.result == 0)
                        {
                            // The data member is turned back into JSON text with ToString and
                            // parsed again as DeviceNetwork; if data is null, ToString throws, and
                            // the catch below logs it and null is returned.
                            result = JsonConvert.DeserializeObject<DeviceNetwork>(oper_model.data.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getDeviceNetwork", SysLogHelper.GetErrorLogInfo(ex, false, false));
            }

            return result;
        }

        /// <summary>
        /// 获取设备抓拍照片
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static SnapPic getDeviceSnapFace(string IP, int Port, string pwd)
        {
            SnapPic result = null;
            try
            {
                string reqpara = string.Format("http://{0}:{1}/getDeviceSnapFace", IP, Port);
                dynamic obj = new System.Dynamic.ExpandoObject();
                obj.password = pwd;
                string response_para = SdkWebHelper.HttpRequest(typeof(SdkWebHelper), reqpara, JsonConvert.SerializeObject(obj), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(response_para))
                {
                    ResultResponse oper_model = JsonConvert.DeserializeObject<ResultResponse>(response_para);
                    if (oper_model != null)
                    {
                        if (oper_model.result == 0)
                        {
                            // Same two-step parse as getDeviceNetwork, here into a SnapPic; a
                            // missing data member ends in the catch block and a null result.
                            result = JsonConvert.DeserializeObject<SnapPic>(oper_model.data.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getDeviceSnapFace", SysLogHelper.GetErrorLogInfo(ex, false, false));
            }

            return result;
        }

        /// <summary>
        /// 删除广告图片
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public static int deleteAllDeviceAdvertPicture(string IP, int Port, string pwd)
        {
            int result = -1;
            try
            {
                string reqpara = string.Format("http://{0}:{1}/deleteAllDeviceAdvertPicture", IP, Port);
                dynamic obj = new System.Dynamic.ExpandoObject();
                obj.password = pwd;
                string response_para = SdkWebHelper.HttpRequest(typeof(SdkWebHelper), reqpara, JsonConvert.SerializeObject(obj), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(response_para))
                {
                    ResultResponse oper_model = JsonConvert.DeserializeObject<ResultResponse>(response_para);
                    if (oper_model != null)
                    {
                        result = oper_model.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("deleteAllDeviceAdvertPicture", SysLogHelper.GetErrorLogInfo(ex, false, false));
            }
            return result;
        }

        /// <summary>
        /// 添加广告图片
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public static int addDeviceAdvertPicture(string IP, int Port, string pwd, string[] fileList)
        {
            int result = -1;
            try
            {
                // The body is a multipart form, so the password travels in the query string and is
                // escaped first, e.g. "a b&c" becomes "a%20b%26c".
                string reqpara = string.Format("http://{0}:{1}/addDeviceAdvertPicture?password={2}", IP, Port, Uri.EscapeDataString(pwd));

                List<FormItemModel> formModelList = new List<FormItemModel>();
                for (int i = 0; i < fileList.Length; i++)
                {
                    // Form keys are numbered by position, file0, file1 and so on; each file's
                    // stream is opened here and stays open until after the post.
                    formModelList.Add(new FormItemModel() { Key = "file" + i.ToString(), Value = fileList[i], FileName = Path.GetFileName(fileList[i]), FileContent = File.OpenRead(fileList[i]) });
                }

                // An empty fileList still posts a form with no file parts.
                string response_para = PostForm(reqpara, formModelList, null, null, null, 600000);
                // The streams are released only once PostForm has returned, because the form reads
                // from them while sending.
                formModelList.ForEach(x => x.FileContent.Dispose());
                if (!string.IsNullOrWhiteSpace(response_para))
                {
                    // Anything after the last closing brace is cut off, e.g. "{\"result\":0}\r\n"
                    // becomes "{\"result\":0}"; a reply with no brace gives LastIndexOf -1 and so
                    // an empty string.
                    response_para = response_para.Substring(0, response_para.LastIndexOf("}") + 1);
                    ResultResponse oper_model = JsonConvert.DeserializeObject<ResultResponse>(response_para);
                    if (oper_model != null)
                    {
                        result = oper_model.result;
                    }
                }
                else
                {
                    // A blank reply to the upload yields 1, unlike the other methods, which keep
                    // -1 in that case; -1 here then means an exception or an unparsable reply.
                    result = 1;
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("addDeviceAdvertPicture", SysLogHelper.GetErrorLogInfo(ex, false, false));
            }
            return result;
        }
    }
}
