// Stand-in for the outside servers of DradeZo.Api: the partner sites of the API integration (API/API.Config) and the
// UCenter user centre (Config/API_UC.config). One HTTP server on 127.0.0.1 answers both by the protocol the site's
// client classes speak, and keeps the accounts it is sent in memory:
//   POST /api                      the partner sites: a gb2312 XML request (API/Request.xml filled in) with action,
//                                  username, syskey (MD5 of the GB2312 bytes of username + API key, characters 9-24)
//                                  and the member's fields; answers <root><status>0|1</status><body><message>.
//   GET  /api?syskey=&username=... the sign-on and sign-off scripts the pages put into their answer (empty script).
//   POST /uc/index.php?m=user&a=X  the user centre: a form with appid, time and sign (MD5 of time + UC key) and the
//                                  arguments of register, login, synlogin, synlogout or edit.
//   GET  /accounts                 the accounts kept, one a line: system, name, email, password, status.
// Usage: dotnet PartnerSites.dll <port> <API key> <UC key>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml;

namespace PartnerSitesStandIn
{
    public sealed class Account
    {
        public int Uid;
        public string Name;
        public string Password;
        public string Email;
        public string Status = "0";
        public Dictionary<string, string> Fields = new Dictionary<string, string>();
    }

    public static class Program
    {
        static readonly Encoding Gb2312;
        static readonly Dictionary<string, Account> ApiAccounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Account> UcAccounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        static string s_ApiKey;
        static string s_UcKey;

