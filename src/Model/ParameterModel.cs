namespace FaceAccessTool.Model
{
   /// <summary>
   /// Holds the addresses of two upstream platforms; ports are kept as strings as entered.
   /// </summary>
   public class ParameterModel
    {
        /// <summary>
        /// 设备IP
        /// </summary>
        public string DevIP { get; set; }

        /// <summary>
        /// XT平台Ip
        /// </summary>
        public string XT_Ip { get; set; }

        /// <summary>
        /// XT平台Port
        /// </summary>
        public string XT_Port { get; set; }

        /// <summary>
        /// XT平台Url
        /// </summary>
        public string XT_Url { get; set; }

        /// <summary>
        /// LS平台Ip
        /// </summary>
        public string LS_Ip { get; set; }

        /// <summary>
        /// LS平台Port
        /// </summary>
        public string LS_Port { get; set; }

        /// <summary>
        /// LS平台Url
        /// </summary>
        public string LS_Url { get; set; }
    }
}
