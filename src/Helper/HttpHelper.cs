/*
 * Sends a UTF-8 JSON request with HttpWebRequest and returns the whole reply as a string.
 * HttpRequest sets the method, the timeouts and the content type, and writes a body only when data
 * is not empty. It then passes the request to ReadResponse, which calls GetResponse and reads the
 * stream to its end. Failures, including a non-success HTTP status or a timeout, surface as
 * WebException.
 */
using System.IO;
using System.Net;
using System.Text;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// HTTP请求工具类
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// 发送Json请求(UTF-8), 返回应答内容; 出错时抛出异常
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="data">Json数据</param>
        /// <param name="method">请求方式</param>
        /// <param name="timeout">超时(毫秒)</param>
        /// <returns></returns>
        public static string HttpRequest(string url, string data, string method, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Timeout = timeout;
            // Timeout limits GetRequestStream and GetResponse, while ReadWriteTimeout limits
            // writing the body and reading the reply, so one value in milliseconds bounds every
            // stage.
            request.ReadWriteTimeout = timeout;
            request.ContentType = "application/json;charset=UTF-8";
            if (!string.IsNullOrEmpty(data))
            {
                byte[] body = Encoding.UTF8.GetBytes(data);
                // The length counts bytes, not characters: a body of {"a":"é"} has 9 characters
                // but 10 bytes.
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            return ReadResponse(request, Encoding.UTF8);
        }

        /// <summary>
        /// 读取应答内容
        /// </summary>
        /// <param name="request">已发送的请求</param>
        /// <param name="encoding">应答编码</param>
        /// <returns></returns>
        public static string ReadResponse(WebRequest request, Encoding encoding)
        {
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
