namespace FaceAccessTool.Model
{
   /// <summary>
   /// One pass event saved to the per-device record file; all values are kept as strings, times
   /// included.
   /// </summary>
   public class RecordModel
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string RecordType { get; set; }

        /// <summary>
        /// 识别结果
        /// </summary>
        public string ResultCode { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string PeopleNo { get; set; }

        /// <summary>
        /// 身份证号
        /// </summary>
        public string IDNumber { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNo { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 匹配图片
        /// </summary>
        public string MatchImage { get; set; }

        /// <summary>
        /// 登入图片
        /// </summary>
        public string TemplateImage { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        public string Temperature { get; set; }

        /// <summary>
        /// 识别时间
        /// </summary>
        public string MatchTime { get; set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        public string DevName { get; set; }

        /// <summary>
        /// 设备IP
        /// </summary>
        public string DevIp { get; set; }

        /// <summary>
        /// 设备MAC
        /// </summary>
        public string DevMac { get; set; }

        /// <summary>
        /// 设备SN
        /// </summary>
        public string DevSN { get; set; }

        /// <summary>
        /// 核酸状态
        /// </summary>
        public string HealthCode { get; set; }

        /// <summary>
        /// 核酸结果
        /// </summary>
        public string RnaRet { get; set; }

        /// <summary>
        /// 核酸时间
        /// </summary>
        public string RnaTime { get; set; }

        /// <summary>
        /// 核酸来源
        /// </summary>
        public string RnaSrc { get; set; }

        /// <summary>
        /// 疫苗结果
        /// </summary>
        public string VaccineRet { get; set; }

        /// <summary>
        /// 疫苗类型
        /// </summary>
        public string Vaccine { get; set; }

        /// <summary>
        /// 疫苗时间
        /// </summary>
        public string VaccineTime { get; set; }
    }
}
