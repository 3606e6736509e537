/*
 * Property bag holding the values that SignHelper signs and serializes: an int id, a user name, an
 * IP, a method name, a sign and a time stamp. SignHelper.FormatAuthKey fills Rndtime and Sign and
 * turns the object into XML. FormatAuthInfo reads that XML back and recomputes the sign from the
 * other five values. Because XmlSerializer does the conversion, only the public read/write
 * properties travel, and the class must keep a parameterless constructor.
 */
namespace DradeZo.SiteGroup.WebService.Common
{
    public class AuthenticationInfo
    {
        #region --Field

        /// <summary>
        /// 合作伙伴的用户ID
        /// </summary>
        private int m_appid;
        /// <summary>
        /// 合作伙伴的用户帐号
        /// </summary>
        private string m_username;
        /// <summary>
        /// 用户IP
        /// </summary>
        private string m_userip;
        /// <summary>
        /// 请求方法
        /// </summary>
        private string m_method;
        /// <summary>
        /// 校验参数
        /// </summary>
        private string m_sign;
        /// <summary>
        /// 标识
        /// </summary>
        private string m_rndtime;
        #endregion


        /// <summary>
        /// 合作伙伴的用户ID
        /// </summary>
        public int Appid
        {
            // Appid enters the signed text as its decimal string at the very front, so 7 with user
            // "bob" starts the text as "7bob"; changing its type or formatting changes every sign.
            get
            {
                return this.m_appid;
            }
            set
            {
                this.m_appid = value;
            }
        }

        /// <summary>
        /// 合作伙伴的用户帐号
        /// </summary>

        public string Username
        {
            get
            {
                return this.m_username;
            }
            set
            {
                this.m_username = value;
            }
        }

        /// <summary>
        /// 用户IP
        /// </summary>
        public string UserIp
        {
            get
            {
                return this.m_userip;
            }
            set
            {
                this.m_userip = value;
            }
        }

        /// <summary>
        /// 请求方法
        /// </summary>

        public string Method
        {
            get
            {
                return this.m_method;
            }
            set
            {
                this.m_method = value;
            }
        }

        /// <summary>
        /// 校验参数
        /// </summary>

        public string Sign
        {
            // Sign holds the lowercase 32-character hex digest from SignHelper.MD5 and is compared
            // by exact string equality, so any change of case makes the check fail.
            get
            {
                return this.m_sign;
            }
            set
            {
                this.m_sign = value;
            }
        }

        /// <summary>
        /// 标识
        /// </summary>

        public string Rndtime
        {
            // FormatAuthKey sets this to the local time in yyyyMMddHHmmss form, formatted with the
            // current culture, and it is the last value in the signed text.
            get
            {
                return this.m_rndtime;
            }
            set
            {
                this.m_rndtime = value;
            }
        }
    }
}
