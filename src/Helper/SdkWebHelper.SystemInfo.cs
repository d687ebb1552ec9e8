/*
 * Sends management calls to a device's HTTP interface at the given IP and port. Each method posts
 * a JSON body holding the device password, reads the reply as a ResultResponse, and returns either
 * its result code or its data payload parsed into a typed object. The methods share no state and
 * need no call order. Any exception is logged to file and swallowed, so callers see only the
 * default value: -1 or null.
 */
using FaceAccessTool;
using log4net.Config;
using Newtonsoft.Json;
using System;
using System.Runtime.Caching;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        /// <summary>
        /// Returns the device's result code whatever its value, so a non-zero code passes through;
        /// -1 means the reply was missing, blank or unparsable, or a call threw.
        /// </summary>
        public static int cleanAllDeviceLog(string IP, int Port, string pwd)
        {
            int result = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/cleanAllDeviceLog", IP, Port);
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                // The clear and password calls pass 60000 to HttpRequest as the timeout, ten times
                // the 6000 the read calls pass.
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 60000);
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
                SysLogHelper.LogMessage("cleanAllDeviceLog", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }





        /// <summary>
        /// Returns null unless the reply parses and its result equals 0, which the read methods
        /// treat as success.
        /// </summary>
        public static StartingTime getSystemStartingTime(string IP, int Port, string pwd)
        {
            StartingTime result = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getSystemStartingTime", IP, Port);
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 6000);
                if (!string.IsNullOrWhiteSpace(response))
                {
                    ResultResponse rp = JsonConvert.DeserializeObject<ResultResponse>(response);
                    if (rp != null && rp.result == 0)
                    {
                        // The data field's string form is parsed a second time as StartingTime; a
                        // null data field throws here, which the catch turns into a null return.
                        result = JsonConvert.DeserializeObject<StartingTime>(rp.data.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getSystemStartingTime", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }



        /// <summary>
        /// Follows the same request and parse path as getSystemStartingTime, but returns the
        /// payload as CpuSn.
        /// </summary>
        public static CpuSn getDeviceCpuSn(string IP, int Port, string pwd)
        {
            CpuSn result = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getDeviceCpuSn", IP, Port);
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 6000);
                if (!string.IsNullOrWhiteSpace(response))
                {
                    ResultResponse rp = JsonConvert.DeserializeObject<ResultResponse>(response);
                    if (rp != null && rp.result == 0)
                    {
                        result = JsonConvert.DeserializeObject<CpuSn>(rp.data.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getSystemStartingTime", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }


        /// <summary>
        /// Posts to the generic setDeviceParameter endpoint, so the password change rides on the
        /// device's parameter-setting call.
        /// </summary>
        public static int updateDeviceLoginPass(string IP, int Port, string pwd, string NewPwd)
        {
            int result = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/setDeviceParameter", IP, Port);
                dynamic Params = new System.Dynamic.ExpandoObject();
                Params.password = pwd;
                // The current password authenticates the request, and the nested object carries
                // the new one, giving {"password":pwd,"data":{"password":NewPwd}}.
                Params.data = new { password = NewPwd };
                string response = HttpRequest(url, JsonConvert.SerializeObject(Params), "POST", 60000);//对url发送请求
                if (!string.IsNullOrWhiteSpace(response))
                {
                    ResultResponse rp = JsonConvert.DeserializeObject<ResultResponse>(response);
                    // As in cleanAllDeviceLog, the raw code is returned without checking for 0, so
                    // the caller decides what counts as success.
                    if (rp != null)
                    {
                        result = rp.result;
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceVendorStorage", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

    }
}
