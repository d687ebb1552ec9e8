using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Dynamic;
using System.Windows.Forms;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        #region Watcher事件服务器回调推送
        /// <summary>
        /// 设置事件服务器回调推送
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <param name="platformEnable"></param>
        /// <param name="Url"></param>
        /// <returns></returns>
        public static int setIdentifyCallBck(string IP, int Port, string pwd, int platformEnable, string Url)
        {
            // Stays -1 unless a reply is parsed, so an empty reply, a reply that deserializes to
            // null, or an exception all return -1; a device that itself answers -1 looks the same.
            int result = -1;
            try
            {
                string remoteUrl = string.Format("http://{0}:{1}/setIdentifyCallBck", IP, Port);
                // Json.NET serializes an ExpandoObject as a plain object keyed by the member names
                // set below, so password, platformEnable and platformIp become the field names on
                // the wire, case included.
                dynamic CallParam = new ExpandoObject();
                CallParam.password = pwd;
                CallParam.platformEnable = platformEnable;
                // The Url argument is sent under the key platformIp.
                CallParam.platformIp = Url;
                string strResult = HttpRequest(remoteUrl, JsonConvert.SerializeObject(CallParam), "POST", 60000);
                // An empty or whitespace-only reply skips parsing and keeps -1 instead of reaching
                // the deserializer.
                if (!string.IsNullOrWhiteSpace(strResult))
                {
                    ResultResponse RR = JsonConvert.DeserializeObject<ResultResponse>(strResult);
                    if (RR != null)
                    {
                        result = RR.result;
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so a network error or malformed JSON reply reaches the
                // caller only as -1.
                SysLogHelper.LogMessage("setIdentifyCallBck", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }
        #endregion

        #region 门禁机接口

        /// <summary>
        /// 设置门禁机时间验证通行组
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public static int setDeviceTimeAccessGroups(string IP, int Port, string pwd, TimeGroup para)
        {
            int result = -1;
            try
            {
                string remoteUrl = string.Format("http://{0}:{1}/setDeviceTimeAccessGroups", IP, Port);
                dynamic CallParam = new ExpandoObject();
                CallParam.password = pwd;
                // The TimeGroup is nested under data, with whatever member names and attributes
                // its own type defines.
                CallParam.data = para;
                string strResult = HttpRequest(remoteUrl, JsonConvert.SerializeObject(CallParam), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(strResult))
                {
                    ResultResponse RR = JsonConvert.DeserializeObject<ResultResponse>(strResult);
                    if (RR!=null)
                    {
                        result = RR.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceTimeAccessGroups", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        /// <summary>
        /// 设置门禁机时间验证子通行组
        /// </summary>
        /// <param name="IP"></param>
        /// <param name="Port"></param>
        /// <param name="pwd"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public static int setDeviceTimeAccessSpecialTimeGroups(string IP, int Port, string pwd, SpecialTimeGroup para)
        {
            int result = -1;
            try
            {
                string remoteUrl = string.Format("http://{0}:{1}/setDeviceTimeAccessSpecialTimeGroups", IP, Port);
                dynamic CallParam = new ExpandoObject();
                CallParam.password = pwd;
                // Same request shape as setDeviceTimeAccessGroups; only the endpoint name and the
                // SpecialTimeGroup under data differ.
                CallParam.data = para;
                string strResult = HttpRequest(remoteUrl, JsonConvert.SerializeObject(CallParam), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(strResult))
                {
                    ResultResponse RR = JsonConvert.DeserializeObject<ResultResponse>(strResult);
                    if (RR != null)
                    {
                        result = RR.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceTimeAccessSpecialTimeGroups", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            // Here too, -1 means either no usable reply or a device-reported -1.
            return result;
        }
        #endregion  

    }
}
