using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace DradeZo.UserManage.Tests
{
    /// <summary>
    /// The host as .ci/start-usermanage runs it, in a temporary folder: the SQL Server stand-in with an empty database
    /// UserManage (the module's migrations make it when the host starts), an SMTP server (Debian's python3-aiosmtpd)
    /// delivering into a Maildir, the SMS platform's stand-in, and XSP4 serving a web root of links to
    /// DradeZoUserManageHost/src with its own Web.config and App_Data, whose settings point at those three on free ports
    /// of this machine.
    /// </summary>
    public sealed class UserManageHost : IDisposable
    {
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-usermanage-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> m_Processes = new List<Process>();
        readonly int m_Port;
        readonly int m_SmsPort;

        public UserManageHost()
        {
            string top = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(top, "DradeZo.sln")))
            {
                top = Path.GetDirectoryName(top.TrimEnd(Path.DirectorySeparatorChar));
            }
            string host = Path.Combine(top, "DradeZoUserManageHost", "src");
            string web = Path.Combine(m_Folder, "web");
            string data = Path.Combine(web, "App_Data");
            Directory.CreateDirectory(Path.Combine(data, "Config"));
            Run("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(host, "bin") + "\"");
            foreach (string name in new[] { "bin", "Views", "Areas", "Global.asax" })
            {
                Run("ln", "-s \"" + Path.Combine(host, name) + "\" \"" + web + "\"");
            }

            int sqlPort = FreePort();
            string server = Stub(top, "SqlServer");
            Process sql = Start("dotnet", string.Format("\"{0}\" {1} \"{2}\" UserManage \"{3}\"", server, sqlPort, data, Path.Combine(host, "App_Data", "UserManage.sql")), m_Folder);
            WaitFor(sqlPort, sql);
            File.WriteAllText(Path.Combine(web, "Web.config"), File.ReadAllText(Path.Combine(host, "Web.config")).Replace("127.0.0.1,14336", "127.0.0.1," + sqlPort));

            int smtpPort = FreePort();
            Process smtp = Start("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + smtpPort + " -c aiosmtpd.handlers.Mailbox \"" + Path.Combine(m_Folder, "Mail") + "\"", m_Folder);
            WaitFor(smtpPort, smtp);
            File.WriteAllText(Path.Combine(data, "Config", "MailConfig.json"), File.ReadAllText(Path.Combine(host, "Config", "MailConfig.json")).Replace("2525", smtpPort.ToString()));
            // The visitor verifies the e-mail address when registering.
            File.WriteAllText(Path.Combine(data, "Config", "UserManageConfig.json"), File.ReadAllText(Path.Combine(host, "Config", "UserManageConfig.json"))
                .Replace("\"ValidateCodeLength\"", "\"EnableEmailVerification\": true,\n  \"ValidateCodeLength\""));

            m_SmsPort = FreePort();
            string sms = Stub(top, "SmsPlatform");
            WaitFor(m_SmsPort, Start("dotnet", string.Format("\"{0}\" {1} DradeZo DradeZoSmsKey", sms, m_SmsPort), m_Folder));
            File.WriteAllText(Path.Combine(data, "Config", "PhoneMessageConfig.json"), File.ReadAllText(Path.Combine(host, "Config", "PhoneMessageConfig.json")).Replace("14337", m_SmsPort.ToString()));

            m_Port = FreePort();
            Process xsp = Start("mono", "\"" + Path.Combine(web, "bin", "xsp4.exe") + "\" --address 127.0.0.1 --port " + m_Port + " --root \"" + web + "\" --nonstop", web);
            WaitFor(m_Port, xsp);
        }

        /// <summary>A new visitor: a browser with cookies of its own.</summary>
        public Browser Visitor()
        {
            return new Browser("http://127.0.0.1:" + m_Port);
        }

        /// <summary>A browser with the seed administrator (admin/admin) signed in.</summary>
        public Browser Administrator()
        {
            Browser browser = Visitor();
            string page = browser.Get("/Admin/Login").Body;
            Response signedIn = browser.Post("/Admin/Login", "__RequestVerificationToken", Browser.Token(page), "administratorName", "admin", "password", "admin");
            if (signedIn.Status != 302)
            {
                throw new InvalidOperationException("The administrator was not signed in: " + signedIn.Body);
            }
            return browser;
        }

        /// <summary>The text of the latest mail to the address, decoded (the code of a verification mail is in it).</summary>
        public string LatestMail(string address)
        {
            string folder = Path.Combine(m_Folder, "Mail", "new");
            for (int i = 0; i < 50; i++)
            {
                if (Directory.Exists(folder))
                {
                    string mail = new DirectoryInfo(folder).GetFiles().OrderByDescending(f => f.LastWriteTimeUtc).Select(f => File.ReadAllText(f.FullName))
                        .FirstOrDefault(m => Regex.IsMatch(m, "^To: " + Regex.Escape(address) + "\\s*$", RegexOptions.Multiline));
                    if (mail != null)
                    {
                        string[] parts = mail.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                        return parts[0].Contains("Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])) : parts[1];
                    }
                }
                Thread.Sleep(100);
            }
            throw new InvalidOperationException("No mail to " + address);
        }

        /// <summary>The verification code of the latest mail to the address.</summary>
        public string MailedCode(string address)
        {
            return Regex.Match(LatestMail(address), "\\d{6}").Value;
        }

        /// <summary>The code of the latest text message to the number, as the SMS platform's stand-in lists it.</summary>
        public string TextedCode(string phoneNumber)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                string last = client.DownloadString("http://127.0.0.1:" + m_SmsPort + "/messages").Split('\n').Last(m => m.StartsWith(phoneNumber + "\t", StringComparison.Ordinal));
                return Regex.Match(last.Substring(last.LastIndexOf('\t')), "\\d{6}").Value;
            }
        }

        /// <summary>The newest build of the stand-in stubs/name (name.dll).</summary>
        static string Stub(string top, string name)
        {
            return Directory.GetFiles(Path.Combine(top, "stubs", name, "bin"), name + ".dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
        }

        static readonly Random s_Ports = new Random();

        /// <summary>A free port below the ephemeral range, which the suites running beside this one (their servers
        /// and client connections) take their ports from, so none of them can take it before the server here binds it.</summary>
        static int FreePort()
        {
            while (true)
            {
                int port;
                lock (s_Ports)
                {
                    port = s_Ports.Next(20000, 32000);
                }
                var listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    listener.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        Process Start(string file, string arguments, string folder)
        {
            var start = new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(start);
            process.OutputDataReceived += (o, e) => { };
            process.ErrorDataReceived += (o, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            m_Processes.Add(process);
            return process;
        }

        static void WaitFor(int port, Process process)
        {
            for (int i = 0; i < 600; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (process.HasExited)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException(process.StartInfo.FileName + " " + process.StartInfo.Arguments + " did not start.");
        }

        static void Run(string file, string arguments)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }))
            {
                p.WaitForExit();
            }
        }

        public void Dispose()
        {
            foreach (Process process in Enumerable.Reverse(m_Processes))
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit();
                }
            }
            Directory.Delete(m_Folder, true);
        }
    }
}
