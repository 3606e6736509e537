/*
 * Loads request modules listed in an XML config file and exposes six request events that those
 * modules subscribe to. Instance returns one cached PEApplication, built under a lock. Its
 * constructor reads the PEModules node, creates each enabled module by type name and calls Init
 * with the new instance, which is where a module attaches its handlers. The module table, the
 * order list and the parsed XML node are static and shared by every instance, while each instance
 * keeps its own handler list. Each internal PE...Event method raises one event by looking up the
 * combined delegate stored under a static key.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Web;
using System.Text;
using System.Web.Caching;
using System.ComponentModel;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Web.HttpModule
{
    /// <summary>
    /// All six delegate types have the EventHandler signature; the Execute methods below cast the
    /// stored delegate back to the matching type.
    /// </summary>
    public delegate void PEBeginRequestEventHandler(Object sender, EventArgs e);

    public delegate void PEAuthenticateRequestEventHandler(Object sender, EventArgs e);
    
    public delegate void PEPreRequestHandlerExecuteEventHandler(Object sender, EventArgs e);
    
    public delegate void PEErrorEventHandler(Object sender, EventArgs e);
    
    public delegate void PEEndRequestEventHandler(Object sender, EventArgs e);
    
    public delegate void PEPostAuthenticateRequestEventHandler(Object sender, EventArgs e);
    
    public class PEApplication
    {
        /// <summary>
        /// Lock object for the double-checked creation in Instance.
        /// </summary>
        private static readonly object sync = new object();
        /// <summary>
        /// Maps a module name to its IPEHttpModule; _init fills it from the config file, and
        /// because it is static it outlives any one cached instance.
        /// </summary>
        private static Hashtable modules = new Hashtable();
        /// <summary>
        /// Modules in the order they were added from the config, used to re-run Init in that order
        /// on later instances; the remove element does not take entries out of it, so the else
        /// branch of _init checks each entry against the table.
        /// </summary>
        private static ArrayList moduleOrderList = new ArrayList();
        /// <summary>
        /// App-relative path that FilePath turns into a physical path.
        /// </summary>
        private static readonly string filepath = "~/Config/PEModule.config";
        /// <summary>
        /// Per-instance handler store keyed by the static Event... objects below, so handlers
        /// attached to one instance are not seen by another.
        /// </summary>
        private EventHandlerList Events = new EventHandlerList();
        /// <summary>
        /// Cached PEModules element, loaded once by xmlNode.
        /// </summary>
        private static XmlNode node;
        private static StringBuilder moduleOrder = new StringBuilder();

        /// <summary>
        /// Internal so callers go through Instance; constructing runs either the module load or the
        /// re-initialization in _init.
        /// </summary>
        internal PEApplication() 
        {
            _init();
        }

        /// <summary>
        /// Reads the PEModules children in document order. "clear" empties the table, "remove"
        /// drops a module by name, and "add" creates and initializes one. Loading runs only while
        /// the shared table is empty; a later instance finds it filled and only initializes the
        /// loaded modules on itself.
        /// </summary>
        private void _init() 
        {
            // XML is read only while no module is registered; if modules already exist or the file
            // has no PEModules root, the else branch runs instead.
            if (modules.Count == 0 && xmlNode != null)
            {
                string moduleName = string.Empty;
                string type = string.Empty;

                // Children are handled in document order, so a clear or remove only affects add
                // elements that came before it.
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    // Comment nodes are skipped; any other node whose name matches no case is
                    // ignored.
                    if (node.NodeType != XmlNodeType.Comment)
                    {
                        switch (node.Name)
                        {
                            case "clear":
                                modules.Clear();
                                // Empties the StringBuilder; moduleOrderList is left as it is.
                                moduleOrder.Remove(0, moduleOrder.Length);
                                break;

                            case "remove":
                                // A remove element without a name attribute throws a
                                // NullReferenceException on Value; Hashtable.Remove does nothing
                                // for a name that is not present.
                                moduleName = node.Attributes["name"].Value;
                                modules.Remove(moduleName);
                                moduleOrder.Replace(moduleName, string.Empty);
                                break;

                            case "add":
                                moduleName = node.Attributes["name"].Value;
                                type = node.Attributes["type"].Value;
                                // Only the exact string "false" disables a module: a missing
                                // attribute, "False" or "no" all leave it enabled.
                                XmlAttribute enabled = node.Attributes["enabled"];
                                if (enabled == null || !(enabled.Value == "false"))
                                {
                                    // Type.GetType looks in the calling assembly and mscorlib
                                    // unless the name is assembly-qualified, and returns null
                                    // rather than throwing when nothing is found.
                                    Type t = Type.GetType(type);
                                    if (t == null)
                                    {
                                        throw new Exception(type + " does not exist");
                                    }
                                    // Activator needs a public parameterless constructor; the
                                    // as-cast gives null when the type does not implement
                                    // IPEHttpModule.
                                    IPEHttpModule module = Activator.CreateInstance(t) as IPEHttpModule;
                                    if (module == null)
                                    {
                                        throw new Exception(type + " does not implement IPEHttpModule or is not configured correctly");
                                    }
                                    // Init runs before the module is stored, so the module hooks
                                    // its handlers onto this instance here; a duplicate name then
                                    // makes Hashtable.Add throw ArgumentException after Init has
                                    // already run.
                                    module.Init(this);
                                    modules.Add(moduleName, module);
                                    // Records load order for re-initializing later instances.
                                    moduleOrderList.Add(module);
                                }
                                break;
                        }
                    }
                }
            }
            else
            {
                // Modules were loaded by an earlier instance, or the XML has no root; each module
                // still in the table is initialized again on this instance so its handlers attach
                // to this instance's own EventHandlerList.
                foreach (IPEHttpModule module in moduleOrderList)
                {
                    if (modules.ContainsValue(module))
                    {
                        module.Init(this);
                    }
                }
            }
        }

        /// <summary>
        /// Checks SiteCache again inside the lock so that concurrent first callers build only one
        /// instance under the fixed key.
        /// </summary>
        internal static PEApplication Instance() 
        {
            string name = "PEApplicationKey";
            PEApplication application = SiteCache.Get(name) as PEApplication;
            if (application == null)
            {
                lock (sync)
                {
                    application = SiteCache.Get(name) as PEApplication;
                    if (application == null)
                    {
                        // Runs _init: loads modules on the first call, or re-initializes the
                        // existing ones on later calls.
                        application = new PEApplication();
                        // The dependency ties the cached instance to the config file path.
                        CacheDependency dep = new CacheDependency(new string[] { FilePath });
                        SiteCache.Insert(name, application, dep);
                    }
                }
            }
            return application;
        }

        /// <summary>
        /// Calls Remove with this instance on every module in the shared table and returns this so
        /// calls can chain; the order follows the Hashtable, not the config file.
        /// </summary>
        public PEApplication RemoveAll()
        {
            Hashtable hashtable = ModuleHashtable;
            foreach (DictionaryEntry entry in hashtable)
            {
                IPEHttpModule httpModule = entry.Value as IPEHttpModule;
                if (httpModule != null)
                {
                    httpModule.Remove(this);
                }
            }
            return this;
        }


        /// <summary>
        /// Static key objects, compared by reference, each naming one event's slot in the
        /// EventHandlerList.
        /// </summary>
        private static object EventBeginRequest   = new object();

        private static object EventAuthenticateRequest = new object();

        private static object EventPreRequestHandlerExecute = new object();

        private static object EventError  = new object();

        private static object EventEndRequest = new object();

        private static object EventPostAuthenticateRequest   = new object();

        /// <summary>
        /// AddHandler combines delegates stored under the same key, and RemoveHandler takes one out
        /// again.
        /// </summary>
        public event PEBeginRequestEventHandler BeginRequestEvent
        {
            add
            {
                Events.AddHandler(EventBeginRequest, value);
            }
            remove
            {
                Events.RemoveHandler(EventBeginRequest, value);
            }
        }

        public event PEAuthenticateRequestEventHandler AuthenticateRequestEvent
        {
            add
            {
                Events.AddHandler(EventAuthenticateRequest, value);
            }
            remove
            {
                Events.RemoveHandler(EventAuthenticateRequest, value);
            }
        }

        public event PEPreRequestHandlerExecuteEventHandler PreRequestHandlerExecuteEvent
        {
            add
            {
                Events.AddHandler(EventPreRequestHandlerExecute, value);
            }
            remove
            {
                Events.RemoveHandler(EventPreRequestHandlerExecute, value);
            }
        }

        public event PEErrorEventHandler ErrorEvent
        {
            add
            {
                Events.AddHandler(EventError, value);
            }
            remove
            {
                Events.RemoveHandler(EventError, value);
            }
        }        
                
        public event PEEndRequestEventHandler EndRequestEvent
        {
            add
            {
                Events.AddHandler(EventEndRequest, value);
            }
            remove
            {
                Events.RemoveHandler(EventEndRequest, value);
            }
        }

        public event PEPostAuthenticateRequestEventHandler PostAuthenticateRequestEvent
        {
            add
            {
                Events.AddHandler(EventPostAuthenticateRequest, value);
            }
            remove
            {
                Events.RemoveHandler(EventPostAuthenticateRequest, value);
            }
        }


        
        /// <summary>
        /// Entry point for raising BeginRequestEvent; the other internal PE...Event methods follow
        /// the same pattern with their own key.
        /// </summary>
        internal void PEBeginRequestEvent(object sender, EventArgs e)
        {
            ExecuteBeginRequest(EventBeginRequest,sender,e);
        }

        /// <summary>
        /// Events[key] gives the combined delegate, or null when nobody subscribed; an exception
        /// thrown by one handler stops the rest of the invocation list.
        /// </summary>
        protected void ExecuteBeginRequest(object EventKey, object sender, EventArgs e)
        {
            PEBeginRequestEventHandler handler = Events[EventKey] as PEBeginRequestEventHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        internal void PEAuthenticateRequestEvent(object sender, EventArgs e) 
        {
            ExecuteAuthenticateRequestEvent(EventAuthenticateRequest, sender, e);
        }

        protected void ExecuteAuthenticateRequestEvent(object EventKey, object sender, EventArgs e)
        {
            PEAuthenticateRequestEventHandler handler = Events[EventKey] as PEAuthenticateRequestEventHandler;
             if (handler != null) 
             {
                 handler(sender, e);
             }
        }

        internal void PEPreRequestHandlerExecuteEvent(object sender, EventArgs e) 
        {
            ExecutePreRequestHandlerExecuteEvent(EventPreRequestHandlerExecute, sender, e);
        }

        protected void ExecutePreRequestHandlerExecuteEvent(object EventKey, object sender, EventArgs e)
        {
            PEPreRequestHandlerExecuteEventHandler handler = Events[EventKey] as PEPreRequestHandlerExecuteEventHandler;
            if (handler != null) 
            {
                handler(sender, e);
            }
        }
        
        /// <summary>
        /// Handlers subscribed through ErrorEvent run in the order they were added.
        /// </summary>
        internal void PEErrorEvent(object sender, EventArgs e) 
        {
            ExecuteErrorEvent(EventError, sender, e);
        }
        
        protected void ExecuteErrorEvent(object EventKey, object sender, EventArgs e)
        {
            PEErrorEventHandler handler = Events[EventKey] as PEErrorEventHandler;
            if (handler != null) 
            {
                handler(sender, e);
            }
        }
                
        internal void PEEndRequestEvent(object sender, EventArgs e) 
        {
            ExecuteEndRequestEvent(EventEndRequest, sender, e);
        }

        protected void ExecuteEndRequestEvent(object EventKey, object sender, EventArgs e)
        {
            PEEndRequestEventHandler handler = Events[EventKey] as PEEndRequestEventHandler;
            if (handler != null) 
            {
                handler(sender, e);
            }
        }
        
        internal void PEPostAuthenticateRequestEvent(object sender, EventArgs e) 
        {
            ExecutePostAuthenticateRequestEvent(EventPostAuthenticateRequest, sender, e);
        }
        
        protected void ExecutePostAuthenticateRequestEvent(object EventKey, object sender, EventArgs e)
        {
            PEPostAuthenticateRequestEventHandler handler = Events[EventKey] as PEPostAuthenticateRequestEventHandler;
            if (handler != null) 
            {
                handler(sender, e);
            }
        }


        #region Propertys


        /// <summary>
        /// With an HTTP context, MapPath resolves the ~/ prefix; otherwise Substring(2) strips
        /// "~/", so base directory B gives B\Config\PEModule.config.
        /// </summary>
        public static string FilePath
        {
            get
            {
                string filepath = string.Empty;
                HttpContext current = HttpContext.Current;
                if (current != null)
                {
                    filepath = current.Server.MapPath(PEApplication.filepath);
                }
                else
                {
                    filepath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PEApplication.filepath.Substring(2));
                }
                return filepath;
            }
        }

        /// <summary>
        /// Loads the file once per AppDomain; XmlDocument.Load throws when the file is missing or
        /// malformed, and if the root is not PEModules, node stays null and the file is read again
        /// on every access.
        /// </summary>
        public static XmlNode xmlNode
        {
            get
            {
                if (node == null)
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(FilePath);
                    node = document.SelectSingleNode("/PEModules");
                }
                return node;
            }
        }

        /// <summary>
        /// Returns the shared static table itself, so changes made through it affect every
        /// instance.
        /// </summary>
        public Hashtable ModuleHashtable
        {
            get
            {
                return modules;
            }
        }

        /// <summary>
        /// Also the shared static list itself; RemoveAll and _init work over the same objects.
        /// </summary>
        public ArrayList ModuleOrderList
        {
            get
            {
                return moduleOrderList;
            }
        }
        #endregion

    }

}
