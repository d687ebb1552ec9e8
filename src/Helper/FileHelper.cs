/*
 * Thin wrappers over System.IO for folders and files, plus JSON persistence through
 * Newtonsoft.Json. ReadJson and WriteJson share one static lock, so within this process a read
 * never overlaps a write to a JSON file. An empty file stands for null: WriteJson(null) writes an
 * empty file, and ReadJson turns an empty or whitespace-only file into default(T).
 */
using Newtonsoft.Json;
using System.IO;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 文件工具类
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// Taken only by ReadJson and WriteJson; CreateFile and ClearFiles do not use it, and it
        /// does not guard against other processes.
        /// </summary>
        private static readonly object JsonLock = new object();

        /// <summary>
        /// 目录是否存在
        /// </summary>
        public static bool IsExistDirectory(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        /// <summary>
        /// 创建目录
        /// </summary>
        public static void CreateDirectory(string directoryPath)
        {
            Directory.CreateDirectory(directoryPath);
        }

        /// <summary>
        /// 文件是否存在
        /// </summary>
        public static bool IsExistFile(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// 创建空文件, 先创建所在目录
        /// </summary>
        public static void CreateFile(string filePath)
        {
            // Directory.CreateDirectory does nothing when the folder already exists, and
            // WriteAllText cuts an existing file down to empty.
            CreateDirectory(Path.GetDirectoryName(filePath));
            File.WriteAllText(filePath, "");
        }

        /// <summary>
        /// 读取Json文件, 文件为空时返回默认值
        /// </summary>
        public static T ReadJson<T>(string filePath)
        {
            string json;
            lock (JsonLock)
            {
                json = File.ReadAllText(filePath);
            }
            // Only the file access is inside the lock; parsing happens after it. For example, a
            // file holding only spaces gives null for a list type.
            return string.IsNullOrWhiteSpace(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// 写入Json文件, null 清空文件
        /// </summary>
        public static void WriteJson(object obj, string filePath)
        {
            string json = obj == null ? "" : JsonConvert.SerializeObject(obj, Formatting.Indented);
            lock (JsonLock)
            {
                File.WriteAllText(filePath, json);
            }
        }

        /// <summary>
        /// 删除目录下的文件
        /// </summary>
        public static void ClearFiles(string directoryPath)
        {
            foreach (string file in Directory.GetFiles(directoryPath))
            {
                // GetFiles lists only the top level, so subfolders and their contents are left in
                // place.
                File.Delete(file);
            }
        }
    }
}
