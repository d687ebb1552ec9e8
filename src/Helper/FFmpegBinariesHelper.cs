/*
 * Points FFmpeg.AutoGen at an FFmpeg folder in the program's base directory when that folder
 * exists; otherwise RootPath keeps whatever value it already had.
 */
using FFmpeg.AutoGen;
using System;
using System.IO;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// FFmpeg动态库加载
    /// </summary>
    public class FFmpegBinariesHelper
    {
        /// <summary>
        /// 程序目录下带有FFmpeg动态库时使用它, 否则使用系统的库路径
        /// </summary>
        public static void RegisterFFmpegBinaries()
        {
            string ffmpegPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FFmpeg");
            if (Directory.Exists(ffmpegPath))
            {
                ffmpeg.RootPath = ffmpegPath;
            }
        }
    }
}
