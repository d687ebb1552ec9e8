/*
 * Appends one-line entries to a .log file in the folder named by CommonModel.DevLogFilePath. It
 * also builds error text from an exception for such entries. LogMessage serializes its appends
 * with a static lock, so lines written by different threads of this process do not interleave or
 * collide on the file.
 */
using FaceAccessTool.Model;
using System;
using System.IO;
using System.Text;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 系统日志工具类
    /// </summary>
    public class SysLogHelper
    {
        private static readonly object LogLock = new object();

        /// <summary>
        /// 日志等级
        /// </summary>
        public enum LogLevel
        {
            Error
        }

        /// <summary>
        /// 日志写入方式
        /// </summary>
        public enum WriteLogType
        {
            FileLog
        }

        /// <summary>
        /// 写日志: "时间 [等级] 标题: 内容" 追加到日志目录下按日期命名的文件, fileName 不为空时用它命名
        /// </summary>
        /// <param name="title">标题</param>
        /// <param name="message">内容</param>
        /// <param name="level">等级</param>
        /// <param name="type">写入方式</param>
        /// <param name="fileName">文件名</param>
        public static void LogMessage(string title, string message, LogLevel level = LogLevel.Error, WriteLogType type = WriteLogType.FileLog, string fileName = "")
        {
            // Without a fileName the file is named by the current date in yyyy-MM-dd form, giving
            // one file per day. A given fileName is used as it stands, with .log added.
            string name = string.IsNullOrEmpty(fileName) ? DateTime.Now.ToString("yyyy-MM-dd") : fileName;
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {title}: {message}{Environment.NewLine}";
            lock (LogLock)
            {
                // The path is joined by concatenation, not Path.Combine, so DevLogFilePath needs a
                // trailing separator for the file to land inside the folder. AppendAllText creates
                // a missing file but not a missing folder.
                File.AppendAllText(CommonModel.DevLogFilePath + name + ".log", line);
            }
        }

        /// <summary>
        /// 获取异常信息
        /// </summary>
        /// <param name="ex">异常</param>
        /// <param name="withStackTrace">是否包含堆栈</param>
        /// <param name="withInner">是否包含内部异常</param>
        /// <returns></returns>
        public static string GetErrorLogInfo(Exception ex, bool withStackTrace, bool withInner)
        {
            StringBuilder info = new StringBuilder(ex.Message);
            if (withStackTrace)
            {
                // StackTrace is null for an exception that was never thrown; Append(null) adds
                // nothing, so only the newline is added.
                info.Append(Environment.NewLine).Append(ex.StackTrace);
            }
            // withInner is tested on every pass, so with false only the outer message is written.
            // With true, each nested InnerException message follows on its own line, outermost
            // first.
            for (Exception inner = ex.InnerException; withInner && inner != null; inner = inner.InnerException)
            {
                info.Append(Environment.NewLine).Append(inner.Message);
            }
            return info.ToString();
        }
    }
}
