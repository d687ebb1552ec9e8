// Stand-in for the FFmpeg.AutoGen 4.x bindings (NuGet serves only 7.x, which lacks av_register_all and
// avcodec_register_all). It holds only what FaceAccessTool calls and hands on to Debian's FFmpeg
// libraries (libavutil57, libavformat59).
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace FFmpeg.AutoGen
{
    public unsafe delegate void av_log_set_callback_callback(void* p0, int level, string format, byte* vl);

    public static unsafe class ffmpeg
    {
        private const string LibAvUtil = "libavutil.so.57";
        private const string LibAvFormat = "libavformat.so.59";

        public const int AV_LOG_VERBOSE = 40;

        private static string rootPath = "";

        /// <summary>
        /// 动态库所在目录: a library found there is loaded first, so the calls below use it instead of the system's.
        /// </summary>
        public static string RootPath
        {
            get { return rootPath; }
            set
            {
                rootPath = value;
                foreach (var library in new[] { LibAvUtil, LibAvFormat })
                {
                    var path = Path.Combine(value, library);
                    if (File.Exists(path))
                    {
                        dlopen(path, RTLD_NOW | RTLD_GLOBAL);
                    }
                }
            }
        }

        private const int RTLD_NOW = 2;
        private const int RTLD_GLOBAL = 0x100;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// FFmpeg 4+ registers every format itself.
        /// </summary>
        public static void av_register_all()
        {
        }

        /// <summary>
        /// FFmpeg 4+ registers every codec itself.
        /// </summary>
        public static void avcodec_register_all()
        {
        }

        [DllImport(LibAvFormat)]
        public static extern int avformat_network_init();

        [DllImport(LibAvUtil)]
        public static extern void av_log_set_level(int level);

        [DllImport(LibAvUtil)]
        public static extern int av_log_get_level();

        [DllImport(LibAvUtil)]
        public static extern int av_strerror(int errnum, byte* errbuf, ulong errbuf_size);

        [DllImport(LibAvUtil)]
        public static extern void av_log_format_line(void* ptr, int level, [MarshalAs(UnmanagedType.LPUTF8Str)] string fmt, byte* vl, byte* line, int line_size, int* print_prefix);
    }
}
