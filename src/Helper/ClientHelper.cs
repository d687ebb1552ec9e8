/*
 * Pings the device once with a 1000 ms timeout and gives true only for a Success reply; any
 * exception from Ping, such as an unresolvable or empty address, also gives false.
 */
using System.Net.NetworkInformation;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 客户端网络工具类
    /// </summary>
    public class ClientHelper
    {
        /// <summary>
        /// Ping设备一次, 失败返回false
        /// </summary>
        /// <param name="ip">设备IP</param>
        /// <returns></returns>
        public static bool IsPing(string ip)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(ip, 1000).Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
