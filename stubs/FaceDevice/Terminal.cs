// Stand-in for a face-recognition access terminal: not the device's firmware, only its HTTP API as
// FaceAccessTool calls it (SdkWebHelper and the tasks), with the state that those calls set and read.
// Every reply is {"data":…,"msg":"success","result":0} or {"data":{},"msg":"fail","result":1}.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace FaceDevice
{
    public class Terminal
    {
        private readonly DateTime started = DateTime.Now;
        private readonly JArray people;
        private readonly string snapPicture;
        private readonly Dictionary<string, Func<JObject, List<byte[]>, JToken>> endpoints;
        private string password;
        private JToken network = JObject.FromObject(new { isDhcp = false, ip = "127.0.0.1", gateway = "127.0.0.1", mask = "255.0.0.0", dns = "127.0.0.1" });

        /// <summary>What getDeviceParameter gives back; the setters merge into it.</summary>
        public readonly JObject Parameters = JObject.FromObject(new
        {
            devicename = "FaceDevice",
            Mac_addr = "02:00:00:00:80:91",
            SN = "FD2026120001",
            firmware_version = "1.0.0",
            sysvertime = "20261201",
            model = "FD-1",
            CpuTemp = "45.5",
            Internet = "false",
            CpuSn = "CPU2026120001",
            icidNumber = "ICID2026120001",
            platformEnable = 0,
            platformIp = ""
        });

        public readonly JObject PlatformDock = new JObject();
        public readonly Dictionary<string, byte[]> Uploads = new Dictionary<string, byte[]>();
        public readonly List<byte[]> AdvertPictures = new List<byte[]>();
        public readonly Dictionary<string, JToken> Stored = new Dictionary<string, JToken>();

        /// <param name="password">管理密码</param>
        /// <param name="peopleFile">白名单人员: a JSON list of people, each with employee_number</param>
        /// <param name="snapFile">抓拍图片</param>
        public Terminal(string password, string peopleFile, string snapFile)
        {
            this.password = password;
            people = peopleFile == null ? new JArray() : JArray.Parse(File.ReadAllText(peopleFile));
            snapPicture = snapFile == null ? null : Convert.ToBase64String(File.ReadAllBytes(snapFile));
            endpoints = new Dictionary<string, Func<JObject, List<byte[]>, JToken>>
            {
                ["heartBeat"] = (body, files) => new JObject(),
                ["getDeviceParameter"] = (body, files) => Parameters,
                ["setDeviceParameter"] = (body, files) => SetParameters(body),
                ["SetInternalParameters"] = (body, files) => SetParameters(body),
                ["setDeviceNeedRebootParams"] = (body, files) => SetParameters(body),
                ["setIdentifyCallBck"] = (body, files) => Merge(Parameters, new JObject { ["platformEnable"] = body["platformEnable"], ["platformIp"] = body["platformIp"] }),
                ["getDeviceVersion"] = (body, files) => new JObject
                {
                    ["sysvertime"] = Parameters["sysvertime"],
                    ["firmware_version"] = Parameters["firmware_version"],
                    ["device_name"] = Parameters["devicename"],
                    ["macaddr"] = Parameters["Mac_addr"],
                    ["model"] = Parameters["model"],
                    ["sn"] = Parameters["SN"],
                    ["CpuTemp"] = Parameters["CpuTemp"],
                    ["Internet"] = Parameters["Internet"]
                },
                ["getSystemStartingTime"] = (body, files) => Uptime(DateTime.Now - started),
                ["getDeviceCpuSn"] = (body, files) => new JObject { ["sn"] = Parameters["CpuSn"] },
                ["getDeviceIcidNumber"] = (body, files) => new JObject { ["icidNumber"] = Parameters["icidNumber"] },
                ["getDeviceSnapPicture"] = (body, files) => SnapPicture(),
                ["getDeviceSnapFace"] = (body, files) => SnapPicture(),
                ["setDeviceLogo"] = (body, files) => Upload("logo", files),
                ["restoreDeviceLogo"] = (body, files) => Uploads.Remove("logo") ? new JObject() : null,
                ["setDeviceUI"] = (body, files) => Upload("ui", files),
                ["restoreDeviceUI"] = (body, files) => Uploads.Remove("ui") ? new JObject() : null,
                ["addDeviceAdvertPicture"] = (body, files) =>
                {
                    AdvertPictures.AddRange(files);
                    return files.Count > 0 ? new JObject() : null;
                },
                ["deleteAllDeviceAdvertPicture"] = (body, files) =>
                {
                    AdvertPictures.Clear();
                    return new JObject();
                },
                ["setDeviceNetwork"] = (body, files) => body["data"] is JObject value ? network = value : null,
                ["getDeviceNetwork"] = (body, files) => network,
                ["getAllDeviceIdUserList"] = (body, files) => new JObject { ["idList"] = new JArray(people.Select(x => x["employee_number"])) },
                ["getDeviceWhiteListDetailByIdNum"] = (body, files) => people.FirstOrDefault(x => (string)x["employee_number"] == (string)body["data"]?["employee_number"]),
                ["setDeviceRecordRevert"] = (body, files) => RecordRevert(body),
                ["setJLinkDeviceRecordRevert"] = (body, files) => RecordRevert(body),
                ["setDeviceTimeAccessGroups"] = (body, files) => Stored["TimeAccessGroups"] = body["data"],
                ["setDeviceTimeAccessSpecialTimeGroups"] = (body, files) => Stored["SpecialTimeGroups"] = body["data"],
                ["SetDeviceVendorStorage"] = (body, files) =>
                {
                    Stored["VendorStorage"] = body["data"];
                    return Merge(Parameters, new JObject { ["SN"] = body["data"]?["deviceSn"], ["Mac_addr"] = body["data"]?["deviceMac"] });
                },
                ["getPlatformDock"] = (body, files) => PlatformDock,
                ["setPlatformDock"] = (body, files) => Merge(PlatformDock, body["data"] as JObject),
                ["cleanAllDetectRecord"] = (body, files) => new JObject(),
                ["cleanAllDeviceLog"] = (body, files) => new JObject()
            };
        }

        /// <summary>
        /// Answers one request: the password (in the JSON body, or in the query for uploads) is checked first.
        /// </summary>
        public void Handle(HttpListenerContext context)
        {
            JToken data = null;
            string path = context.Request.Url.AbsolutePath.Trim('/');
            bool upload = (context.Request.ContentType ?? "").StartsWith("multipart/form-data");
            try
            {
                JObject body = new JObject();
                List<byte[]> files = new List<byte[]>();
                if (upload)
                {
                    files = ReadFiles(context.Request);
                }
                else
                {
                    string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    body = string.IsNullOrWhiteSpace(text) ? body : JObject.Parse(text);
                }
                string given = context.Request.QueryString["password"] ?? (string)body["password"];
                if (given == password && endpoints.TryGetValue(path, out var endpoint))
                {
                    data = endpoint(body, files);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"/{path}: {ex.Message}");
            }
            int result = data == null ? 1 : 0;
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} /{path}: {result}");
            var reply = new JObject { ["data"] = data ?? new JObject(), ["msg"] = result == 0 ? "success" : "fail", ["result"] = result };
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            context.Response.ContentType = "application/json;charset=UTF-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static List<byte[]> ReadFiles(HttpListenerRequest request)
        {
            var content = new StreamContent(request.InputStream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(request.ContentType);
            return content.ReadAsMultipartAsync().Result.Contents
                .Where(part => part.Headers.ContentDisposition?.FileName != null)
                .Select(part => part.ReadAsByteArrayAsync().Result)
                .ToList();
        }

        private static JObject Merge(JObject target, JObject values)
        {
            if (values == null)
            {
                return null;
            }
            foreach (var value in values.Properties().Where(x => x.Value.Type != JTokenType.Null))
            {
                target[value.Name] = value.Value;
            }
            return new JObject();
        }

        private JToken SetParameters(JObject body)
        {
            JObject values = body["data"] as JObject;
            if (values?["password"] != null)
            {
                password = (string)values["password"];
                values.Remove("password");
            }
            return Merge(Parameters, values);
        }

        private static JToken Uptime(TimeSpan span)
        {
            return new JObject
            {
                ["time"] = ((int)span.TotalMinutes).ToString(),
                ["uptime"] = $"{span.Days}天{span.Hours}时{span.Minutes}分"
            };
        }

        private JToken SnapPicture()
        {
            return snapPicture == null ? null : new JObject { ["snapFaceBase64"] = snapPicture };
        }

        private JToken Upload(string name, List<byte[]> files)
        {
            if (files.Count != 1)
            {
                return null;
            }
            Uploads[name] = files[0];
            return new JObject();
        }

        private static JToken RecordRevert(JObject body)
        {
            DateTime start = DateTime.Parse((string)body["data"]["startTime"]);
            DateTime end = DateTime.Parse((string)body["data"]["endTime"]);
            return start <= end ? new JObject() : null;
        }
    }
}
