using System;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 随机数工具类
    /// </summary>
    public class RandomHelper
    {
        /// <summary>
        /// 获取Guid
        /// </summary>
        /// <param name="isUpper">是否大写</param>
        /// <param name="format">格式(N、D、B、P)</param>
        /// <returns></returns>
        public static string GetGuid(bool isUpper, string format)
        {
            string guid = Guid.NewGuid().ToString(format);
            return isUpper ? guid.ToUpper() : guid;
        }
    }
}
