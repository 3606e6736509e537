// Stand-in for the SMS platform that Bll.Accessories.SmsMessage sends through (Config/SmsConfig.config: SendUrl,
// UserName, MD5Key). One HTTP server on 127.0.0.1 keeps the messages it accepts in memory:
//   POST /send      a UTF-8 form with UserName, Mobiles, Content, Type, SendTime, Sender and Sign (MD5 of
//                   UserName + Mobiles + Content + key, lower-case hex); answers 0 when it takes the message,
//                   else the reason.
//   GET  /messages  the messages kept, one a line: mobiles, sender, content.
// Usage: dotnet SmsPlatform.dll <port> <user name> <key>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace SmsPlatformStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: SmsPlatform <port> <user name> <key>");
                Environment.Exit(2);
            }
            var messages = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/send")
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    var form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
                    string sign = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(form["UserName"] + form["Mobiles"] + form["Content"] + args[2]))).ToLowerInvariant();
                    if (form["UserName"] != args[1] || form["Sign"] != sign)
                    {
                        answer = "用户名或签名不正确";
                    }
                    else if (string.IsNullOrEmpty(form["Mobiles"]) || string.IsNullOrEmpty(form["Content"]))
                    {
                        answer = "没有手机号码或内容";
                    }
                    else
                    {
                        lock (messages)
                        {
                            messages.Add(form["Mobiles"] + "\t" + form["Sender"] + "\t" + form["Content"].Replace("\n", " "));
                        }
                        answer = "0";
                    }
                }
                else
                {
                    lock (messages)
                    {
                        answer = string.Join("\n", messages);
                    }
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
