/*
 * Declares a static authorization-status check whose method body is empty, so calling it changes
 * nothing.
 */
using FaceAccessTool.Helper;

namespace FaceAccessTool.AutoTask
{
    public class AuthorizationTask
    {
        /// <summary>
        /// 系统授权状态检测
        /// </summary>
        public static void TaskSysAuthorization()
        {

        }
    }
}
