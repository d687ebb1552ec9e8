/*
 * Holds the network settings of one searched device; its fields match SZ_LPRC_NETCFG by name
 * except that there is no userId, and dhcp_enable is an int flag.
 */
namespace FaceAccessTool.Model
{
   public class SearchDeviceModel
    {
        /// <summary>
        /// DHCP是否打开
        /// </summary>
        public int dhcp_enable { get; set; }
        
        /// <summary>
        /// IP地址
        /// </summary>
        public string ipaddr { get; set; }

        public string netmask { get; set; }

        public string gateway { get; set; }

        public string dns { get; set; }

        public string mac { get; set; }

        public string des { get; set; }

        public string expiretime { get; set; }

        public int http_port { get; set; }
    }
}
