/*
 * Declares P/Invoke bindings to the native device library lib\SzLPRSDK.dll, together with its
 * network-config struct and its callback delegate types. Most calls take the int handle returned
 * by the connect call and follow one of two shapes: a query that fills a caller-allocated retBuf
 * of retBufLen bytes, or a command that also sends SetBuf with SetLen bytes. Search results,
 * recognition results, device messages, state changes and upgrade progress arrive through
 * delegates registered with the callback setters. No CharSet is given, so strings marshal as ANSI.
 */
using System;
using System.Runtime.InteropServices;

namespace FaceAccessTool.SDK
{
    /// <summary>
    /// 设备SDK包封类
    /// 1.调用Init进行SDK初始化
    /// 2.调用ConnectDevice连接设备；RecognitionCallBack为回调函数，将注册为实时接收设备识别结果
    /// </summary>
    public class VZClientSDK
    {
        /// <summary>
        /// The delegate passed here is called from native code, so the caller must keep a reference
        /// to it for as long as discovery can report devices; otherwise the garbage collector may
        /// free it.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_StartFindFaceDevice(VZClientSDK.FindDeviceCallback func, IntPtr pUserData);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_StopFindFaceDevice(int handle);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_Init();

        [DllImport("lib\\SzLPRSDK.dll")]
        public static extern int SzLPRClient_Log(bool bOpen);

        /// <summary>
        /// The IP is passed as raw bytes, so its encoding and any terminating zero are up to the
        /// caller, while the user name and password strings are copied as ANSI.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_ConnectDevice(
            byte[] pStrIP,
            int wPort,
            string pStrUserName,
            string pStrPassword);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_ConnectStop(int handle);

        /// <summary>
        /// 设备识别结果回调设置
        /// </summary>
        /// <param name="handle">设备句柄，通过SzLPRClient_ConnectDevice函数获取</param>
        /// <param name="func">识别结果回调函数</param>
        /// <param name="pUserData">用户设备，传递指针</param>
        /// <returns></returns>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetRecognitionCallBack(
            int handle,
            VZClientSDK.RecognitionCallBack func,
            IntPtr pUserData);

        /// <summary>
        /// 设备状态回调设置
        /// </summary>
        /// <param name="handle">设备句柄，通过SzLPRClient_ConnectDevice函数获取</param>
        /// <param name="func">设备状态状回调函数</param>
        /// <param name="pUserData">用户设备，传递指针</param>
        /// <returns></returns>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetStateCallBack(
            int handle,
            VZClientSDK.MessageCallBack func,
            IntPtr pUserData);

        /*人脸检测判断*/
        [DllImport(@"lib\SzLPRSDK.dll")]
        private static extern int SzLPRClient_CheckWhiteList(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        /*设备发送命令到PC */
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_FaceEntryCmd(int handle, IntPtr pUserData);

        /// <summary>
        /// Like the other callback setters, this hands native code only a function pointer, so the
        /// managed delegate must stay referenced for the life of the connection.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetDeviceSendMsgToPcCallBack(
            int handle,
            VZClientSDK.DeviceSendMsgToPcCallBack func,
            IntPtr pUserData);

        /*升级命令 */
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_UpgradeCMD(int handle, byte[] pFullPathName);

        /// <summary>
        /// The file path and the JSON both go in as byte arrays, so encoding them, along with any
        /// terminator, is left to the caller.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_TransferFileCMD(int handle, byte[] pFullPathName, byte[] json);

        /// <summary>
        /// Progress arrives as the percent argument of UpdateStatusFunCallBack for the given
        /// handle.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_UpgradeCallBackStatus(
            int handle,
            VZClientSDK.UpdateStatusFunCallBack pUpdateStatusFun,
            IntPtr pUserData);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetCpuInfo(int handle, byte[] outInfo, int OutInfoLen);

        /// <summary>
        /// A byte[] is blittable, so the array is pinned for the call and anything the library
        /// writes into retBuf is visible afterwards; retBufLen tells the library how many bytes it
        /// may write.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetWhiteList(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetDeviceTime(int handle, byte[] outInfo, int OutInfoLen);

        /// <summary>
        /// SetTime is copied into a temporary null-terminated ANSI buffer for the call, and SetLen
        /// is passed separately rather than taken from the string.
        /// </summary>
        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetDeviceTime(
            int handle,
            string SetTime,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_DeleteWhiteList(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetWhiteList(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_DeleteAdvertPic(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetAdvertPic(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_OpenDoor(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetDevicepara(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_SetDevicepara(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_DeviceReset(
            int handle,
            string SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int ParameterRestoreFactorySettings(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_CommonCMD(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetDeviceLog(
            int handle,
            string SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_DeleteDeviceLog(int handle, byte[] retBuf, int retBufLen);

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_ChangeNetworkParam(IntPtr netCfg);

        /// <summary>
        /// Public entry to the private native check: the first five arguments are passed on
        /// unchanged and the native return code is returned as it is.
        /// </summary>
        public static int CheckWhiteList(
            int handle,
            byte[] SetBuf,
            int SetLen,
            byte[] retBuf,
            int retBufLen,
            string DevVerson)
        {
            return VZClientSDK.SzLPRClient_CheckWhiteList(handle, SetBuf, SetLen, retBuf, retBufLen);
        }

        [DllImport(@"lib\SzLPRSDK.dll")]
        public static extern int SzLPRClient_GetVersionInfo(int handle, byte[] retBuf, int retBufLen);

        /// <summary>
        /// Without a StructLayout attribute the struct is laid out sequentially with ANSI strings,
        /// and each ByValTStr field is an inline fixed-size array: 4 + 5×24 + 128 + 2×24 + 4 = 304
        /// bytes in total, with http_port at offset 300.
        /// </summary>
        public struct SZ_LPRC_NETCFG
        {
            public int dhcp_enable;
            /// <summary>
            /// The last byte of each field is kept for the terminating zero, so longer strings are
            /// cut when marshaled; for example, ipaddr holds at most 23 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string ipaddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string netmask;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string gateway;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string dns;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string mac;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string des;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string expiretime;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 24)]
            public string userId;
            public int http_port;
        }

        /// <summary>
        /// RetBuf points to RetLet bytes of native memory, so a handler copies them out, for
        /// example with Marshal.Copy, to read the result.
        /// </summary>
        public delegate int RecognitionCallBack(int handle, IntPtr RetBuf, int RetLet, IntPtr lpContext);

        public delegate int DeviceSendMsgToPcCallBack(int handle, IntPtr RetBuf, int RetLet, IntPtr lpContext);

        public delegate int FindDeviceCallback(IntPtr netCfg, IntPtr obj);

        public delegate int MessageCallBack(int handle, int msgType, byte[] lpStruct, int len, IntPtr lpContext);

        public delegate int UpdateStatusFunCallBack(int handle, int percent, IntPtr obj);
    }
}
