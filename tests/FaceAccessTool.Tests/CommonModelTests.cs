/*
 * xUnit tests of CommonModel's record store and search cache, TimeHelper.MinuteToHour and
 * FFmpegSDK loading. The record tests set up devices with TestFolder.Use and write per-device
 * record files with FileHelper.WriteJson. They then check that AllRecordList joins the files in
 * device order and that EmptyRecord clears one device but keeps the images. They also check that
 * EmptyAllRecord clears every record and image.
 */
using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using FaceAccessTool.SDK;
using FFmpeg.AutoGen;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace FaceAccessTool.Tests
{
    public class CommonModelTests
    {
        /// <summary>
        /// Names come in the order AllRecordList returns them, so the assertions also check
        /// ordering.
        /// </summary>
        private static string[] AllNames()
        {
            return CommonModel.AllRecordList().Select(x => x.UserName).ToArray();
        }

        [Fact]
        public void RecordStoreGathersEveryDeviceAndClearsOneOrAll()
        {
            TestFolder.Use(new DeviceModel { DevIP = "127.0.0.1" }, new DeviceModel { DevIP = "127.0.0.2" });
            FileHelper.WriteJson(new List<RecordModel> { new RecordModel { UserName = "a" } }, CommonModel.RecordJosnFilePath("127.0.0.1"));
            FileHelper.WriteJson(new List<RecordModel> { new RecordModel { UserName = "b" }, new RecordModel { UserName = "c" } }, CommonModel.RecordJosnFilePath("127.0.0.2"));
            string image = CommonModel.RecordImgPath("IMAGE");
            File.WriteAllBytes(image, new byte[] { 1 });

            Assert.Equal(new[] { "a", "b", "c" }, AllNames());

            CommonModel.EmptyRecord("127.0.0.1");
            // A cleared device reads back as null, not as an empty list.
            Assert.Null(CommonModel.RecordList("127.0.0.1"));
            Assert.Equal(new[] { "b", "c" }, AllNames());
            Assert.True(File.Exists(image));

            CommonModel.EmptyAllRecord();
            Assert.Empty(AllNames());
            Assert.False(File.Exists(image));
        }

        [Fact]
        public void RecordStoreWithAnEmptyDeviceListHasNoRecordsAndStillClearsTheImages()
        {
            TestFolder.Use();
            // Writing null leaves an empty device file, which CommonModel reads as having no
            // devices.
            FileHelper.WriteJson(null, CommonModel.DeviceJsonFilePath);
            string image = CommonModel.RecordImgPath("IMAGE");
            File.WriteAllBytes(image, new byte[] { 1 });

            Assert.Empty(CommonModel.AllRecordList());
            CommonModel.EmptyAllRecord();
            Assert.False(File.Exists(image));
        }

        [Fact]
        public void SearchDeviceListReadsTheCacheUntilRemoved()
        {
            // Relies on nothing else in the test run having cached a list under this key.
            Assert.Null(CommonModel.SearchDeviceList);
            var list = new List<SearchDeviceModel> { new SearchDeviceModel { ipaddr = "127.0.0.1" } };

            CacheHelper.Set(CommonModel.SearchDevCache + "list", list);
            Assert.Same(list, CommonModel.SearchDeviceList);

            CacheHelper.Remove(CommonModel.SearchDevCache + "list");
            Assert.Null(CommonModel.SearchDeviceList);
        }

        [Fact]
        public void MinuteToHourSplitsDaysHoursAndMinutes()
        {
            // 1500 minutes is 1440 (one day) plus 60 (one hour), with 0 minutes left. 90.9 gives
            // one hour and 30 minutes, so the fraction is dropped, not rounded to 31.
            Assert.Equal("01天01时00分", TimeHelper.MinuteToHour(1500));
            Assert.Equal("00天01时30分", TimeHelper.MinuteToHour(90.9));
        }

        [Fact]
        public void FFmpegLoadLeavesTheLogLevelVerbose()
        {
            new FFmpegSDK().Load();

            Assert.Equal(ffmpeg.AV_LOG_VERBOSE, ffmpeg.av_log_get_level());
        }
    }
}
