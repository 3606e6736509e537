using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DradeZo.Tests
{
    /// <summary>XSP4 on a free port, serving a temporary web root that the subclass fills before it calls Start.</summary>
    public abstract class XspWebRoot : IDisposable
    {
        protected readonly string Root = Path.Combine(Path.GetTempPath(), "xsp-" + Guid.NewGuid().ToString("N"));
        protected readonly string WebRoot;
        /// <summary>MONO_MANAGED_WATCHER for the XSP4 process, when set.</summary>
        protected string FileWatcher;
        private Process m_Xsp;
        private int m_Port;

        protected XspWebRoot()
        {
            string top = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", ".."));
            WebRoot = Path.Combine(top, "DradeZoSiteFactoryWebSite", "src");
            Directory.CreateDirectory(Root);
            Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(WebRoot, "bin") + "\"");
        }

        /// <summary>Links the given files or folders of the site's web root into the folder (the root where none is given).</summary>
        protected void Link(string folder, params string[] paths)
        {
            foreach (string path in paths)
            {
                Run("ln", "-s \"" + Path.Combine(WebRoot, path) + "\" \"" + Path.Combine(Root, folder) + "\"");
            }
        }

        protected void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            m_Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Root, "bin", "xsp4.exe") + "\" --address 127.0.0.1 --port " + m_Port + " --root \"" + Root + "\" --nonstop")
            {
                WorkingDirectory = Root,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (FileWatcher != null)
            {
                start.EnvironmentVariables["MONO_MANAGED_WATCHER"] = FileWatcher;
            }
            m_Xsp = Process.Start(start);
            m_Xsp.OutputDataReceived += (o, e) => { };
            m_Xsp.ErrorDataReceived += (o, e) => { };
            m_Xsp.BeginOutputReadLine();
            m_Xsp.BeginErrorReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", m_Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public string Get(string page)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(Url(page));
            }
        }

        /// <summary>Posts the page's hidden fields back with the given name/value pairs.</summary>
        public string PostBack(string page, string html, params string[] fields)
        {
            var form = new NameValueCollection();
            foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return Encoding.UTF8.GetString(client.UploadValues(Url(page), form));
            }
        }

        public string Url(string page)
        {
            return "http://127.0.0.1:" + m_Port + "/" + page;
        }

        private static void Run(string file, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }

        public virtual void Dispose()
        {
            if (m_Xsp != null && !m_Xsp.HasExited)
            {
                m_Xsp.Kill();
                m_Xsp.WaitForExit();
            }
            Directory.Delete(Root, true);
        }
    }
}
