/*
 * Adds configuration items introduced by an upgrade without overwriting items the site already
 * set. AddConfigItem decides this by reading the saved JSON file directly. Both methods write
 * through BaseConfig<T>.Instance and its Save.
 */
using System;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DradeZo.Foundation.Upload;
using Newtonsoft.Json.Linq;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 升级时补充配置项：保存的配置中没有的项（没有、为空或为类型的默认值，即以前的版本没有设置过）才写入给定的值，已有值的项保持原值
    /// </summary>
    public static class ConfigUpHelper<T> where T : BaseConfig<T>, new()
    {
        /// <summary>
        /// For MailConfig this is MailConfig.json in ConfigStore.Directory.
        /// </summary>
        private static string FilePath => Path.Combine(ConfigStore.Directory, typeof(T).Name + ".json");

        /// <summary>
        /// 配置中没有 item 所指的项时，把它设为 value 并保存
        /// </summary>
        public static void AddConfigItem<TValue>(Expression<Func<T, TValue>> item, TValue value)
        {
            // item must be a plain property access such as c => c.Port; any other expression fails
            // these casts.
            var property = (PropertyInfo)((MemberExpression)item.Body).Member;
            JToken stored = Stored()[property.Name];
            // A stored value equal to the type's default counts as unset: a saved Port of 0 is
            // replaced, while a saved 25 is kept.
            if (stored != null && stored.Type != JTokenType.Null && !Equals(stored.ToObject<TValue>(), default(TValue)))
            {
                return;
            }
            T config = BaseConfig<T>.Instance;
            property.SetValue(config, value);
            config.Save();
        }

        /// <summary>
        /// 配置中没有的上传设置（<see cref="IUploadConfig"/> 类型的项）设为其默认值并保存
        /// </summary>
        public static void UpdateUploadConfig()
        {
            T config = BaseConfig<T>.Instance;
            bool changed = false;
            foreach (PropertyInfo property in typeof(T).GetProperties().Where(p => typeof(IUploadConfig).IsAssignableFrom(p.PropertyType) && p.CanWrite && !p.PropertyType.IsAbstract))
            {
                if (property.GetValue(config) == null)
                {
                    property.SetValue(config, Activator.CreateInstance(property.PropertyType));
                    changed = true;
                }
            }
            // The save also runs when no file exists yet, so the file gets created.
            if (changed || !File.Exists(FilePath))
            {
                config.Save();
            }
        }

        private static JObject Stored()
        {
            // Without a file, every item counts as unset.
            return File.Exists(FilePath) ? JObject.Parse(File.ReadAllText(FilePath)) : new JObject();
        }
    }
}
