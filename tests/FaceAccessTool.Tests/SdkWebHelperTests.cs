using FaceAccessTool.Helper;
using FaceAccessTool.Model;
using System.IO;
using System.Linq;
using Xunit;

namespace FaceAccessTool.Tests
{
    /// <summary>
    /// The terminal's settings API, called against the stand-in.
    /// </summary>
    public class SdkWebHelperTests
    {
        private const string Ip = "127.0.0.1";
        /// <summary>
        /// This is the same port the background tasks call.
        /// </summary>
        private const int Port = CommonModel.DevPort;
        private const string Pass = StandIn.Password;

        public SdkWebHelperTests()
        {
            // Reading StandIn.Terminal runs StandIn's static constructor, which starts the server
            // thread and waits a second, so the terminal is up before the first call.
            TestFolder.Use();
            Assert.NotNull(StandIn.Terminal);
        }

        /// <summary>
        /// Writes the given bytes to a new temp file, because the upload calls take a file path.
        /// </summary>
        private static string NewFile(params byte[] content)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, content);
            return path;
        }

        [Fact]
        public void ReadsVersionCpuSnCidNumberAndStartupTime()
        {
            var parameters = StandIn.Terminal.Parameters;
            DeviceVersion version = SdkWebHelper.getDeviceVersion(Ip, Port, Pass);
            Assert.Equal(((string)parameters["Mac_addr"], (string)parameters["SN"]), (version.macaddr, version.sn));
            Assert.Equal((string)parameters["CpuSn"], SdkWebHelper.getDeviceCpuSn(Ip, Port, Pass).sn);
            Assert.Equal((string)parameters["icidNumber"], SdkWebHelper.getDevicecidNumber(Ip, Port, Pass));
            // The terminal is started only moments before the tests run, so the value read back is
            // expected to be small, from 0 to 5.
            Assert.InRange(int.Parse(SdkWebHelper.getSystemStartingTime(Ip, Port, Pass).time), 0, 5);
        }

        [Fact]
        public void ReadsTheSnapshotPictureAndSnapFace()
        {
            // Both snapshot calls are expected to return the same base64 of StandIn.Snapshot.
            Assert.Equal(StandIn.Snapshot, System.Convert.FromBase64String(SdkWebHelper.getDeviceSnapPicture(Ip, Port, Pass).snapFaceBase64));
            Assert.Equal(StandIn.Snapshot, System.Convert.FromBase64String(SdkWebHelper.getDeviceSnapFace(Ip, Port, Pass).snapFaceBase64));
        }

        [Fact]
        public void UploadsAndRestoresTheLogoAndUI()
        {
            var uploads = StandIn.Terminal.Uploads;
            Assert.Equal(0, SdkWebHelper.setDeviceLogo(Ip, Port, Pass, NewFile(1, 2, 3)));
            Assert.Equal(0, SdkWebHelper.setDeviceUI(Ip, Port, Pass, NewFile(4, 5)));
            Assert.Equal(new byte[] { 1, 2, 3 }, uploads["logo"]);
            Assert.Equal(new byte[] { 4, 5 }, uploads["ui"]);

            Assert.Equal(0, SdkWebHelper.restoreDeviceLogo(Ip, Port, Pass));
            Assert.Equal(0, SdkWebHelper.restoreDeviceUI(Ip, Port, Pass));
            // Restoring the logo and the UI removes both uploaded entries, leaving none.
            Assert.Empty(uploads);
        }

        [Fact]
        public void SetsThenGetsTheNetwork()
        {
            var network = new DeviceNetwork { isDhcp = true, ip = "127.0.0.5", gateway = "127.0.0.1", mask = "255.0.0.0", dns = "127.0.0.53" };
            Assert.Equal(0, SdkWebHelper.setDeviceNetwork(Ip, Port, Pass, network));

            DeviceNetwork read = SdkWebHelper.getDeviceNetwork(Ip, Port, Pass);
            // Only isDhcp, ip and dns are compared after the round trip.
            Assert.Equal((true, "127.0.0.5", "127.0.0.53"), (read.isDhcp, read.ip, read.dns));
        }

        [Fact]
        public void AddsAdvertPicturesAndDeletesThemAll()
        {
            Assert.Equal(0, SdkWebHelper.addDeviceAdvertPicture(Ip, Port, Pass, new[] { NewFile(1), NewFile(2, 2) }));
            // The pictures must be kept in the order they were added, with lengths 1 and 2.
            Assert.Equal(new[] { 1, 2 }, StandIn.Terminal.AdvertPictures.Select(x => x.Length));

            Assert.Equal(0, SdkWebHelper.deleteAllDeviceAdvertPicture(Ip, Port, Pass));
            Assert.Empty(StandIn.Terminal.AdvertPictures);
        }

        [Fact]
        public void ListsWhitelistIdsAndReadsADetailByNumber()
        {
            // 1001 is the one whitelisted person that StandIn writes into the people file.
            Assert.Equal(new[] { "1001" }, SdkWebHelper.getAllDeviceIdUserList(Ip, Port, Pass).idList);
            Assert.Equal("张三", SdkWebHelper.getDeviceWhiteListDetailByIdNum(Ip, Port, Pass, new Employee_number { employee_number = "1001" }).name);
        }

        [Fact]
        public void RecordRevertTakesARangeAndRefusesAReversedOne()
        {
            var range = new DevRegTime { startTime = "2026-12-01 00:00:00", endTime = "2026-12-02 00:00:00" };
            var reversed = new DevRegTime { startTime = range.endTime, endTime = range.startTime };
            Assert.Equal((0, 0), (SdkWebHelper.setDeviceRecordRevert(Ip, Port, Pass, range), SdkWebHelper.setJLinkDeviceRecordRevert(Ip, Port, Pass, range)));
            // A range whose start falls after its end is refused with result 1 by both
            // record-revert calls.
            Assert.Equal((1, 1), (SdkWebHelper.setDeviceRecordRevert(Ip, Port, Pass, reversed), SdkWebHelper.setJLinkDeviceRecordRevert(Ip, Port, Pass, reversed)));
        }

        [Fact]
        public void SetsTheIdentifyCallbackAndTheParametersThatGetDeviceParameterGivesBack()
        {
            Assert.Equal(0, SdkWebHelper.setIdentifyCallBck(Ip, Port, Pass, 1, "http://127.0.0.1:9998/"));
            Assert.Equal(0, SdkWebHelper.setInternalParameters(Ip, Port, Pass, new { systemVol = 80 }));
            Assert.Equal(0, SdkWebHelper.setDeviceNeedRebootParams(Ip, Port, Pass, new { language = 1 }));

            devPara parameters = SdkWebHelper.getDeviceParameter(Ip, Port, Pass);
            // One getDeviceParameter call reads back values from all three setters: the callback
            // enable flag and URL, systemVol, and language.
            Assert.Equal((1, "http://127.0.0.1:9998/", 80, 1), (parameters.platformEnable, parameters.platformIp, parameters.systemVol, parameters.language));
        }

        [Fact]
        public void SetsTimeAccessGroupsAndSpecialGroups()
        {
            // Empty groups are accepted with result 0.
            Assert.Equal(0, SdkWebHelper.setDeviceTimeAccessGroups(Ip, Port, Pass, new TimeGroup()));
            Assert.Equal(0, SdkWebHelper.setDeviceTimeAccessSpecialTimeGroups(Ip, Port, Pass, new SpecialTimeGroup()));
        }

        [Fact]
        public void VendorStorageSetsTheSnAndMacTheTerminalReports()
        {
            var parameters = StandIn.Terminal.Parameters;
            var before = ((string)parameters["SN"], (string)parameters["Mac_addr"]);
            try
            {
                Assert.Equal(0, SdkWebHelper.setDeviceVendorStorage(Ip, Port, Pass, new DevVendorStorage { deviceSn = "SN-VENDOR", deviceMac = "02:00:00:00:00:02" }));
                DeviceVersion version = SdkWebHelper.getDeviceVersion(Ip, Port, Pass);
                Assert.Equal(("SN-VENDOR", "02:00:00:00:00:02"), (version.sn, version.macaddr));
            }
            finally
            {
                // The earlier SN and MAC are put back, so tests that compare against
                // Parameters["Mac_addr"] still see the values the terminal started with.
                SdkWebHelper.setDeviceVendorStorage(Ip, Port, Pass, new DevVendorStorage { deviceSn = before.Item1, deviceMac = before.Item2 });
            }
        }

        [Fact]
        public void SetsGetsAndUpdatesThePlatformDock()
        {
            Assert.Equal(0, SdkWebHelper.setPlatformDock(Ip, Port, Pass, new PlatformDock { host = "127.0.0.1", port = "8080", platformType = 2 }));
            Assert.Equal(0, SdkWebHelper.updateNow(Ip, Port, Pass, new { updateNow = 1 }));

            PlatformDock dock = SdkWebHelper.getPlatformDock(Ip, Port, Pass);
            Assert.Equal(("127.0.0.1", "8080", 2, 1), (dock.host, dock.port, dock.platformType, dock.updateNow));
        }

        [Fact]
        public void CleansDetectRecordsAndTheDeviceLog()
        {
            Assert.Equal(0, SdkWebHelper.cleanAllDetectRecord(Ip, Port, Pass));
            Assert.Equal(0, SdkWebHelper.cleanAllDeviceLog(Ip, Port, Pass));
        }

        [Fact]
        public void ChangedLoginPasswordRefusesTheOldOne()
        {
            Assert.Equal(0, SdkWebHelper.updateDeviceLoginPass(Ip, Port, Pass, "654321"));
            try
            {
                // After the change the old password is refused with 1 and the new one gives 0.
                Assert.Equal((1, 0), (SdkWebHelper.heartBeat(Ip, Port, Pass), SdkWebHelper.heartBeat(Ip, Port, "654321")));
            }
            finally
            {
                // The new password is used as the login to set the old one back.
                SdkWebHelper.updateDeviceLoginPass(Ip, Port, "654321", Pass);
            }
        }

        [Fact]
        public void NoTerminalListeningGivesMinusOneOrNull()
        {
            // Nothing listens on 8092, so the int call gives -1 and, below, the object getters
            // give null rather than throwing.
            Assert.Equal(-1, SdkWebHelper.heartBeat(Ip, 8092, Pass));
            Assert.Equal(-1, SdkWebHelper.setDeviceNetwork(Ip, 8092, Pass, new DeviceNetwork()));
            Assert.Null(SdkWebHelper.getDeviceParameter(Ip, 8092, Pass));
            Assert.Null(SdkWebHelper.getSystemStartingTime(Ip, 8092, Pass));
        }

        [Fact]
        public void WrongPasswordGivesTheTerminalsNonZeroResult()
        {
            Assert.Equal(1, SdkWebHelper.heartBeat(Ip, Port, "wrong"));
            Assert.Equal(1, SdkWebHelper.setDeviceLogo(Ip, Port, "wrong", NewFile(1)));
            // With a refused password the object getter gives null, while the int calls above give
            // the terminal's 1.
            Assert.Null(SdkWebHelper.getDeviceParameter(Ip, Port, "wrong"));
        }
    }
}
