/*
 * Stores objects in the process-wide default MemoryCache with no expiry and no eviction, reads
 * them back cast to a type the caller chooses, and removes them by key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;

namespace FaceAccessTool.Helper
{
    /// <summary>
    /// 缓存工具类
    /// </summary>
   public class CacheHelper
    {
        // 声明memoryCache对象
        private static MemoryCache m_memoryCache = MemoryCache.Default;
        // 设置回调移除函数
        private static void RemovedCacheCallBack(CacheEntryRemovedArguments args)
        {
        }

        /// <summary>
        /// 设置缓存
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public static void Set(string key, object value)
        {
            // 设置绝对过期时间为最大，设置优先级为不可移除，设置回调函数
            CacheItemPolicy cachePolicy = new CacheItemPolicy();
            // Together with NotRemovable priority, an infinite expiry keeps the entry until Remove
            // is called or a Set on the same key replaces it.
            cachePolicy.AbsoluteExpiration = DateTimeOffset.MaxValue;
            cachePolicy.Priority = CacheItemPriority.NotRemovable;
            cachePolicy.RemovedCallback = RemovedCacheCallBack;
            m_memoryCache.Set(key, value, cachePolicy);
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="key">键</param>
        /// <returns></returns>
        public static T Get<T>(string key)
        {
           // A missing key gives null, which throws when T is a value type; a stored object of
           // another type throws InvalidCastException.
           return (T)m_memoryCache.Get(key);
        }


        /// <summary>
        /// 移除缓存
        /// </summary>
        /// <param name="key">插入缓存时所用的键</param>
        public static void Remove(string key)
        {
            m_memoryCache.Remove(key);
        }


    }
}
