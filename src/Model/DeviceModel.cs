namespace FaceAccessTool.Model
{
   /// <summary>
   /// One row of the saved device list in device.json; DevIP is the key used to build the
   /// per-device user and record file names.
   /// </summary>
   public class DeviceModel
    {
        /// <summary>
        /// IP
        /// </summary>
        public string DevIP { get; set; }

        /// <summary>
        /// Mac
        /// </summary>
        public string DevMac { get; set; }

        /// <summary>
        /// 序列号
        /// </summary>
        public string DevSN { get; set; }

        /// <summary>
        /// 设备时间
        /// </summary>
        public int DevTime { get; set; }

        /// <summary>
        /// 小时数
        /// </summary>
        public string DevHour { get; set; }

        /// <summary>
        /// 断网数
        /// </summary>
        public int NetworkNumber { get; set; }

        /// <summary>
        /// 通行数
        /// </summary>
        public int NormalNumber { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string DevState { get; set; }

        /// <summary>
        /// 型号
        /// </summary>
        public string DevType { get; set; }

        /// <summary>
        /// 机型
        /// </summary>
        public string DevModel { get; set; }

        /// <summary>
        /// 版本时间
        /// </summary>
        public string EditionTime { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string EditionNumber { get; set; }

        /// <summary>
        /// CPU
        /// </summary>
        public string DevCpu { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 设备分组
        /// </summary>
        public string DevGroupIP { get; set; }

        /// <summary>
        /// 登录用户
        /// </summary>
        public string DevLoginUser { get; set; }

        /// <summary>
        /// 登录密码
        /// </summary>
        public string DevLoginPass { get; set; }

        /// <summary>
        /// CPU温度
        /// </summary>
        public string CpuTemp { get; set; }


        /// <summary>
        /// 上网方式
        /// </summary>
        public string Internet { get; set; }


    }
}
