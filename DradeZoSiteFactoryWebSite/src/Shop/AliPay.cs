/*
 * Builds signed request URLs for a payment gateway. Each URL method puts its arguments into
 * "name=value" strings and sorts them by ordinal order with BubbleSort. It joins them with "&" and
 * appends the key with no separator to form the string to sign, which GetMD5 hashes in the given
 * charset. The URL is the gateway followed by every sorted pair with its value URL-encoded, then
 * sign and sign_type. The URL methods differ only in which parameters they include, and no state
 * is kept between calls.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class AliPay
    {
        /// <summary>
        /// Encodes s with the named charset, hashes those bytes and writes each hash byte as two
        /// lowercase hex digits, so the result is always 32 characters. An unknown charset name
        /// makes GetEncoding throw.
        /// </summary>
        public static string GetMD5(string s, string _input_charset)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] t = md5.ComputeHash(System.Text.Encoding.GetEncoding(_input_charset).GetBytes(s));
            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < t.Length; i++)
            {
                // "x" gives a single digit for bytes below 16, so PadLeft restores the leading
                // zero, e.g. 0x0A becomes "0a".
                sb.Append(t[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }

        //冒泡排序,根据ascii码比较大小.
        public static string[] BubbleSort(string[] r)
        {
            // Sorts r in place and returns the same array. Each pass walks from the end down to i,
            // carrying the smallest remaining string to position i. A pass with no swap means the
            // array is already ordered, so the loop stops early. An empty or one-element array
            // comes back unchanged.
            for (int i = 0; i < r.Length; i++)
            {
                bool sorted = false;
                for (int j = r.Length - 2; j >= i; j--)
                {
                    // CompareOrdinal compares by character code. '_' (95) sorts before lowercase
                    // letters, so the CreatUrl set orders as _input_charset, email, partner,
                    // return_url, service.
                    if (string.CompareOrdinal(r[j + 1], r[j]) < 0)
                    {
                        string temp = r[j + 1];
                        r[j + 1] = r[j];
                        r[j] = temp;
                        sorted = true;
                    }
                }
                if (!sorted)
                    break;
            }
            return r;
        }

        //创建地址
        public static string CreatUrl(string gateway, string service, string partner, string sign_type, string email, string key, string return_url, string _input_charset)
        {
            // Values are concatenated raw, so the signed string uses the unencoded values while
            // the URL carries encoded ones.
            string[] Parameters = { "service=" + service, "partner=" + partner, "email=" + email
                                ,"_input_charset="+_input_charset,"return_url="+return_url};

            string[] sortedParameters = BubbleSort(Parameters);    //参数组

            StringBuilder prestr = new StringBuilder();    //待签字符串
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                // Only the last pair gets no trailing "&", which lets the key follow it directly,
                // e.g. "...&service=xKEY".
                if (i == sortedParameters.Length - 1)
                {
                    prestr.Append(sortedParameters[i]);
                }
                else
                {
                    prestr.Append(sortedParameters[i] + "&");
                }
            }

            prestr.Append(key);

            string mysign = GetMD5(prestr.ToString(), _input_charset);     //sign签名

            char[] charequal = { '=' };

            StringBuilder url = new StringBuilder();
            url.Append(gateway);
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                // Split(charequal)[0] takes the name before the first '='. Split with count 2
                // keeps everything after it as the value, even when the value itself contains '='
                // (such as a return_url with a query). Each pair ends with "&" so sign follows
                // cleanly.
                url.Append(sortedParameters[i].Split(charequal)[0] + "="
                    + HttpUtility.UrlEncode(sortedParameters[i].Split(charequal, 2)[1]) + "&");
            }
            // sign_type is added after signing and is not part of the signed string; sign and
            // sign_type are appended without encoding.
            url.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return url.ToString();
        } 

        /// <summary>
        /// Same steps as CreatUrl, but without the email parameter.
        /// </summary>
        public static string CreatSimpleUrl(string gateway, string service, string partner, string sign_type, string key, string return_url, string _input_charset)
        {
            string[] Parameters = { "service=" + service, "partner=" + partner
                                ,"_input_charset="+_input_charset,"return_url="+return_url};

            string[] sortedParameters = BubbleSort(Parameters);    //参数组

            StringBuilder prestr = new StringBuilder();    //待签字符串
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                if (i == sortedParameters.Length - 1)
                {
                    prestr.Append(sortedParameters[i]);
                }
                else
                {
                    prestr.Append(sortedParameters[i] + "&");
                }
            }

            prestr.Append(key);

            string mysign = GetMD5(prestr.ToString(), _input_charset);     //sign签名

            char[] charequal = { '=' };

            StringBuilder url = new StringBuilder();
            url.Append(gateway);
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                url.Append(sortedParameters[i].Split(charequal)[0] + "="
                    + HttpUtility.UrlEncode(sortedParameters[i].Split(charequal, 2)[1]) + "&");
            }
            url.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return url.ToString();
        }

        /// <summary>
        /// Signs the shipping fields and has no return_url. The sorted order here is
        /// _input_charset, invoice_no, logistics_name, partner, service, trade_no, transport_type.
        /// </summary>
        public static string CreatSendGoodUrl(string gateway, string service, string partner, string sign_type, string trade_no, string logistics_name, string invoice_no, string transport_type, string key, string _input_charset)
        {
            string[] Parameters = { "service=" + service, "partner=" + partner, "trade_no=" + trade_no
                                      ,"logistics_name="+logistics_name,"invoice_no="+invoice_no
                                      ,"transport_type="+transport_type
                                      ,"_input_charset="+_input_charset};

            string[] sortedParameters = BubbleSort(Parameters);    //参数组

            StringBuilder prestr = new StringBuilder();    //待签字符串
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                if (i == sortedParameters.Length - 1)
                {
                    prestr.Append(sortedParameters[i]);
                }
                else
                {
                    prestr.Append(sortedParameters[i] + "&");
                }
            }

            prestr.Append(key);

            string mysign = GetMD5(prestr.ToString(), _input_charset);     //sign签名

            char[] charequal = { '=' };

            StringBuilder url = new StringBuilder();
            url.Append(gateway);
            for (int i = 0; i < sortedParameters.Length; i++)
            {
                url.Append(sortedParameters[i].Split(charequal)[0] + "="
                    + HttpUtility.UrlEncode(sortedParameters[i].Split(charequal, 2)[1]) + "&");
            }
            url.Append("sign=" + mysign + "&sign_type=" + sign_type);

            return url.ToString();
        }  
    }
}
