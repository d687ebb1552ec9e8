using System.Collections.Generic;
using System.Windows.Forms.VisualStyles;
using log4net.Repository.Hierarchy;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FaceAccessTool.Helper
{
    public partial class SdkWebHelper
    {
    }

    public class CpuSn
    {
        public string sn { get; set; }
    }

    public class StartingTime
    {
        public string time { get; set; }
        public string uptime { get; set; }
    }

    /// <summary>
    /// Property names carry no JsonProperty attributes, so Newtonsoft.Json writes them as the JSON
    /// keys exactly as spelled; renaming one changes what a terminal receives.
    /// </summary>
    public class PlatformDock
    {
        public string appid { get; set; }
        public string appkey { get; set; }
        public string equipmentId { get; set; }
        public string host { get; set; }
        public string manufacturerId { get; set; }
        public string password { get; set; }
        /// <summary>
        /// Lists and jlinkData stay null when the JSON omits them, so readers must check before
        /// iterating.
        /// </summary>
        public List<Platform> platform { get; set; }
        /// <summary>
        /// Missing int fields deserialize as 0, indistinguishable from an explicit 0.
        /// </summary>
        public int platformType { get; set; }
        public int platformStatus { get; set; }
        public string port { get; set; }
        public string projectId { get; set; }
        public string projectName { get; set; }
        public string user { get; set; }
        public string updateTime { get; set; }
        public int updateNow { get; set; }
        public string websocket { get; set; }
        public int tangshanCode { get; set; }
        public List<BaseData> tangshanCodeArray { get; set; }
        public int tangshanPostion { get; set; }
        public List<BaseData> tangshanPostionArray { get; set; }
        public JlinkData jlinkData { get; set; }
    }

    public class JlinkData
    {
        public int jlinkSwitch { get; set; }
        public string jlinkUrl { get; set; }
        public string jlinkEquipmentId { get; set; }
        public int jlinkStatus { get; set; }
    }

    public class BaseData
    {
        public string key { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Same key/value shape as BaseData but a separate type; converting between them needs explicit
    /// copying.
    /// </summary>
    public class Platform
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
