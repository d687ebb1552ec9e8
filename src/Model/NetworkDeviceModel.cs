namespace FaceAccessTool.Model
{
    /// <summary>
    /// 网络设备
    /// </summary>
   public class NetworkDeviceModel
    {
        /// <summary>
        /// IP地址
        /// </summary>
        public string ipaddr { get; set; }
        
        /// <summary>
        /// MAC
        /// </summary>
        public string mac { get; set; }
        
        /// <summary>
        /// 序列号
        /// </summary>
        public string sn { get; set; }
    }
}
