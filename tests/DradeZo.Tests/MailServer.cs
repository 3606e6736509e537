using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace DradeZo.Tests
{
    /// <summary>
    /// The SMTP server that .ci/start-site runs beside the site (Debian's python3-aiosmtpd), on 127.0.0.1:25 where
    /// MailConfig's MailServer points, delivering into a temporary Maildir that the test reads.
    /// </summary>
    public sealed class MailServer : IDisposable
    {
        readonly Process m_Server;
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-mail-" + Guid.NewGuid().ToString("N"));

        public MailServer()
        {
            var start = new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox \"" + m_Folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            m_Server = Process.Start(start);
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 25))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    if (m_Server.HasExited)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("The SMTP server did not start: " + m_Server.StandardError.ReadToEnd());
        }

        /// <summary>
        /// The mails delivered so far, oldest first, each as its raw text (headers and body). A Maildir name doesn't sort
        /// in delivery order (its parts aren't zero-padded), so they are ordered by the server's delivery count, Q&lt;n&gt;.
        /// </summary>
        public IList<string> Mails()
        {
            string folder = Path.Combine(m_Folder, "new");
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return new DirectoryInfo(folder).GetFiles().OrderBy(f => int.Parse(System.Text.RegularExpressions.Regex.Match(f.Name, "Q(\\d+)").Groups[1].Value)).Select(f => File.ReadAllText(f.FullName)).ToList();
        }

        /// <summary>
        /// The body of the last mail sent to the address, decoded from its transfer encoding.
        /// </summary>
        public string LastBodyTo(string address)
        {
            return MimeBody(Mails().Last(m => m.Contains("X-RcptTo: " + address)));
        }

        static string MimeBody(string raw)
        {
            int split = raw.IndexOf("\n\n", StringComparison.Ordinal);
            string headers = raw.Substring(0, split);
            string body = raw.Substring(split + 2);
            if (headers.IndexOf("Content-Transfer-Encoding: base64", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", "").Replace("\r", "")));
            }
            if (headers.IndexOf("Content-Transfer-Encoding: quoted-printable", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                var bytes = new List<byte>();
                string text = body.Replace("=\r\n", "").Replace("=\n", "");
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '=' && i + 2 < text.Length)
                    {
                        bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                        i += 2;
                    }
                    else
                    {
                        bytes.Add((byte)text[i]);
                    }
                }
                return System.Text.Encoding.UTF8.GetString(bytes.ToArray());
            }
            return body;
        }

        public void Dispose()
        {
            if (!m_Server.HasExited)
            {
                m_Server.Kill();
            }
            m_Server.WaitForExit();
            if (Directory.Exists(m_Folder))
            {
                Directory.Delete(m_Folder, true);
            }
        }
    }
}
