/*
 * Drives RecordDeviceTask's HTTP listener on port 9998 with JSON bodies shaped like a terminal's
 * identify push. One background thread, started when the class is first used, runs
 * RecordDeviceTask.Run for all tests. Post subscribes to EventRecordDevice only for the length of
 * one request, so each test sees just the records raised by its own body. The tests check how
 * codes map to text, that base64 images are written under the record image path, that bodies which
 * are not kept get an empty reply, and that End stops Run so it can be started again.
 */
using FaceAccessTool.AutoTask;
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class RecordDeviceTaskTests
    {
        private const string Url = "http://127.0.0.1:9998/";
        private const string Mac = "AA:BB:CC:DD:EE:01";

        /// <summary>
        /// Shared by all tests in the class; the End test replaces it with a new listening thread.
        /// </summary>
        private static Thread listening = Listen();

        private static Thread Listen()
        {
            var thread = new Thread(() => RecordDeviceTask.Run(Url)) { IsBackground = true };
            thread.Start();
            // There is no readiness signal, so a one-second pause gives the listener time to start
            // before the first post.
            Thread.Sleep(1000);
            return thread;
        }

        /// <summary>
        /// The codes here are the ones the first test expects to read back as 人脸识别, 识别成功, 男, 绿码 and
        /// 阴性. Passing withTemplatePhoto false sends a null templatePhoto, as a stranger capture
        /// does.
        /// </summary>
        private static string Record(string mac, bool withTemplatePhoto = true)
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
                templatePhoto = withTemplatePhoto ? Convert.ToBase64String(new byte[] { 4, 5, 6 }) : null
            });
        }

        /// <summary>
        /// Posts a body as a terminal does; gives the records the event got and the reply.
        /// </summary>
        private static (List<RecordModel>, string) Post(string body)
        {
            var records = new List<RecordModel>();
            string reply;
            // The method group fits the delegate because the event hands over one RecordModel at a
            // time.
            RecordDeviceTask.RecordDevice handler = records.Add;
            RecordDeviceTask.EventRecordDevice += handler;
            try
            {
                reply = HttpHelper.HttpRequest(Url, body, "POST", 10000);
            }
            finally
            {
                // Unsubscribing in finally keeps later posts from adding to a list that belongs to
                // an earlier call.
                RecordDeviceTask.EventRecordDevice -= handler;
            }
            return (records, reply);
        }

        [Fact]
        public void RecordOfListedTerminalIsMappedAndItsImagesWritten()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });

            // The MAC arrives with a trailing newline and must still match the listed device, so
            // the task has to trim it.
            var (records, reply) = Post(Record(Mac + "\n"));

            JObject answer = JObject.Parse(reply);
            Assert.Equal((0, "OK"), ((int)answer["result"], (string)answer["message"]));
            RecordModel record = Assert.Single(records);

            Assert.Equal(("人脸识别", "识别成功", "张三", "男", "36.5", "2026-12-01 08:30:00"),
                (record.RecordType, record.ResultCode, record.UserName, record.Sex, record.Temperature, record.MatchTime));
            Assert.Equal(("绿码", "阴性", "医院", "127.0.0.1", Mac), (record.HealthCode, record.RnaRet, record.RnaSrc, record.DevIp, record.DevMac));
            // face_base64 held bytes 1, 2, 3; they must come back unchanged from the file that
            // MatchImage names.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(CommonModel.RecordImgPath(record.MatchImage)));
            Assert.Equal(new byte[] { 4, 5, 6 }, File.ReadAllBytes(CommonModel.RecordImgPath(record.TemplateImage)));
        }

        [Fact]
        public void StrangerRecordWithoutTemplatePhotoIsKeptWithItsCapture()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });

            RecordModel record = Assert.Single(Post(Record(Mac, false)).Item1);

            Assert.Null(record.TemplateImage);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(CommonModel.RecordImgPath(record.MatchImage)));
        }

        [Fact]
        public void RequestsWithNoRecordToKeepAreAnsweredEmptyAndRaiseNoEvent()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });
            string unlisted = Record("00:00:00:00:00:00");
            string unreadable = "not a record";
            // The MAC is listed but the time cannot be parsed, so the body is rejected for its
            // time alone.
            string badTime = JsonConvert.SerializeObject(new { Mac_addr = Mac, time = "not a time" });

            foreach (string body in new[] { unlisted, unreadable, badTime })
            {
                var (records, reply) = Post(body);
                Assert.Equal((0, ""), (records.Count, reply));
            }

            // Writing null leaves the device list empty, so even a record from the listed MAC is
            // dropped.
            FileHelper.WriteJson(null, CommonModel.DeviceJsonFilePath);
            var (beforeListLoaded, answer) = Post(Record(Mac));
            Assert.Equal((0, ""), (beforeListLoaded.Count, answer));
        }

        [Fact]
        public void EndStopsTheListenerAndRunStartsItAgain()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1", DevMac = Mac });

            // End must make Run return within 5 s; a new listener thread then has to serve the
            // next post.
            RecordDeviceTask.End();
            Assert.True(listening.Join(5000));
            listening = Listen();

            Assert.Single(Post(Record(Mac)).Item1);
        }
    }
}
