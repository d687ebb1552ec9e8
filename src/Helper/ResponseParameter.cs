using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace FaceAccessTool.Helper
{
    #region 设备厂商存储数据

    /// <summary>
    /// RK3399
    /// 获取设备厂商存储的数据
    /// </summary>
    public class DevVendorStorage
    {
        // 设备序列号
        public string deviceSn { get; set; }

        // 设备MAC地址
        public string deviceMac { get; set; }

        // 设备WIFI MAC地址
        public string deviceWifiMac { get; set; }
    }

    #endregion

    #region 身份证

    /// <summary>
    /// V308
    /// 获取机械编号
    /// </summary>
    public class idNumber
    {
        // 机械编号
        public string icidNumber { get; set; }
    }

    #endregion

    #region API返回结果

    /// <summary>
    /// RK3399
    /// 接收返回结果
    /// </summary>
    public class ResultResponse
    {
        // 返回信息
        public string message { get; set; }

        // 操作结果：0=失败，1=成功
        public int result { get; set; }

        // 可能携带的数据
        public object data { get; set; }
    }

    #endregion

    #region 获取设备参数

    /// <summary>
    /// This is the parameter set read from and written back to the terminal. With no JsonProperty
    /// attributes, Newtonsoft uses these property names as the JSON keys, so renaming a property
    /// changes the payload. Most switches are ints holding 0 or 1 rather than bools. A property
    /// missing from a response keeps its default: 0, null, or 30 for bannerSpaceTime.
    /// resultNameEncrypt is nullable, so a missing value stays distinct from 0. inout and
    /// OutSideDetectMode carry the same description but are separate keys.
    /// </summary>
    public class devPara
    {
        // 设备ID
        public int devId { get; set; }
        // 设备名称
        public string devicename { get; set; }
        // MAC地址
        public string Mac_addr { get; set; }
        // 位置
        public string location { get; set; }
        // 设备方向 0: 门内（默认）,1: 门外
        public int inout { get; set; }
        // 白名单开关：0=关闭,1=开启（默认）
        public int whitevalue { get; set; }
        // 黑名单开关：0=关闭,1=开启（默认）
        public int mapvalue { get; set; }
        // 设备重复识别间隔时间（1-200秒）
        public int recogSpaceTime { get; set; }
        // 识别间隔时间（秒）
        public int delayvalue { get; set; }
        // 光源百分比（10~100）2的倍数
        public int lightLevelPercent { get; set; }
        // 光源模式：0=红外（默认）,1=白光
        public int lightType { get; set; }
        // 设备音量（0~100）
        public int systemVol { get; set; }
        // WG 扩展模式 6.1.12.2
        public int wgOutType { get; set; }
        // 是否开启活体检测 :0:关闭(默认)，1:开启
        public int livenessEnable { get; set; }
        // 在图片上叠加可见光图片 :0:关闭(默认)，1:开启
        public int InfraredImaging { get; set; }
        // 活体阈值（1-100:默认60）
        public int livenessValue { get; set; }
        // DB识别模式（分数模式=1，绝对值模式=0，高科模式=2）
        public int recogModeDB { get; set; }
        // IC识别模式 （绝对值模式=0，分数模式=1）
        public int recogModeIC { get; set; }
        // ID识别模式 （绝对值模式=0，分数模式=1）
        public int recogModeID { get; set; }
        // 控制继电器
        public int recogRelay { get; set; }
        // 定时重启时间
        public string rebootTime { get; set; }
        // 温控模式 0:人体模式。1:物体模式
        public int TemperatureMode { get; set; }
        // 设备方向 0: 门内（默认）,1: 门外
        public int OutSideDetectMode { get; set; }
        // 正常体温上限(体温模式使用)
        public string TempNormalMax { get; set; }
        // 超温播报 (1=开启，0=默认)
        public int TempThermography { get; set; }
        // 口罩模式 (1=开启，0=关闭)
        public int EnableMasks { get; set; }
        // 是否启用语音检测口罩 (1=开启，0=关闭)
        public int detectVoiceEnable { get; set; }
        // 语音模式 (1= 识别方向提示，2= 信息播报 3=带合成音通用模式 4=中性声 5=无口罩告警)
        public int IntelligentRecognition { get; set; }
        // 识别成功语音提示标题
        public string banner { get; set; }
        // 识别语音是否开启
        public int bannerEnable { get; set; }
        // 固件版本号
        public string firmware_version { get; set; }
        // IP地址
        public string ip { get; set; }
        // SN
        public string SN { get; set; }
        // 视频开关
        public int VideoSwitch { get; set; }
        // 识别活体距离
        public int detectRange { get; set; }
        // 是否开启设备心跳服务(1=开启，0=关闭)
        public int heartBeatEnable { get; set; }

        // 网络连通性检测平台地址
        public string CheckNetworkUrl { get; set; }

        // 心跳服务器地址
        public string heartBeatIp { get; set; }
        // 是否对识别结果进行加密显示
        public int? resultNameEncrypt { get; set; }
        // 是否开启平台服务
        public int platformEnable { get; set; }
        // 平台ip
        public string platformIp { get; set; }
        // 播报间隔时间
        public int bannerSpaceTime { get; set; } = 30;
        // 体温监测(1=开启，0=关闭)
        public int TempBroadcast { get; set; }
        // 健康码网址
        public string qrcodeAddress { get; set; }
        // 健康码模式(0=关闭，1=开启)
        public int qrcodeMode { get; set; }
        // 健康码
        public healthCode HealthCode { get; set; }
        // 身份证读头模式 1=USB读头模式 0=模块识别模式
        public int idReaderType { get; set; }
        // 语音播报：0=关闭播报，1=系统默认，2=自定义播报, 3=播报姓名
        public int voiceSetting { get; set; }
        // 自定义播报
        public string customVoice { get; set; }
        // 识别结果显示模式：1=默认模式，2=自定义模式(audit)
        public int resultDisplayMode { get; set; }
        // 结果播报内容（只在自定义模式下生效）
        public string resultCustomization { get; set; }
        // 允许输入开门密码：0=关闭，1=开启
        public int passwordOpendoor { get; set; }
        // 开门密码
        public string doorPassword { get; set; }
        // 比对状态  0：关闭，1：打开
        public int Comparison { get; set; }
        // 比对服务器地址
        public string comparisonAddress { get; set; }

        // 韦根输入输出模式（0=输入模式，1=输出模式）
        public int wgInOutMode { get; set; }

        // 重复识别间隔时间（1=开启，0=关闭）
        public int recogIntervaTime { get; set; }

        // 设置设备自动重启：0:关闭，1：开启
        public int rebootEnable { get; set; }

        // 系统当前语言
        public int language { get; set; }

        // 小语种数据集合
        public List<ParamsData> LanguageList { get; set; }
        // 健康码界面背光模式（1=开启，0=关闭）
        public int backlightType {get;set;}

        

        // CPU温度
        public string CpuTemp { get; set; }
    }

    /// <summary>
    /// These are the health-code options nested under devPara.HealthCode. The option lists are
    /// ParamsData key/value pairs and stay null when the response leaves them out. Names such as
    /// currentProviceCode and proviceCode are the JSON keys as written and have to stay unchanged.
    /// </summary>
    public class healthCode
    {
        // 健康码链接前缀
        public string healthcodeSecret { get; set; }

        // 当前健康状态码
        public int currentHealthCode { get; set; }

        // 核酸检测
        public int currentHealthIsWhite { get; set; }

        // 健康码提示
        public string healthcodeTips { get; set; }

        // 健康码类型集合
        public List<ParamsData> healthcodeType { get; set; }

        // 健康码省份码当前id
        public int currentProviceCode { get; set; }

        // 健康码省份码集合
        public List<ParamsData> proviceCode { get; set; }

        // 核酸检测有效期选项
        public List<ParamsData> nucleicTimeList { get; set; }

        // 核酸检测状态有效期/天
        public int nucleicTime { get; set; }

    }

    // 键值对类型
    public class ParamsData
    {
        // key
        public int key { get; set; }

        // value
        public string value { get; set; }
    }

    #endregion

    #region 获取设备名称

    /// <summary>
    /// V308
    /// 获取设备名称
    /// </summary>
    public class devSinglePara
    {
        /// <summary>
        /// The snake_case names are the JSON keys for this request, so renaming them changes what
        /// is sent.
        /// </summary>
        public string device_name { get; set; }
        public int volume { get; set; }
    }

    #endregion

    #region 设置设备的系统时间

    /// <summary>
    /// RK3399
    /// 设置设备的系统时间
    /// </summary>
    public class devTime
    {
        /// <summary>
        /// The time is carried as a plain string; no format is imposed or checked here.
        /// </summary>
        public string time { get; set; }
    }

    #endregion

    #region 重启

    /// <summary>
    /// RK3399
    /// 重启应用、重启API（发布时，下载新版本后调用重启）
    /// </summary>
    public class RestartPara
    {
        /// <summary>
        /// type and value are free strings, and nothing here limits them to particular values.
        /// </summary>
        public string type { get; set; }

        public string value { get; set; }
    }
    #endregion
    #region 设备运行时参数

    /// <summary>
    /// V308、RK3399
    /// 查询固件版本号、MAC地址
    /// </summary>
    public class DeviceVersion
    {
        /// <summary>
        /// 系统生产日期(20190827)
        /// </summary>
        public string sysvertime { get; set; }
        /// <summary>
        /// 固件版本号
        /// </summary>
        public string firmware_version { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string device_name { get; set; }
        /// <summary>
        /// MAC地址
        /// </summary>
        public string macaddr { get; set; }
        /// <summary>
        /// 设备型号
        /// </summary>
        public string model { get; set; }
        /// <summary>
        /// SN
        /// </summary>
        public string sn { get; set; }

        // CPU温度
        public string CpuTemp { get; set; }
        // 设备是否离线
        public string Internet { get; set; }
    }
    #endregion
    #region 抓拍

    /// <summary>
    /// RK3399
    /// 抓图、下载
    /// </summary>
    public class SnapPic
    {
        /// <summary>
        /// The whole image arrives as one base64 string held in memory. Convert.FromBase64String
        /// turns it into bytes and throws FormatException on malformed text.
        /// </summary>
        public string snapFaceBase64 { get; set; }
    }

    #endregion

    #region 日志数据

    /// <summary>
    /// V308
    /// 抓取并下载日志信息
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// As with the snapshot, the full log comes as one base64 string and is decoded in one
        /// piece.
        /// </summary>
        public string logcatBase64 { get; set; }
    }

    #endregion

    #region 查询设备类型

    /// <summary>
    /// RK3399
    /// 查询设备类型
    /// </summary>
    public class DevType
    {
        /// <summary>
        /// The type comes back as a string rather than an enum, so an unfamiliar type still
        /// deserializes without error.
        /// </summary>
        public string devType { get; set; }
    }

    #endregion

    #region 查询设备网络

    /// <summary>
    /// RK3399
    /// 查询设备网络
    /// </summary>
    public class DeviceNetwork
    {
        /// <summary>
        /// Dhcp状态 false不启用 true启用
        /// </summary>
        public bool isDhcp { get; set; }
        /// <summary>
        /// IP地址
        /// </summary>
        public string ip { get; set; }
        /// <summary>
        /// 网关地址
        /// </summary>
        public string gateway { get; set; }
        /// <summary>
        /// 子网掩码
        /// </summary>
        public string mask { get; set; }
        /// <summary>
        /// DNS地址(eg： 8.8.8.8,114.114.114.114)
        /// </summary>
        public string dns { get; set; }
    }

    #endregion

    #region 通过图片录入

    /// <summary>
    /// V308、RK3399
    /// 通过图片注册登记人员(一代算法)
    /// </summary>
    public class EmployeeInfo1
    {
        /// <summary>
        /// 人脸: white、陌生人:stranger、黑名单: black、访客: Vistor
        /// </summary>
        public string usertype { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        public string employee_number { get; set; }
        /// <summary>
        /// 语音合成的姓名
        /// </summary>
        public string playName { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 性别,1:男 2:女
        /// </summary>
        public string sex { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string idno { get; set; }
        /// <summary>
        /// 有效期限起始日期
        /// </summary>
        public string idstartdate { get; set; }
        /// <summary>
        /// 有效期限截至日期
        /// </summary>
        public string idenddate { get; set; }
        /// <summary>
        /// 签发机关
        /// </summary>
        public string idissue { get; set; }
        /// <summary>
        /// 有效开始日期
        /// </summary>
        public string peoplestartdate { get; set; }
        /// <summary>
        /// 有效结束日期
        /// </summary>
        public string peopleenddate { get; set; }
        /// <summary>
        /// IC卡号
        /// </summary>
        public string icno { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// 二维码
        /// </summary>
        public string QRcode { get; set; }
        /// <summary>
        /// 公司
        /// </summary>
        public string company { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public string department { get; set; }
        /// <summary>
        /// 权限时段ID
        /// </summary>
        public int TimeGroupId { get; set; }
        /// <summary>
        /// 图片（base64编码）：png和jpg
        /// </summary>
        public string register_base64 { get; set; }
        /// <summary>
        /// 图片质量过滤 0=关，1=开（默认：0)
        /// </summary>
        public bool passAlgo { get; set; }
        // 超级卡(传1) 
        public int supercard { get; set; }
    }

    /// <summary>
    /// RK3399
    /// 通过图片注册登记人员(二代算法)
    /// </summary>
    public class EmployeeInfo2
    {
        /// <summary>
        /// 人脸: white、陌生人:stranger、黑名单: black、访客: Vistor
        /// </summary>
        public string usertype { get; set; }
        /// <summary>
        /// 工号
        /// </summary>
        public string employee_number { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 语音合成的姓名
        /// </summary>
        public string playName { get; set; }
        /// <summary>
        /// 性别,1:男 2:女
        /// </summary>
        public string sex { get; set; }
        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }
        /// <summary>
        /// 身份证号码
        /// </summary>
        public string idno { get; set; }
        /// <summary>
        /// 有效期限起始日期
        /// </summary>
        public string idstartdate { get; set; }
        /// <summary>
        /// 有效期限截至日期
        /// </summary>
        public string idenddate { get; set; }
        /// <summary>
        /// 签发机关
        /// </summary>
        public string idissue { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        public string idaddress { get; set; }
        /// <summary>
        /// 有效开始日期
        /// </summary>
        public string peoplestartdate { get; set; }
        /// <summary>
        /// 有效结束日期
        /// </summary>
        public string peopleenddate { get; set; }
        /// <summary>
        /// IC卡号
        /// </summary>
        public string icno { get; set; }
        /// <summary>
        /// 手机号码
        /// </summary>
        public string telephone { get; set; }
        /// <summary>
        /// 二维码
        /// </summary>
        public string QRcode { get; set; }
        /// <summary>
        /// 公司
        /// </summary>
        public string company { get; set; }
        /// <summary>
        /// 部门
        /// </summary>
        public string department { get; set; }
        /// <summary>
        /// 权限时段ID
        /// </summary>
        public int TimeGroupId { get; set; }
        /// <summary>
        /// 图片（base64编码）：png和jpg
        /// </summary>
        public string register_base64 { get; set; }
        /// <summary>
        /// 图片质量过滤 0=关，1=开（默认：0)
        /// </summary>
        public bool passAlgo { get; set; }
    }

    /// <summary>
    /// V308
    /// 通过工号删除已登记人员
    /// </summary>
    public class Employee_number
    {
        // 工号
        public string employee_number { get; set; }
        // 用户类型
        public string usertype { get; set; } = "white";
    }

    /// <summary>
    /// V308
    /// 从本地导入身份证ID库（白名单为主）
    /// </summary>
    public class IdNumList
    {
        /// <summary>
        /// 身份证集合
        /// </summary>
        public List<string> idList { get; set; }
    }

    #endregion

    #region 记录设备注册时间信息

    /// <summary>
    /// RK3399
    /// V308
    /// 记录设备注册时间信息
    /// </summary>
    public class DevRegTime
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public string startTime { get; set; }
        /// <summary>
        /// 截至时间
        /// </summary>
        public string endTime { get; set; }
    }

    #endregion

    #region SCAN上传文件

    /// <summary>
    /// SCAN
    /// 请求参数实体
    /// </summary>
    /// <remarks>用于APP上传文件的表单请求参数封装</remarks>
    public class FormItemModel
    {
        /// <summary>
        /// 请求参数名
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// 请求参数值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 是否是文件（文件：true，文本：false）
        /// </summary>
        public bool IsFile
        {
            // Reading this property can throw, so it is more than a flag; set FileName before any
            // code asks whether the item is a file.
            get
            {
                // A null or zero-length stream marks a plain text field. Stream.Length throws
                // NotSupportedException on a stream that cannot seek, so FileContent has to
                // support seeking.
                if (FileContent == null || FileContent.Length == 0)
                    return false;

                // The stream has content here, so an empty or whitespace-only FileName, or none at
                // all, throws instead of returning false. File content is never quietly treated as
                // text.
                if (FileContent != null && FileContent.Length > 0 && string.IsNullOrWhiteSpace(FileName))
                    throw new Exception("上传文件时 FileName 属性值不能为空");

                // Non-empty content with a usable file name.
                return true;
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 文件内容
        /// </summary>
        public Stream FileContent { get; set; }
    }

    #endregion

    #region 时间分组
    
    /// <summary>
    /// 时间分组
    /// </summary>
    public class TimeGroup
    {
    }

    #endregion

    #region 假日分组

    /// <summary>
    /// 假日分组
    /// </summary>
    public class SpecialTimeGroup
    {
    }

    #endregion

    #region 识别记录

    /// <summary>
    /// 识别记录
    /// </summary>
    public class JsonGRecord
    {
        /// <summary>
        /// 识别类型 (FACE,IDENTIFYCARD,QRCODE,ICCARD,TEMPERATURE)
        /// </summary>
        public string IdentifyType { get; set; }

        /// <summary>
        /// MAC地址
        /// </summary>
        public string Mac_addr { get; set; }

        /// <summary>
        /// 设备SN
        /// </summary>
        public string SN { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public string birthday { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string depart { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string devicename { get; set; }

        /// <summary>
        /// 工号
        /// </summary>
        public string employee_number { get; set; }

        /// <summary>
        /// base64抓拍图片
        /// </summary>
        public string face_base64 { get; set; }

        /// <summary>
        /// id标识
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 身份证
        /// </summary>
        public string idNum { get; set; }

        /// <summary>
        /// IC卡卡号
        /// </summary>
        public string icNum { get; set; }

        /// <summary>
        /// 设备方向 0：门内 1：门外
        /// </summary>
        public int inout { get; set; }

        /// <summary>
        /// 识别位置
        /// </summary>
        public string location { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 民族
        /// </summary>
        public string nation { get; set; }

        /// <summary>
        /// 识别结果状态
        /// </summary>
        public string resultStatus { get; set; }

        /// <summary>
        /// 性别 1：男 2：女
        /// </summary>
        public string sex { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string telephone { get; set; }

        /// <summary>
        /// 注册地址
        /// </summary>
        public string templatePhoto { get; set; }

        /// <summary>
        /// 体温
        /// </summary>
        public decimal temperature { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string time { get; set; }

        /// <summary>
        /// 平台下发的唯一标识
        /// </summary>
        public string userid { get; set; }

        /// <summary>
        /// 有效结束日期
        /// </summary>
        public string validEnd { get; set; }

        /// <summary>
        /// 有效起始日期
        /// </summary>
        public string validStart { get; set; }

        /// <summary>
        /// 健康码颜色：1绿，2黄，3红
        /// </summary>
        public int healthCode { get; set; }

        /// <summary>
        /// 3399对应medicalType 核酸检测类型
        /// </summary>
        public nuclein rna { get; set; }

        /// <summary>
        /// 3399对应presiStatusType 疫苗类型
        /// </summary>
        public nuclein antiboby { get; set; }
    }

    /// <summary>
    /// One shape serves both JsonGRecord.rna and JsonGRecord.antiboby, so a change here affects
    /// both fields.
    /// </summary>
    public class nuclein
    {
        public int ret { get; set; }

        public string time { get; set; }

        public string src { get; set; }
    }

    #endregion

    /// <summary>
    /// This is a stateless static helper for turning minute counts into display text.
    /// </summary>
    public class TimeHelper
    {
        /// <summary>
        /// 将分钟数转成“??天??时??分”的格式
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string MinuteToHour(double time)
        {
            // For example, 1500 minutes is 25 hours: day 1, hour 1, minute 0, giving "01天01时00分".
            int day = 0;
            int hour = 0;
            int minute = 0;
            // FromMinutes rounds to the nearest millisecond. It throws OverflowException for
            // values beyond the TimeSpan range and ArgumentException for NaN.
            TimeSpan ts = TimeSpan.FromMinutes(time);
            // Below 24 hours, day stays 0 and all the hours go to hour.
            if (ts.TotalHours >= 24)
            {
                // The cast applies before the division, so total hours are truncated to an int and
                // then integer-divided. For example, 47.9 hours gives 47 / 24 = 1 day.
                day = (int)ts.TotalHours / 24;
            }
            // These are the hours left after whole days, 0 to 23 for non-negative input. The
            // fractional hour is dropped here and shows up only as minutes.
            hour = (int)ts.TotalHours - day * 24;
            // This is the minutes component of the span, 0 to 59 for non-negative input. Seconds
            // are dropped, not rounded, so 90.9 minutes shows 30.
            minute = ts.Minutes;
            // PadLeft only pads to two digits and never truncates, so 100 days prints "100天".
            // Negative input skips the day branch and gives negative parts: -90 yields
            // "00天-1时-30分".
            return day.ToString().PadLeft(2, '0') + "天" + hour.ToString().PadLeft(2, '0') + "时" + minute.ToString().PadLeft(2, '0') + "分";
        }
    }
}
