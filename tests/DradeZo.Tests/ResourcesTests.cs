using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using Microsoft.CSharp;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The resource proxies of 018/src/Resources over App_GlobalResources/*.resx, compiled as Mono's ASP.NET compiles
    /// them: each resx embedded as Resources.&lt;Class&gt;.resources in an assembly that Assembly.Load("App_GlobalResources") finds.
    /// </summary>
    public class ResourcesTests
    {
        private static readonly string[] Classes = { "AdminPageResources", "DynamicPageResources", "EnumResources", "ErrorMessage", "GlobalResources", "SiteMapPathResources", "SuccessMessage" };

        private static Assembly CompileGlobalResources()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "018_DradeZoSiteFactoryWebSite", "src", "App_GlobalResources");
            string dir = Path.Combine(Path.GetTempPath(), "resx-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            CompilerParameters parameters = new CompilerParameters { OutputAssembly = Path.Combine(dir, "App_GlobalResources.dll") };
            foreach (string name in Classes)
            {
                string resources = Path.Combine(dir, "Resources." + name + ".resources");
                using (ResXResourceReader reader = new ResXResourceReader(Path.Combine(source, name + ".resx")))
                using (ResourceWriter writer = new ResourceWriter(resources))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        writer.AddResource((string)entry.Key, entry.Value);
                    }
                }
                parameters.EmbeddedResources.Add(resources);
            }
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, "namespace Resources { }");
            Assert.False(results.Errors.HasErrors);
            return Assembly.LoadFrom(parameters.OutputAssembly);
        }

        [Fact]
        public void EveryProxyPropertyReadsItsResxEntry()
        {
            Assembly globalResources = CompileGlobalResources();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) => new AssemblyName(e.Name).Name == "App_GlobalResources" ? globalResources : null;
            Assembly site = Assembly.Load("DradeZo.SiteFactory.WebSite");
            foreach (string name in Classes)
            {
                foreach (PropertyInfo property in site.GetType("Resources." + name, true).GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                {
                    if (property.PropertyType == typeof(string))
                    {
                        Assert.False(string.IsNullOrEmpty((string)property.GetValue(null, null)), name + "." + property.Name);
                    }
                }
            }
            // the value the doc comment of Common_Anonymity gives
            Assert.Equal("匿名者", site.GetType("Resources.DynamicPageResources").GetProperty("Common_Anonymity", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null, null));
        }
    }
}
