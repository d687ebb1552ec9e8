using FaceAccessTool.AutoTask;
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class RecordDeviceTaskTests
    {
        private const string Url = "http://127.0.0.1:9998/";
        private const string Mac = "AA:BB:CC:DD:EE:01";

        static RecordDeviceTaskTests()
        {
            new Thread(() => RecordDeviceTask.Run(Url)) { IsBackground = true }.Start();
            Thread.Sleep(1000);
        }

        private static string Record(string mac)
        {
            return JsonConvert.SerializeObject(new
            {
                IdentifyType = "0",
                Mac_addr = mac,
                resultStatus = "1",
                name = "张三",
                sex = "0",
                temperature = 36.5m,
                time = "2026-12-01 08:30:00",
                healthCode = 1,
                rna = new { ret = 1, time = "2026-11-30", src = "医院" },
                face_base64 = Convert.ToBase64String(new byte[] { 1, 2, 3 }),
                templatePhoto = Convert.ToBase64String(new byte[] { 4, 5, 6 })
            });
        }

        /// <summary>
        /// Posts a record as a terminal does; gives the records the event got and the reply, null when none came.
        /// </summary>
        private static (List<RecordModel>, string) Post(string mac, int timeout)
        {
            var records = new List<RecordModel>();
            string reply = null;
            RecordDeviceTask.RecordDevice handler = records.Add;
            RecordDeviceTask.EventRecordDevice += handler;
            try
            {
                reply = HttpHelper.HttpRequest(Url, Record(mac), "POST", timeout);
            }
            catch (WebException)
            {
            }
            finally
            {
                RecordDeviceTask.EventRecordDevice -= handler;
            }
            return (records, reply);
        }

        [Fact]
        public void RecordOfListedTerminalIsMappedAndItsImagesWritten()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });

            var (records, reply) = Post(Mac + "\n", 10000);

            JObject answer = JObject.Parse(reply);
            Assert.Equal((0, "OK"), ((int)answer["result"], (string)answer["message"]));
            RecordModel record = Assert.Single(records);

            Assert.Equal(("人脸识别", "识别成功", "张三", "男", "36.5", "2026-12-01 08:30:00"),
                (record.RecordType, record.ResultCode, record.UserName, record.Sex, record.Temperature, record.MatchTime));
            Assert.Equal(("绿码", "阴性", "医院", "127.0.0.1", Mac), (record.HealthCode, record.RnaRet, record.RnaSrc, record.DevIp, record.DevMac));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(CommonModel.RecordImgPath(record.MatchImage)));
            Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(CommonModel.RecordImgPath(record.TemplateImage)));
        }

        [Fact]
        public void RecordOfUnlistedTerminalRaisesNoEvent()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });

            Assert.Empty(Post("00:00:00:00:00:00", 1500).Item1);
        }
    }
}
