/*
 * Decides which page plug-ins take part in each request URL and forwards the HTTP pipeline events
 * to them. Each Execute method reads Current, which rebuilds the plug-in set under a static lock
 * whenever the normalised URL differs from the last one. The rebuild clears the set and, unless
 * the URL's extension is on the ignore list, lets Handle add each plug-in whose configured mode
 * for that URL is Include. The section is loaded lazily once, and Dispose releases the plug-ins
 * held in the current set.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Configuration;
using DradeZo.SiteFactory.Web.Configuration;
using static DradeZo.Framework.Components.SiteConfig;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.HttpModule
{
    public class ModuleController
    {
        /// <summary>
        /// The normalised URL that the current plug-in set was built for; an empty value forces a
        /// rebuild.
        /// </summary>
        private string lastUrl;
        private PEApplication current;
        private PageModulesSection m_PageModulesSecion;
        
        readonly char[] split = new char[] { ',' };
        /// <summary>
        /// This lock is static, so all controllers share it for loading the section, rebuilding and
        /// disposing.
        /// </summary>
        private static readonly object sync = new object();

        public ModuleController()
        {
            lastUrl = string.Empty;
        }

        /// <summary>
        /// Disposes each IPEHttpModule held in the current application's module table; if no
        /// request has built a set yet, nothing happens.
        /// </summary>
        public void Dispose()
        {            
            lock (sync)
            {
                if (current != null)
                {
                    Hashtable table = current.ModuleHashtable;
                    foreach (DictionaryEntry dicEntry in table)
                    {
                        IPEHttpModule temp = dicEntry.Value as IPEHttpModule;
                        if (temp != null)
                        {
                            temp.Dispose();
                        }
                    }
                }
            }
        }

        public PageModulesSection PageModuleSection
        {
            get
            {
                // The field is checked outside the lock and again inside it, so concurrent first
                // callers load the section only once.
                if (m_PageModulesSecion == null)
                {
                    lock (sync)
                    {
                        if (m_PageModulesSecion == null)
                        {

                            PageModulesSection section = (PageModulesSection)WebConfigurationManager.GetSection("dradezo.web/pageModule");
                            m_PageModulesSecion = section;
                        }
                    }
                }
                return m_PageModulesSecion;
            }
        }

        public PEApplication Current
        {
            get
            {
                //延迟初始化 
                string url = HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath;

                url = ReplaceManagePath(url);

                // Each controller serves one request at a time and keeps its own plug-in set, so a
                // rebuild here never changes the set another request is running.
                if (string.IsNullOrEmpty(lastUrl) || string.Compare(lastUrl, url, StringComparison.Ordinal) != 0)
                {
                    lock (sync)
                    {
                        lastUrl = url;
                        if (current == null)
                        {
                            current = new PEApplication();

                        }
                        // The set is emptied before rebuilding, so an ignored URL ends up with no
                        // plug-ins rather than keeping those of the previous URL.
                        current = current.RemoveAll();
                        if (!IsIgnoreUrl(url))
                        {
                            current = Handle(current, url);
                        }
                    }
                }
                return current;
            }
        }

        private PEApplication Handle(PEApplication context, string url)
        {

            ArrayList moduleList = context.ModuleOrderList;
            // Plug-ins are visited in the application's order list, so the included ones are added
            // in that order.
            foreach (var item in moduleList)
            {
                IPEHttpModule module = item as IPEHttpModule;
                if (module != null)
                {
                    // A plug-in with no configuration uses Include.
                    PageModuleMode mode = PageModuleMode.Include;
                    // The field is read directly here; it is already loaded because IsIgnoreUrl,
                    // which Current calls first, goes through the PageModuleSection property.
                    HttpModulesElement element = m_PageModulesSecion.HttpModules[item.GetType().Name];
                    if (element != null)
                    {
                        mode = element.DefaultMode;
                        FolderElementCollection folders = element.Catalog;
                        for (int i = 0; i < folders.Count; i++)
                        {
                            FolderElement folder = folders[i];
                            // Folders are tried in configured order, and the first whose path
                            // occurs anywhere in the URL, ignoring case, wins. A specific folder
                            // must therefore come before a broader folder that contains it.
                            if (url.IndexOf(folder.Path, StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                mode = folder.Mode;
                                //文件在路径之下时的处理
                                FileElementCollection files = folder.File;
                                // Inside the matched folder, the first file whose path occurs in
                                // the URL overrides the folder mode. Example: DefaultMode Include,
                                // folder /admin/ Exclude, file login.aspx Include;
                                // ~/Admin/Login.aspx gives Include and ~/Admin/List.aspx gives
                                // Exclude.
                                for (int j = 0; j < files.Count; j++)
                                {
                                    FileElement file = files[j];
                                    if (url.IndexOf(file.Path, StringComparison.OrdinalIgnoreCase) != -1)
                                    {
                                        mode = file.Mode;
                                        break;
                                    }
                                }
                                // Folder scanning stops at the first matching folder, whether or
                                // not a file matched.
                                break;
                            }
                        }
                    }
                    if (IsInclude(mode))
                    {
                        //如果是包含状态，则添加模块
                        module.Add(context);
                    }
                }
            }
            return context;
        }

        /// <summary>
        /// Only Include admits a plug-in; Exclude and any other value leave it out.
        /// </summary>
        private bool IsInclude(PageModuleMode mode)
        {
            switch (mode)
            {
                case PageModuleMode.Exclude:
                    return false;
                case PageModuleMode.Include:
                    return true;
                default:
                    return false;

            }
        }

        private bool IsIgnoreUrl(string url)
        {
            bool isignore = false;
            string ignoredExtensions = PageModuleSection.Ignore;
            if (!string.IsNullOrEmpty(ignoredExtensions))
            {
                // A URL with no extension gives an empty string and is never ignored.
                string ext = Path.GetExtension(url);
                if (!string.IsNullOrEmpty(ext) && ignoredExtensions.IndexOf(ext, StringComparison.OrdinalIgnoreCase) != -1)
                {
                    isignore = true;
                }
            }
            return isignore;
        }

        private string ReplaceManagePath(string url)
        {
            string manPath = GetManagePath();
            // A null or empty manage directory leaves the URL unchanged; otherwise Replace swaps
            // every occurrence, matching case exactly.
            if (!string.IsNullOrEmpty(manPath))
            {
                url = url.Replace(manPath, "Admin");
            }
            return url;
        }

        private static string GetManagePath()
        {
            return SiteOption.ManageDir;
        }

        /// <summary>
        /// 管理BeginRequest事件的逻辑
        /// </summary>
        /// <param name="sender">HttpApplication</param>
        /// <param name="e">Event Arguments</param>
        public void ExecuteBeginRequest(object sender, EventArgs e)
        {
            // Reading Current here may rebuild the plug-in set for a new URL before the event is
            // raised.
            Current.PEBeginRequestEvent(sender, e);
        }

        /// <summary>
        /// 管理AuthenticateRequest事件的逻辑
        /// </summary>
        /// <param name="sender">HttpApplication</param>
        /// <param name="e">Event Arguments</param>
        public void ExecuteAuthenticateRequest(object sender, EventArgs e)
        {
            Current.PEAuthenticateRequestEvent(sender, e);
        }

        public void ExecutePostAuthenticateRequest(object sender, EventArgs e)
        {
            Current.PEPostAuthenticateRequestEvent(sender, e);
        }

        public void ExecutePreRequestHandler(object sender, EventArgs e)
        {
            Current.PEPreRequestHandlerExecuteEvent(sender, e);
        }

        public void ExecuteError(object sender, EventArgs e)
        {
            Current.PEErrorEvent(sender, e);
        }

        public void ExecuteEndRequest(object sender, EventArgs e)
        {
            Current.PEEndRequestEvent(sender, e);
        }
    }
}
