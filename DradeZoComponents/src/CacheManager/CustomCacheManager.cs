using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using DradeZo.Common;
using System;
using System.Collections.Generic;

namespace DradeZo.Components.CacheManager
{
   /// <summary>
   /// 自定义缓存（增加对3.1的支持）
   /// </summary>
   [ConfigurationNameMapper(typeof(CacheManagerDataRetriever))]
   [CustomFactory(typeof(CustomCacheManagerCustomFactory))]
   public partial class CustomCacheManager : IDisposable
   {
      private Cache cache = null;
      private BackgroundScheduler scheduler = null;
      private ExpirationPollTimer timer = null;

      /// <summary>
      /// Every type here calls DradeZoSecurity.Startup in its static constructor, so it runs once
      /// before the first use of this class.
      /// </summary>
      static CustomCacheManager()
      {
          DradeZoSecurity.Startup();
      }

      /// <summary>
      /// 真正的缓存
      /// </summary>
       public Cache RealCache
       {
           get { return cache; }
       }
      /// <summary>
      /// 缓存实例的数量
      /// </summary>
      public int Count
      {
         // Reads straight through to the wrapped cache; if cache has not been assigned, this and
         // the members below throw NullReferenceException.
         get { return cache.Count; }
      }

      /// <summary>
      /// 给定的缓存Key是否存在
      /// </summary>
      /// <param name="key"></param>
      /// <returns></returns>
      public bool Contains(string key)
      {
         return cache.Contains(key);
      }

      /// <summary>
      /// 通过键从缓存中获取实例
      /// </summary>
      public object this[string key]
      {
         // Returns null when the key is absent or the item has expired, the same as GetData.
         get { return cache.GetData(key); }
      }

      /// <summary>
      /// 移除缓存实例
      /// </summary>
      /// <param name="key"></param>
      public void Remove(string key)
      {
         cache.Remove(key);
      }

      /// <summary>
      /// 得到与key相关的缓存实例。当实例存在或者过期时调用
      /// </summary>
      /// <param name="key">待查缓存实例的key</param>
      /// <returns></returns>
      public object GetData(string key)
      {
          return cache.GetData(key);
      }

      /// <summary>
      /// 清除所有的缓存实例。
      /// </summary>
      public void Flush()
      {
         cache.Flush();
      }
   
      /// <summary>
      /// 释放资源
      /// </summary>
      public void Dispose()
      {
         // Forwards to the Dispose(bool) overload with true, the explicit-dispose path.
         Dispose(true);
      }
   }
}
