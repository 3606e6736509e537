/*
 * Builds signed request URLs for a payment gateway. Each Creat*Url method turns its arguments into
 * "name=value" pairs and sorts them with BubbleSort. It joins the sorted pairs with "&", appends
 * the key, and hashes that text with GetMD5 to get the signature. It then rebuilds the pairs with
 * URL-encoded values after the gateway prefix and adds sign and sign_type at the end. Nothing is
 * shared between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using System.Web;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class AliPay
    {
        /// For AliPay MD5 Func 
        /// <summary>
        /// 获取一个字符串的MD5值
        /// </summary>
        /// <param name="s">要处理的字符串</param>
        /// <param name="_input_charset">字符集</param>
        /// <returns>处理结果</returns>

        public static string GetMD5(string s, string _input_charset)
        {

            // The string is encoded with the given charset before hashing, so the signature
            // depends on that charset.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);

            for (int i = 0; i < t.Length; i++)
            {
                // The "x" format drops a leading zero, so it is padded back. For example, byte
                // 0x0A gives "a", which becomes "0a". The 16 hash bytes always give 32 lowercase
                // hex characters.
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }

            return sb.ToString();
        }

        /// For AliPay MD5 Func 
        /// <summary>
        /// 从小到大排序，当出现相同参数名称时，按照参数值排序
        /// </summary>
        /// <param name="r">要处理的字符串数组</param>
        /// <returns>处理结果</returns>
        public static string[] BubbleSort(string[] r)
        {
            // Sorts the array in place and returns the same array. Each full "name=value" string
            // is compared ordinally, so names are compared first and values only break ties.
            for (int j = 0; j < r.Length; j++)
            {
                bool swapped = false;
                // Walks from the end down to j, carrying the smallest remaining string to index j.
                for (int i = r.Length - 2; i >= j; i--)
                {
                    if (String.CompareOrdinal(r[i + 1], r[i]) < 0)
                    {
                        string buff;

                        buff = r[i + 1];
                        r[i + 1] = r[i];
                        r[i] = buff;

                        swapped = true;
                    }
                }
                // If a pass makes no swaps, the rest is already ordered, so the loop stops early.
                if (!swapped)
                    break;
            }
            return r;
        }



        /// <summary>
        /// 创建一个用于付款的一次性请求URL
        /// </summary>
        /// <param name="gateway">支付URL</param>
        /// <param name="service">调用接口"create_direct_pay_by_user"-即时到账接口，"create_forex_trade"-外贸接口</param>
        /// <param name="partner">支付宝分配的用户ID</param>
        /// <param name="sign_type">加密算法名称，默认且固定为MD5</param>
        /// <param name="email">当前用户的Email：email="#email#"</param>
        /// <param name="key">支付密钥</param>
        /// <param name="return_url">支付成功后需要跳转的URL</param>
        /// <param name="_input_charset"></param>
        /// <returns></returns>
        public static string CreatUrl(string gateway, string service, string partner, string sign_type, string email, string key, string return_url, string _input_charset)
        {

            // A null argument becomes an empty value, since concatenating null adds nothing. With
            // ordinal order, "_input_charset" sorts before the lowercase names, so the order is
            // _input_charset, email, partner, return_url, service.
            string[] arrayBuff = new string[] { "service=" + service, "partner=" + partner, "email=" + email, "_input_charset=" + _input_charset, "return_url=" + return_url };

            string[] arraySource = BubbleSort(arrayBuff);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < arraySource.Length; i++)
            {
                if (i == arraySource.Length - 1)
                    sb.Append(arraySource[i]);
                else
                    sb.Append(arraySource[i] + "&");
            }

            // The key is appended straight after the last pair, with no "&". It goes into the hash
            // but never into the URL.
            sb.Append(key);
            string mysign = GetMD5(sb.ToString(), _input_charset);

            char[] split = { '=' };
            StringBuilder sb2 = new StringBuilder();

            // The gateway is copied as given, and the first pair follows it with no separator.
            sb2.Append(gateway);

            for (int i = 0; i < arraySource.Length; i++)
            {
                // Splitting with a limit of 2 keeps any '=' inside a value, such as a query in
                // return_url. Only the value is URL-encoded; the signature was computed over the
                // raw values.
                sb2.Append(arraySource[i].Split(split, 2)[0] + "=" + HttpUtility.UrlEncode(arraySource[i].Split(split, 2)[1]).ToString() + "&");
            }

            // The last pair already ends with "&", so sign follows it directly. sign_type is not
            // part of the signed text.
            sb2.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return sb2.ToString();

        }


        /// <summary>
        /// 创建一个用于付款的一次性请求URL
        /// </summary>
        /// <param name="gateway">支付URL</param>
        /// <param name="service">调用接口"user_share3jlogin_interface"-分享用户登录</param>
        /// <param name="partner">支付宝分配的用户ID</param>
        /// <param name="sign_type">加密算法名称，默认且固定为MD5</param>
        /// <param name="key">支付密钥</param>
        /// <param name="return_url">支付成功后需要跳转的URL</param>
        /// <param name="_input_charset"></param>
        /// <returns></returns>
        public static string CreatSimpleUrl(string gateway, string service, string partner, string sign_type, string key, string return_url, string _input_charset)
        {

            // This is the same flow as CreatUrl without email. The sorted order is _input_charset,
            // partner, return_url, service.
            string[] arrayBuff = new string[] { "service=" + service, "partner=" + partner, "_input_charset=" + _input_charset, "return_url=" + return_url };

            string[] arraySource = BubbleSort(arrayBuff);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < arraySource.Length; i++)
            {
                if (i == arraySource.Length - 1)
                    sb.Append(arraySource[i]);
                else
                    sb.Append(arraySource[i] + "&");
            }

            sb.Append(key);
            string mysign = GetMD5(sb.ToString(), _input_charset);

            char[] split = { '=' };
            StringBuilder sb2 = new StringBuilder();

            sb2.Append(gateway);

            for (int i = 0; i < arraySource.Length; i++)
            {
                sb2.Append(arraySource[i].Split(split, 2)[0] + "=" + HttpUtility.UrlEncode(arraySource[i].Split(split, 2)[1]).ToString() + "&");
            }

            sb2.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return sb2.ToString();

        }

        /// <summary>
        /// This is the same flow, signing seven fields. The sorted order is _input_charset,
        /// invoice_no, logistics_name, partner, service, trade_no, transport_type.
        /// </summary>
        public static string CreatSendGoodUrl(string gateway, string service, string partner, string sign_type, string trade_no, string logistics_name, string invoice_no, string transport_type, string key, string _input_charset)
        {

            string[] arrayBuff = new string[] { "service=" + service, "partner=" + partner, "trade_no=" + trade_no, "logistics_name=" + logistics_name, "invoice_no=" + invoice_no, "transport_type=" + transport_type, "_input_charset=" + _input_charset };

            string[] arraySource = BubbleSort(arrayBuff);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < arraySource.Length; i++)
            {
                if (i == arraySource.Length - 1)
                    sb.Append(arraySource[i]);
                else
                    sb.Append(arraySource[i] + "&");
            }

            sb.Append(key);
            string mysign = GetMD5(sb.ToString(), _input_charset);

            char[] split = { '=' };
            StringBuilder sb2 = new StringBuilder();

            sb2.Append(gateway);

            for (int i = 0; i < arraySource.Length; i++)
            {
                sb2.Append(arraySource[i].Split(split, 2)[0] + "=" + HttpUtility.UrlEncode(arraySource[i].Split(split, 2)[1]).ToString() + "&");
            }

            sb2.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return sb2.ToString();

        }
    }
}