        static Program()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gb2312 = Encoding.GetEncoding("gb2312");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: PartnerSites <port> <API key> <UC key>");
                Environment.Exit(2);
            }
            s_ApiKey = args[1];
            s_UcKey = args[2];
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Partner sites and user centre listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    Write(context.Response, 500, "text/plain", Encoding.UTF8, ex.Message);
                }
            }
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            lock (ApiAccounts)
            {
                if (path == "/api" && request.HttpMethod == "POST")
                {
                    var doc = new XmlDocument { XmlResolver = null };
                    using (var reader = new StreamReader(request.InputStream, Gb2312))
                    {
                        doc.LoadXml(reader.ReadToEnd());
                    }
                    string[] answer = Api(doc.DocumentElement);
                    string xml = "<?xml version=\"1.0\" encoding=\"gb2312\"?><root><appid>partner</appid><status>" + answer[0]
                        + "</status><body><message>" + SecurityElement(answer[1]) + "</message></body></root>";
                    Write(context.Response, 200, "text/xml; charset=gb2312", Gb2312, xml);
                }
                else if (path == "/api")
                {
                    Write(context.Response, 200, "text/javascript", Encoding.UTF8, "");
                }
                else if (path == "/uc/index.php" && request.HttpMethod == "POST")
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    var form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
                    string answer = Md5(form["time"] + s_UcKey, Encoding.UTF8) == form["sign"]
                        ? UserCentre(request.QueryString["a"], form)
                        : "-99";
                    Write(context.Response, 200, "text/plain; charset=utf-8", Encoding.UTF8, answer);
                }
                else if (path == "/accounts")
                {
                    var lines = ApiAccounts.Values.Select(a => "api\t" + a.Name + "\t" + a.Email + "\t" + a.Password + "\t" + a.Status)
                        .Concat(UcAccounts.Values.Select(a => "uc\t" + a.Name + "\t" + a.Email + "\t" + a.Password + "\t" + a.Uid));
                    Write(context.Response, 200, "text/plain; charset=utf-8", Encoding.UTF8, string.Join("\n", lines));
                }
                else
                {
                    Write(context.Response, 404, "text/plain", Encoding.UTF8, "not found");
                }
            }
        }

        /// <summary>The partner sites' answer to one request: status ("0" done, "1" refused) and message.</summary>
        static string[] Api(XmlElement root)
        {
            string Node(string name) => root.SelectSingleNode(name)?.InnerText ?? "";
            string name = Node("username");
            if (Node("syskey") != Md5(name + s_ApiKey, Gb2312).Substring(8, 16))
            {
                return new[] { "1", "安全校验码错误" };
            }
            ApiAccounts.TryGetValue(name, out Account account);
            switch (Node("action"))
            {
                case "reguser":
                    if (account != null)
                    {
                        return new[] { "1", "用户名已存在" };
                    }
                    account = new Account { Name = name, Password = Node("password"), Email = Node("email") };
                    foreach (XmlNode node in root.ChildNodes)
                    {
                        account.Fields[node.Name] = node.InnerText;
                    }
                    ApiAccounts[name] = account;
                    return new[] { "0", "注册成功" };
                case "login":
                    if (account == null || account.Password != Node("password"))
                    {
                        return new[] { "1", "用户名或密码错误" };
                    }
                    return account.Status == "0" ? new[] { "0", "登录成功" } : new[] { "1", "用户已被锁定" };
                case "update":
                    if (account == null)
                    {
                        return new[] { "1", "用户不存在" };
                    }
                    if (Node("password").Length > 0)
                    {
                        account.Password = Node("password");
                    }
                    if (Node("email").Length > 0)
                    {
                        account.Email = Node("email");
                    }
                    return new[] { "0", "修改成功" };
                case "delete":
                    ApiAccounts.Remove(name);
                    return new[] { "0", "删除成功" };
                case "lock":
                    if (account == null)
                    {
                        return new[] { "1", "用户不存在" };
                    }
                    account.Status = Node("status");
                    return new[] { "0", "操作成功" };
                case "checkname":
                    return account == null ? new[] { "0", "可以注册" } : new[] { "1", "用户名已存在" };
                case "checkemail":
                    return ApiAccounts.Values.Any(a => string.Equals(a.Email, Node("email"), StringComparison.OrdinalIgnoreCase))
                        ? new[] { "1", "Email已被注册" } : new[] { "0", "可以注册" };
                default:
                    return new[] { "1", "不支持的操作" };
            }
        }

        /// <summary>The user centre's answer to one action.</summary>
        static string UserCentre(string action, System.Collections.Specialized.NameValueCollection form)
        {
            string name = form["username"] ?? "";
            UcAccounts.TryGetValue(name, out Account account);
            switch (action)
            {
                case "register":
                    if (name.Length == 0 || name.IndexOfAny("<>'\" ".ToCharArray()) >= 0)
                    {
                        return "-1";
                    }
                    if (account != null)
                    {
                        return "-3";
                    }
                    string email = form["email"] ?? "";
                    if (!email.Contains('@'))
                    {
                        return "-4";
                    }
                    if (UcAccounts.Values.Any(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)))
                    {
                        return "-6";
                    }
                    account = new Account { Uid = UcAccounts.Count + 1, Name = name, Password = form["password"], Email = email };
                    UcAccounts[name] = account;
                    return account.Uid.ToString(CultureInfo.InvariantCulture);
                case "login":
                    if (form["isuid"] == "1")
                    {
                        account = UcAccounts.Values.FirstOrDefault(a => a.Uid.ToString(CultureInfo.InvariantCulture) == name);
                    }
                    string uid = account == null ? "-1" : account.Password == form["password"] ? account.Uid.ToString(CultureInfo.InvariantCulture) : "-2";
                    return "<?xml version=\"1.0\" encoding=\"utf-8\"?><root><item id=\"0\">" + uid + "</item><item id=\"1\">"
                        + SecurityElement(account?.Name ?? name) + "</item><item id=\"2\">" + SecurityElement(form["password"] ?? "")
                        + "</item><item id=\"3\">" + SecurityElement(account?.Email ?? "") + "</item></root>";
                case "synlogin":
                    return "<script type=\"text/javascript\" src=\"http://" + "127.0.0.1/uc/synlogin?uid=" + HttpUtility.UrlEncode(form["uid"]) + "\"></script>";
                case "synlogout":
                    return "<script type=\"text/javascript\" src=\"http://" + "127.0.0.1/uc/synlogout\"></script>";
                case "edit":
                    if (account == null)
                    {
                        return "-7";
                    }
                    if (form["ignoreoldpw"] != "1" && account.Password != form["oldpw"])
                    {
                        return "-1";
                    }
                    bool changed = false;
                    if (!string.IsNullOrEmpty(form["newpw"]))
                    {
                        account.Password = form["newpw"];
                        changed = true;
                    }
                    if (!string.IsNullOrEmpty(form["email"]) && form["email"] != account.Email)
                    {
                        if (!form["email"].Contains('@'))
                        {
                            return "-4";
                        }
                        account.Email = form["email"];
                        changed = true;
                    }
                    return changed ? "1" : "0";
                default:
                    return "0";
            }
        }

        static string SecurityElement(string text) => System.Security.SecurityElement.Escape(text);

        static string Md5(string text, Encoding encoding)
        {
            byte[] hash = MD5.HashData(encoding.GetBytes(text ?? ""));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        static void Write(HttpListenerResponse response, int status, string contentType, Encoding encoding, string text)
        {
            byte[] bytes = encoding.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
