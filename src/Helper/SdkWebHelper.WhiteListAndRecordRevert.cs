/*
 * Wraps four device HTTP endpoints as static calls. Each call builds an http URL from IP and Port
 * and POSTs a JSON body holding the password, plus a data payload where one is given. It sends
 * this through HttpHelper.HttpRequest with 60000 as the timeout argument and parses the reply as a
 * ResultResponse envelope. The two queries parse the envelope's data member again into a typed
 * object, while the two revert calls return the envelope's result code. Any exception is caught
 * and logged to file and becomes a null or -1 return, so callers must check the return value
 * instead of expecting exceptions.
 */
using Newtonsoft.Json;
using System;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
        public static IdNumList getAllDeviceIdUserList(string IP, int Port, string pwd)
        {
            // Null stays the return when the reply is empty or whitespace, when the envelope
            // parses to null, or when any step throws.
            IdNumList result = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getAllDeviceIdUserList", IP, Port);
                // An ExpandoObject serializes only the members that are set, so the body here is a
                // JSON object with just a password member.
                dynamic args = new System.Dynamic.ExpandoObject();
                args.password = pwd;

                string resultJson = HttpHelper.HttpRequest(url, JsonConvert.SerializeObject(args), "POST", 60000);
                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(resultJson);
                    if (response != null)
                    {
                        // data is turned back into JSON text and parsed again so it can bind to
                        // IdNumList. A null data member makes the ToString call throw, which ends
                        // in the catch and a null return.
                        result = JsonConvert.DeserializeObject<IdNumList>(response.data.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getAllDeviceIdWhiteList", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        public static EmployeeInfo1 getDeviceWhiteListDetailByIdNum(string IP, int Port, string pwd, Employee_number number)
        {
            EmployeeInfo1 result = null;
            try
            {
                string url = string.Format("http://{0}:{1}/getDeviceWhiteListDetailByIdNum", IP, Port);

                dynamic args = new System.Dynamic.ExpandoObject();
                args.password = pwd;
                // The Employee_number value is nested under a data member beside the password, and
                // Json.NET serializes it.
                args.data = number;
                string resultJson = HttpHelper.HttpRequest(url, JsonConvert.SerializeObject(args), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(resultJson);
                    if (response != null)
                    {
                        // Same two-step parse as the full-list query, here bound to EmployeeInfo1.
                        result = JsonConvert.DeserializeObject<EmployeeInfo1>(response.data.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("getDeviceWhiteListDetailByIdNum", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        public static int setDeviceRecordRevert(string IP, int Port, string pwd, DevRegTime para)
        {
            // -1 is kept when no envelope is obtained. Otherwise the device's own result code
            // passes through unchanged, so a -1 sent by the device cannot be told apart from a
            // failed call.
            int result = -1;
            try
            {
                string url = string.Format("http://{0}:{1}/setDeviceRecordRevert", IP, Port);

                dynamic args = new System.Dynamic.ExpandoObject();
                args.password = pwd;
                args.data = para;
                string resultJson = HttpHelper.HttpRequest(url, JsonConvert.SerializeObject(args), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(resultJson);
                    if (response != null)
                    {
                        // The code is returned as reported. No success check is made here, so
                        // interpreting it is left to the caller.
                        result = response.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setDeviceRecordRevert", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }

        public static int setJLinkDeviceRecordRevert(string IP, int Port, string pwd, DevRegTime para)
        {
            int result = -1;
            try
            {
                // Same request shape and return rules as setDeviceRecordRevert, posted to a
                // different endpoint path.
                string url = string.Format("http://{0}:{1}/setJLinkDeviceRecordRevert", IP, Port);

                dynamic args = new System.Dynamic.ExpandoObject();
                args.password = pwd;
                args.data = para;
                string resultJson = HttpHelper.HttpRequest(url, JsonConvert.SerializeObject(args), "POST", 60000);

                if (!string.IsNullOrWhiteSpace(resultJson))
                {
                    ResultResponse response = JsonConvert.DeserializeObject<ResultResponse>(resultJson);
                    if (response != null)
                    {
                        result = response.result;
                    }
                }
            }
            catch (Exception ex)
            {
                SysLogHelper.LogMessage("setJLinkDeviceRecordRevert", SysLogHelper.GetErrorLogInfo(ex, false, false), SysLogHelper.LogLevel.Error, SysLogHelper.WriteLogType.FileLog, "");
            }
            return result;
        }
    }
}
