/*
 * Finds a plugin type by assembly name. It first looks among the assemblies already loaded in the
 * current AppDomain. If none matches, it loads the DLL from the application base directory or,
 * failing that, its Plugins subdirectory. It returns the first exported concrete class that has a
 * public GetPluginParam method, or null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 数据交换接口的插件：按程序集名称在程序目录（或其 Plugins 子目录）中找到插件程序集，取其中提供 GetPluginParam 的插件类型
    /// </summary>
    public class DataExchangeInterfacePluginHelper
    {
        private readonly string assemblyName;

        public DataExchangeInterfacePluginHelper(string assemblyName)
        {
            this.assemblyName = assemblyName;
        }

        /// <summary>
        /// 插件类型；插件程序集不存在或其中没有插件类型时为 null
        /// </summary>
        public Type GetPluginType()
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            if (assembly == null)
            {
                // The base directory is checked before Plugins, so a file in the base directory
                // takes precedence over one of the same name in Plugins.
                var file = new[] { AppContext.BaseDirectory, Path.Combine(AppContext.BaseDirectory, "Plugins") }
                    .Select(d => Path.Combine(d, assemblyName + ".dll")).FirstOrDefault(File.Exists);
                if (file == null)
                {
                    return null;
                }
                assembly = Assembly.LoadFrom(file);
            }
            // GetMethod by name sees only public methods and throws AmbiguousMatchException if
            // GetPluginParam is overloaded. If several classes qualify, the choice depends on the
            // order of GetExportedTypes.
            return assembly.GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetMethod("GetPluginParam") != null);
        }
    }
}
