using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Upgrade;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The site under XSP4 with the SQL Server stand-in on web.config's port (14330) and a fresh database; the
    /// installer logic gives the administrator "admin" the password "secret".
    /// </summary>
    public class SiteFixture : IDisposable
    {
        readonly Process m_Database;
        readonly Process m_Site;
        readonly string m_Folder;

        public SiteFixture() : this(new string[0])
        {
        }

        /// <summary>
        /// With pages (name and markup in turn): serves a web root of links to the site's entries beside those pages; a
        /// folder named with null markup is a copy of the site's (such as Config, which settings pages write).
        /// </summary>
        protected SiteFixture(params string[] pages)
        {
            string top = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(top, "DradeZo.sln")))
            {
                top = Path.GetDirectoryName(top.TrimEnd(Path.DirectorySeparatorChar));
            }
            string root = Path.Combine(top, "DradeZoSiteFactoryWebSite", "src");
            string server = Directory.GetFiles(Path.Combine(top, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-site-" + Guid.NewGuid().ToString("N"));
            m_Database = Start("dotnet", string.Format("\"{0}\" 14330 \"{1}\" DradeZo \"{2}\"", server, m_Folder, Path.Combine(root, "App_Data", "SQLServer2005.sql")), root, "listening");
            ChangeAdminPassword("secret");
            if (!File.Exists(Path.Combine(root, "bin", "xsp4.exe")))
            {
                Start("bash", "\"" + Path.Combine(top, "stubs", "Xsp", "build-xsp4.sh") + "\" \"" + Path.Combine(root, "bin") + "\"", root, null).WaitForExit();
            }
            string served = root;
            if (pages.Length > 0)
            {
                served = Directory.CreateDirectory(Path.Combine(m_Folder, "root")).FullName;
                foreach (string entry in Directory.GetFileSystemEntries(root))
                {
                    Start("ln", "-s \"" + entry + "\" \"" + served + "\"", root, null).WaitForExit();
                }
                for (int i = 0; i < pages.Length; i += 2)
                {
                    if (pages[i + 1] == null)
                    {
                        Start("rm", "\"" + Path.Combine(served, pages[i]) + "\"", root, null).WaitForExit();
                        Start("cp", "-r \"" + Path.Combine(root, pages[i]) + "\" \"" + served + "\"", root, null).WaitForExit();
                        continue;
                    }
                    File.WriteAllText(Path.Combine(served, pages[i]), pages[i + 1]);
                }
            }
            Root = served;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_Site = Start("mono", string.Format("\"{0}\" --address 127.0.0.1 --port {1} --root \"{2}\" --nonstop", Path.Combine(served, "bin", "xsp4.exe"), Port, served), served, "Listening on port");
        }

        public int Port { get; private set; }

        /// <summary>
        /// The folder XSP4 serves: the site's web root, or with pages the folder of links beside them.
        /// </summary>
        protected string Root { get; private set; }

        /// <summary>
        /// The installer's last step on the fresh database: the administrator "admin" gets the password.
        /// </summary>
        static void ChangeAdminPassword(string password)
        {
            new Installer { ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=DradeZo;User ID=sa;Password=sa;Pooling=false", AdminPassword = password }.ChangeAdminPassword();
        }

        internal static Process Start(string file, string arguments, string folder, string readyLine)
        {
            var start = new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = folder };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process process = Process.Start(start);
            string line = string.Empty;
            while (readyLine != null && (line = process.StandardOutput.ReadLine()) != null && !line.Contains(readyLine))
            {
            }
            if (line == null)
            {
                throw new InvalidOperationException(file + " did not start: " + process.StandardError.ReadToEnd());
            }
            return process;
        }

        /// <summary>
        /// Runs a statement on the site's database, with @Value for a value.
        /// </summary>
        public void Execute(string sql, string value = null)
        {
            using (var conn = new SqlConnection("Data Source=127.0.0.1,14330;Initial Catalog=DradeZo;User ID=sa;Password=sa;Pooling=false"))
            using (var command = new SqlCommand(sql, conn))
            {
                conn.Open();
                command.Parameters.Add("@Value", SqlDbType.NVarChar).Value = (object)value ?? DBNull.Value;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The first value of a query on the site's database, with @Value for a value.
        /// </summary>
        public int Scalar(string sql, string value)
        {
            using (var conn = new SqlConnection("Data Source=127.0.0.1,14330;Initial Catalog=DradeZo;User ID=sa;Password=sa;Pooling=false"))
            using (var command = new SqlCommand(sql, conn))
            {
                conn.Open();
                command.Parameters.Add("@Value", SqlDbType.NVarChar).Value = value;
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// A request without redirects: the status, the path of the Location and the body.
        /// </summary>
        public Reply Send(string path, CookieContainer cookies, string form = null)
        {
            return Send("http://127.0.0.1:" + Port, path, cookies, form);
        }

        /// <summary>
        /// A request to the site at the given address (http://host:port) without redirects.
        /// </summary>
        public static Reply Send(string site, string path, CookieContainer cookies, string form = null)
        {
            return Send(site, path, cookies, "application/x-www-form-urlencoded", form == null ? null : Encoding.UTF8.GetBytes(form));
        }

        static Reply Send(string site, string path, CookieContainer cookies, string contentType, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(site + path);
            request.AllowAutoRedirect = false;
            request.CookieContainer = cookies;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string location = response.Headers["Location"];
                return new Reply
                {
                    Status = response.StatusCode,
                    Location = location == null ? null : Regex.Replace(location, "^http://[^/]+", string.Empty),
                    Body = reader.ReadToEnd()
                };
            }
        }

        public class Reply
        {
            public HttpStatusCode Status;
            public string Location;
            public string Body;
        }

        /// <summary>
        /// Posts the sign-in form of Admin/Login.aspx (with the view state of a first GET).
        /// </summary>
        public Reply SignIn(CookieContainer cookies, string adminName, string password, string returnUrl)
        {
            return SignIn("http://127.0.0.1:" + Port, cookies, adminName, password, returnUrl);
        }

        public static Reply SignIn(string site, CookieContainer cookies, string adminName, string password, string returnUrl)
        {
            string page = Send(site, "/Admin/Login.aspx", cookies).Body;
            Func<string, string> field = name => Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
            string form = "__VIEWSTATE=" + HttpUtility.UrlEncode(field("__VIEWSTATE")) + "&__EVENTVALIDATION=" + HttpUtility.UrlEncode(field("__EVENTVALIDATION"))
                + "&TxtAdminName=" + HttpUtility.UrlEncode(adminName) + "&TxtPassword=" + HttpUtility.UrlEncode(password) + "&TxtManageCode=&BtnLogin=" + HttpUtility.UrlEncode("登录");
            return Send(site, "/Admin/Login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(returnUrl), cookies, form);
        }

        /// <summary>
        /// Opens the page and posts it back with its hidden fields and the given name/value pairs.
        /// </summary>
        public Reply PostBack(string path, CookieContainer cookies, params string[] fields)
        {
            return PostBack(Send(path, cookies), path, cookies, fields);
        }

        /// <summary>
        /// Posts a page back with the hidden fields of its last answer and the given name/value pairs.
        /// </summary>
        public Reply PostBack(Reply page, string path, CookieContainer cookies, params string[] fields)
        {
            var form = new StringBuilder();
            foreach (Match m in Regex.Matches(page.Body, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            {
                form.Append('&').Append(HttpUtility.UrlEncode(m.Groups[1].Value)).Append('=').Append(HttpUtility.UrlEncode(HttpUtility.HtmlDecode(m.Groups[2].Value)));
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                form.Append('&').Append(HttpUtility.UrlEncode(fields[i])).Append('=').Append(HttpUtility.UrlEncode(fields[i + 1]));
            }
            return Send(path, cookies, form.ToString().TrimStart('&'));
        }

        /// <summary>
        /// Gets the page, then posts its hidden fields, text boxes, checked boxes and selected options back with the
        /// given fields changed (a null value leaves the field out).
        /// </summary>
        public Reply PostForm(string path, CookieContainer cookies, params string[] fields)
        {
            return PostForm(Send(path, cookies), path, cookies, fields);
        }

        /// <summary>
        /// Posts a page's last answer back as PostForm does, with the given fields changed.
        /// </summary>
        public Reply PostForm(Reply answer, string path, CookieContainer cookies, params string[] fields)
        {
            var form = new StringBuilder();
            foreach (KeyValuePair<string, string> value in FormValues(answer, fields))
            {
                form.Append(form.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(value.Key)).Append('=').Append(HttpUtility.UrlEncode(value.Value));
            }
            return Send(path, cookies, form.ToString());
        }

        /// <summary>
        /// Posts a page's last answer back as PostForm does, as multipart/form-data with a file in the named file field.
        /// </summary>
        public Reply PostFile(Reply answer, string path, CookieContainer cookies, string fileField, string fileName, byte[] content, params string[] fields)
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = text => { byte[] bytes = Encoding.UTF8.GetBytes(text); body.Write(bytes, 0, bytes.Length); };
            foreach (KeyValuePair<string, string> value in FormValues(answer, fields))
            {
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + value.Key + "\"\r\n\r\n" + value.Value + "\r\n");
            }
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            write("\r\n--" + boundary + "--\r\n");
            return Send("http://127.0.0.1:" + Port, path, cookies, "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        /// <summary>
        /// The hidden fields, text boxes, checked boxes and selected options of a page's answer, with the given fields
        /// changed (a null value leaves the field out).
        /// </summary>
        static Dictionary<string, string> FormValues(Reply answer, string[] fields)
        {
            string page = answer.Body;
            var values = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
            {
                string name = Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value;
                string type = Regex.Match(input.Value, "type=\"([^\"]*)\"").Groups[1].Value;
                if (name.Length > 0 && type != "submit" && type != "button" && ((type != "checkbox" && type != "radio") || input.Value.Contains("checked")))
                {
                    Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                    values[name] = value.Success || type != "checkbox" ? HttpUtility.HtmlDecode(value.Groups[1].Value) : "on";
                }
            }
            foreach (Match select in Regex.Matches(page, "<select [^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                if (select.Value.Contains("aspNetDisabled"))
                {
                    continue;
                }
                Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success && !select.Value.Contains("multiple"))
                {
                    option = Regex.Match(select.Groups[2].Value, "value=\"([^\"]*)\"");
                }
                if (option.Success)
                {
                    values[select.Groups[1].Value] = option.Groups[1].Value;
                }
            }
            for (int i = 0; i < fields.Length; i += 2)
            {
                values.Remove(fields[i]);
                if (fields[i + 1] != null)
                {
                    values[fields[i]] = fields[i + 1];
                }
            }
            return values;
        }

        /// <summary>
        /// Posts the member sign-in form of UserLogOn.aspx (with the view state of a first GET).
        /// </summary>
        public Reply SignInMember(CookieContainer cookies, string userName, string password)
        {
            string page = Send("/UserLogOn.aspx", cookies).Body;
            Func<string, string> field = name => Regex.Match(page, "id=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
            string form = "__VIEWSTATE=" + HttpUtility.UrlEncode(field("__VIEWSTATE")) + "&__EVENTVALIDATION=" + HttpUtility.UrlEncode(field("__EVENTVALIDATION"))
                + "&__VSTATE=" + HttpUtility.UrlEncode(field("__VSTATE")) + "&TxtUserName=" + HttpUtility.UrlEncode(userName)
                + "&TxtPassword=" + HttpUtility.UrlEncode(password) + "&DropExpiration=None&IbtnEnter.x=1&IbtnEnter.y=1";
            return Send("/UserLogOn.aspx", cookies, form);
        }

        public virtual void Dispose()
        {
            foreach (Process process in new[] { m_Site, m_Database })
            {
                if (!process.HasExited)
                {
                    process.Kill();
                }
                process.WaitForExit();
            }
            Directory.Delete(m_Folder, true);
        }
    }

    public class PageBaseTests : IClassFixture<SiteFixture>
    {
        readonly SiteFixture m_Site;

        public PageBaseTests(SiteFixture site)
        {
            m_Site = site;
        }

        [Fact]
        public void AdminPageOpensOnlyAfterSignInWithThePasswordTheInstallerSet()
        {
            var cookies = new CookieContainer();
            SiteFixture.Reply refused = m_Site.Send("/Admin/Shop/PriceHelp.aspx", cookies);
            Assert.Equal(HttpStatusCode.Found, refused.Status);
            Assert.Equal("/Admin/Login.aspx?ReturnUrl=%2fAdmin%2fShop%2fPriceHelp.aspx", refused.Location);

            SiteFixture.Reply wrong = m_Site.SignIn(cookies, "admin", "Secret", "/Admin/Shop/PriceHelp.aspx");
            Assert.NotEqual(HttpStatusCode.Found, wrong.Status);
            Assert.Contains("<li>管理员名或密码错误！</li>", wrong.Body);
            Assert.Contains("href=\"/Admin/Login.aspx\"", wrong.Body);
            Assert.Equal(HttpStatusCode.Found, m_Site.Send("/Admin/Shop/PriceHelp.aspx", cookies).Status);

            SiteFixture.Reply signedIn = m_Site.SignIn(cookies, "admin", "secret", "/Admin/Shop/PriceHelp.aspx");
            Assert.Equal(HttpStatusCode.Found, signedIn.Status);
            Assert.EndsWith("/Admin/Shop/PriceHelp.aspx", signedIn.Location);
            SiteFixture.Reply page = m_Site.Send("/Admin/Shop/PriceHelp.aspx", cookies);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Contains("价格帮助", page.Body);
        }

        [Fact]
        public void AnotherSignInOfTheSameAdministratorEndsTheFirst()
        {
            var first = new CookieContainer();
            var second = new CookieContainer();
            m_Site.SignIn(first, "admin", "secret", "/");
            m_Site.SignIn(second, "admin", "secret", "/");
            Assert.Equal(HttpStatusCode.OK, m_Site.Send("/Admin/Shop/PriceHelp.aspx", second).Status);
            Assert.DoesNotContain("价格帮助", m_Site.Send("/Admin/Shop/PriceHelp.aspx", first).Body);
        }

        [Fact]
        public void MemberCentreAsksForSignIn()
        {
            SiteFixture.Reply response = m_Site.Send("/User/Info/UserExpLog.aspx?x=1", new CookieContainer());
            Assert.Equal(HttpStatusCode.Found, response.Status);
            Assert.Equal("/UserLogOn.aspx?ReturnUrl=%2fUser%2fInfo%2fUserExpLog.aspx%3fx%3d1", response.Location);
        }

        [Fact]
        public void APageRefusesAnAdministratorWhoseRolesLackItsOperateCode_TheSuperAdministratorPasses()
        {
            m_Site.Execute("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword) VALUES (2, 'editor', @Value)", StringHelper.MD5("editor"));
            m_Site.Execute("INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (3, 2)");
            m_Site.Execute("INSERT INTO PE_RolePermissions (RoleID, OperateCode) VALUES (3, 'ClientView')");
            var editor = new CookieContainer();
            m_Site.SignIn(editor, "editor", "editor", "/");
            SiteFixture.Reply refused = m_Site.Send("/Admin/User/UserGroupGuide.aspx", editor);
            Assert.Equal(HttpStatusCode.InternalServerError, refused.Status);
            Assert.Contains("InsufficientProperties", refused.Body);

            m_Site.Execute("INSERT INTO PE_RolePermissions (RoleID, OperateCode) VALUES (3, @Value)", OperateCode.用户组管理.ToString());
            Assert.Equal(HttpStatusCode.OK, m_Site.Send("/Admin/User/UserGroupGuide.aspx", editor).Status);

            var admin = new CookieContainer();
            m_Site.SignIn(admin, "admin", "secret", "/");
            Assert.Contains("添加会员组", m_Site.Send("/Admin/User/UserGroupGuide.aspx", admin).Body);
        }

        [Fact]
        public void RequestValuesAreTrimmedAndFallBackToTheirDefaults()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/User/Info/a.aspx", "id=12&bad=1x&text=%20Ab%20&blank=%20"), new HttpResponse(TextWriter.Null));
            try
            {
                Assert.Equal(12, BasePage.RequestInt32("id"));
                Assert.Equal(0, BasePage.RequestInt32("bad"));
                Assert.Equal(-1, BasePage.RequestInt32("none", -1));
                Assert.Equal("Ab", BasePage.RequestString("text"));
                Assert.Equal("ab", BasePage.RequestStringToLower("text"));
                Assert.Equal("add", BasePage.RequestStringToLower("blank", "add"));
                Assert.Equal(string.Empty, BasePage.RequestString("none"));
                Assert.Equal("/User/Info/b.aspx?id=1", BasePage.CombineRawurl("b.aspx?id=1"));
                Assert.Equal("/a.aspx?id=12&text=+Ab+&page={$pageid/}", BasePage.RebuildPageName("/a.aspx", HttpUtility.ParseQueryString("id=12&page=3&text=%20Ab%20")));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
