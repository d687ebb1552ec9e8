/*
 * Prepares the FFmpeg libraries for decoding network streams and holds a stop flag, an error-code
 * translator and a log formatter. Load must run before any other FFmpeg call: it locates the
 * native binaries, registers every format and codec, starts the networking layer needed for stream
 * URLs and sets verbose logging. GetErrorMessage and OnLog both format text into a 1024-byte stack
 * buffer and read it back as an ANSI string.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using FaceAccessTool.Helper;
using FFmpeg.AutoGen;
using av_log_set_callback_callback = FFmpeg.AutoGen.av_log_set_callback_callback;

namespace FaceAccessTool.SDK
{
    public class FFmpegSDK
    {
        /// <summary>
        /// 是否允许运行
        /// </summary>
        private bool CanRun = false;

        public delegate void ShowBitmap(Bitmap bitmap);

        /// <summary>
        /// 设置ffmpeg初始化配置信息
        /// </summary>
        public void Load()
        {
            //加载ffmpeg库
            FFmpegBinariesHelper.RegisterFFmpegBinaries();

            //初始化解码器
            ffmpeg.av_register_all();
            ffmpeg.avcodec_register_all();

            //初始化网络连接
            ffmpeg.avformat_network_init();

            //初始化Log等级
            ffmpeg.av_log_set_level(ffmpeg.AV_LOG_VERBOSE);
        }

        /// <summary>
        /// 解析错误码
        /// </summary>
        /// <param name="error">错误标识码</param>
        /// <returns>返回解析字符串</returns>
        private static unsafe string GetErrorMessage(int error)
        {
            var bufferSize = 1024;
            var buffer = stackalloc byte[bufferSize];
            ffmpeg.av_strerror(error, buffer, (ulong)bufferSize);
            return Marshal.PtrToStringAnsi((IntPtr)buffer);
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public void Stop()
        {
            CanRun = false;
        }

        /// <summary>
        /// 设置log回调
        /// </summary>
        [Serializable]
        private sealed class LogCallbackHolder
        {
            public static readonly LogCallbackHolder Instance = new LogCallbackHolder();
            public static av_log_set_callback_callback LogCallback;

            public LogCallbackHolder()
            {
            }

            internal unsafe void OnLog(void* p0, int level, string format, byte* vl)
            {
                // A higher level number means a less severe message, so anything above the current
                // level is dropped before formatting; with the AV_LOG_VERBOSE level that Load
                // sets, only debug and trace output is skipped.
                if (level > ffmpeg.av_log_get_level()) return;

                var bufferSize = 1024;
                var buffer = stackalloc byte[bufferSize];
                var printPrefix = 1;
                ffmpeg.av_log_format_line(p0, level, format, vl, buffer, bufferSize, &printPrefix);
                Console.Write(Marshal.PtrToStringAnsi((IntPtr)buffer));
            }
        }
    }
}
