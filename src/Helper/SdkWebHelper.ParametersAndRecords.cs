/*
 * Sends management requests to a device over HTTP: two calls push a parameter object, one reads an
 * identifier and one clears detection records. Each method formats an http URL from the IP and
 * port, puts the password (and data, when given) in an ExpandoObject that Json.NET serializes as a
 * flat JSON object, POSTs it through HttpRequest and reads the reply as ResultResponse. Exceptions
 * never reach the caller: they are logged to the file log and the method returns its default, -1
 * or an empty string. The methods share no state, so they can be called in any order.
 */
using Newtonsoft.Json;
using System;
using System.Dynamic;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        //设置设备参数
        //password //管理密码
        //data //要操作的参数对象
        public static int setInternalParameters(string IP,int Port,string pwd,object obj)
        {
            // -1 stays the return value when the reply is blank, when it parses to null, or when
            // any step throws; otherwise the device's own result code is returned unchanged.
            int result = -1;
            try
            {
                string apipath = string.Format("http://{0}:{1}/SetInternalParameters", IP, Port);
                // ExpandoObject members serialize as JSON properties in the order they are
                // assigned, so the body is {"password":..., "data":...} with obj nested as
                // whatever Json.NET makes of it.
                dynamic param = new ExpandoObject();
                param.password = pwd;
                param.data = obj;
                string httpResult = HttpRequest(apipath, JsonConvert.SerializeObject(param), "POST", 60000);
                // An empty or whitespace reply counts as no reply and leaves result at -1.
                if (!string.IsNullOrWhiteSpace(httpResult))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(httpResult);
                    if (response != null)
                    {
                        result = response.result;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch covers network, serialization and parse errors alike; the caller only
                // sees -1 and the details go to the file log.
                SysLogHelper.LogMessage("setInternalParameters", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        //设置设备参数-需要重启
        //password //管理密码
        //data //要操作的参数对象
        public static int setDeviceNeedRebootParams(string IP, int Port, string pwd, object obj)
        {
            int result = -1;
            try
            {
                // The body and reply handling match setInternalParameters; only the endpoint path
                // differs.
                string apipath = string.Format("http://{0}:{1}/setDeviceNeedRebootParams", IP, Port);
                dynamic param = new ExpandoObject();
                param.password = pwd;
                param.data = obj;
                string httpResult = HttpRequest(apipath, JsonConvert.SerializeObject(param), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(httpResult))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(httpResult);
                    if (response != null)
                    {
                        result = response.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceNeedRebootParams", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        //获取设备cid号
        //password //管理密码
        public static string getDevicecidNumber(string IP, int Port, string pwd)
        {
            // An empty string is the failure value here, returned for a blank reply, a null
            // response, null data or a thrown exception.
            string result = "";
            try
            {
                string apipath = string.Format("http://{0}:{1}/getDeviceIcidNumber", IP, Port);
                dynamic param = new ExpandoObject();
                param.password = pwd;
                // Only the password is sent; the identifier comes back inside the reply's data
                // member rather than in result.
                string httpResult = HttpRequest(apipath, JsonConvert.SerializeObject(param), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(httpResult))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(httpResult);
                    // The reply's result code is not checked, so a reply whose data is null
                    // returns the empty string even if result reports success.
                    if (response!=null && response.data != null)
                    {
                        // response.data is typed object, so it is re-serialized with ToString and
                        // parsed again as idNumber; a null parse yields "" rather than null.
                        idNumber id= JsonConvert.DeserializeObject<idNumber>(response.data.ToString());
                        result = id == null ? "" : id.icidNumber;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getDevicecidNumber", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        //清除设备记录
        //password //管理密码
        public static int cleanAllDetectRecord(string IP, int Port, string pwd)
        {
            int result = -1;
            try
            {
                // All detection records are cleared in one request that carries only the password.
                string apipath = string.Format("http://{0}:{1}/cleanAllDetectRecord", IP, Port);
                dynamic param = new ExpandoObject();
                param.password = pwd;
                string httpResult = HttpRequest(apipath, JsonConvert.SerializeObject(param), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(httpResult))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(httpResult);
                    if (response!=null)
                    {
                        result = response.result;
                    }
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, the exception is dropped after logging, so a failed
                // clear shows to callers only as the -1 return.
                SysLogHelper.LogMessage("cleanAllDetectRecord", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }
    }
}
