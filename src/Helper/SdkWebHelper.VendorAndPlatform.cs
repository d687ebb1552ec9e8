/*
 * Wraps device HTTP endpoints for vendor storage and platform docking settings. Each method builds
 * an http URL from IP and port, posts a JSON body with the password (and data, for setters)
 * through HttpRequest, and reads the reply as a ResultResponse. Setters return the response's
 * result code, or -1 when the reply is blank, deserializes to null, or an exception is caught and
 * logged. The getter returns a PlatformDock only when result is 0, otherwise null. The methods
 * keep no state between calls.
 */
using System;
using Newtonsoft.Json;
 

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        public static int setDeviceVendorStorage(string IP, int Port, string pwd, object vendorStorage)
        {

            // Stays -1 unless a ResultResponse is parsed; otherwise the device's own result code
            // is passed through unchanged.
            int iResult = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/SetDeviceVendorStorage", IP,Port);

                // ExpandoObject serializes as a plain JSON object, so the body looks like
                // {"password":"...","data":{...}} with vendorStorage nested under data as-is.
                dynamic myObject = new System.Dynamic.ExpandoObject();
                myObject.password = pwd;
                myObject.data = vendorStorage;

                string result = HttpRequest(url, JsonConvert.SerializeObject(myObject), "POST", 60000);

                // A blank or whitespace-only reply skips parsing and keeps -1.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    var reObj = JsonConvert.DeserializeObject<ResultResponse>(result);

                    if(reObj != null)
                    {
                        iResult = reObj.result;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions from the request or JSON parsing are logged to file and swallowed, so
                // callers only see the -1 return.
                SysLogHelper.LogMessage("setDeviceVendorStorage", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog);
            }

            return iResult;

        }

        public static PlatformDock getPlatformDock(string IP, int Port, string pwd)
        {
            // Null tells the caller the read failed: blank reply, a nonzero result, or a caught
            // exception.
            PlatformDock platformDock = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getPlatformDock", IP, Port);

                dynamic myObject = new System.Dynamic.ExpandoObject();
                myObject.password = pwd;
 
                string result = HttpRequest(url, JsonConvert.SerializeObject(myObject), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(result))
                {
                    var reObj = JsonConvert.DeserializeObject<ResultResponse>(result);

                    // Only result 0 counts as success; any other code leaves platformDock null.
                    if (reObj != null && reObj.result == 0)
                    {
                        // data is turned back into a string and parsed a second time into
                        // PlatformDock. If data is null, ToString throws, the catch logs it and
                        // null is returned.
                        platformDock = JsonConvert.DeserializeObject<PlatformDock>(reObj.data.ToString()) ;

                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getPlatformDock", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog);
            }

            return platformDock;

        }

        public static int setPlatformDock(string IP, int Port, string pwd, PlatformDock platform)
        {

            int iResult = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/setPlatformDock", IP, Port);

                dynamic myObject = new System.Dynamic.ExpandoObject();
                myObject.password = pwd;
                // The PlatformDock is serialized in full under data, so every one of its
                // properties is sent to the device.
                myObject.data = platform;

                string result = HttpRequest(url, JsonConvert.SerializeObject(myObject), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(result))
                {
                    var reObj = JsonConvert.DeserializeObject<ResultResponse>(result);

                    if (reObj != null)
                    {
                        iResult = reObj.result;
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setPlatformDock", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog);
            }

            return iResult;

        }


        /// <summary>
        /// Posts the password with an arbitrary obj under data and returns the parsed result code,
        /// or -1 on failure, the same way as setPlatformDock.
        /// </summary>
        public static int updateNow(string IP, int Port, string pwd,  object obj  )
        {
            int iResult = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/setPlatformDock", IP, Port);

                dynamic myObject = new System.Dynamic.ExpandoObject();
                myObject.password = pwd;
                myObject.data = obj;
 
                string result = HttpRequest(url, JsonConvert.SerializeObject(myObject), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(result))
                {
                    var reObj = JsonConvert.DeserializeObject<ResultResponse>(result);

                    if (reObj != null)
                    {
                        iResult = reObj.result;
                    }
                }

            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("updateNow", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog);
            }

            return iResult;

        }
         
    }
 
}
