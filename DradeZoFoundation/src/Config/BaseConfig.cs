/*
 * Keeps one cached instance per config type, loaded lazily from a JSON file named after the type,
 * while every type shares one directory setting through ConfigStore. Instance, Save and Reload
 * take the same per-type lock, so Save replaces the cached instance and Reload clears it for the
 * next read.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 全站配置：每种配置一个 JSON 文件（{ConfigDirectory}/{类型名}.json），没有文件时为构造函数给出的默认值。
    /// <see cref="Instance"/> 读取一次后缓存，<see cref="Save"/> 写回文件。
    /// </summary>
    public abstract class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        private static readonly object Locker = new object();
        private static T instance;

        /// <summary>
        /// 配置文件所在目录，由宿主设置
        /// </summary>
        public static string ConfigDirectory
        {
            get => ConfigStore.Directory;
            set => ConfigStore.Directory = value;
        }

        private static string FilePath => Path.Combine(ConfigStore.Directory, typeof(T).Name + ".json");

        public static T Instance
        {
            get
            {
                // Checked once outside the lock and again inside it, so only one thread loads the
                // file and later reads skip the lock.
                if (instance == null)
                {
                    lock (Locker)
                    {
                        instance = instance ?? Load();
                    }
                }
                return instance;
            }
        }

        private static T Load()
        {
            // A missing file or JSON text of literal null gives a new T with its constructor
            // defaults; invalid JSON throws.
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(FilePath)) ?? new T() : new T();
        }

        /// <summary>
        /// 保存并作为当前配置
        /// </summary>
        public void Save()
        {
            lock (Locker)
            {
                Directory.CreateDirectory(ConfigStore.Directory);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
                // After saving, Instance returns this same object.
                instance = (T)this;
            }
        }

        /// <summary>
        /// 丢弃缓存，下次重新读取
        /// </summary>
        public static void Reload()
        {
            lock (Locker)
            {
                instance = null;
            }
        }
    }

    /// <summary>
    /// 配置文件的目录
    /// </summary>
    public static class ConfigStore
    {
        public static string Directory { get; set; } = Path.Combine(AppContext.BaseDirectory, "App_Data", "Config");
    }
}
