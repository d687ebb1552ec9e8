namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 通用工具类
    /// </summary>
    public class CommonHelper
    {
        /// <summary>
        /// CPU温度显示文本, 如 "45.5" 为 "45.5℃", 空为 ""
        /// </summary>
        /// <param name="cpuTemp">设备返回的CPU温度</param>
        /// <returns></returns>
        public static string GetCpuTemp(string cpuTemp)
        {
            return string.IsNullOrWhiteSpace(cpuTemp) ? "" : cpuTemp.Trim() + "℃";
        }
    }
}
