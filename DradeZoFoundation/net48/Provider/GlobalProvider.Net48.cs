using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 框架的全局服务
    /// </summary>
    public static class GlobalProvider
    {
        /// <summary>
        /// 手机短信验证码（由短信模块的 <see cref="IPhoneMessageSender"/> 发送）
        /// </summary>
        public static MessageValidateProvider PhoneMessageValidateProvider { get; set; } = new MessageValidateProvider(
            "手机号码", (address, text) => (ProviderFactory.Get<IPhoneMessageSender>() ?? throw new InvalidOperationException("短信功能未开启")).Send(address, text));

        /// <summary>
        /// 邮件验证码（由 <see cref="Mailer"/> 发送）
        /// </summary>
        public static MessageValidateProvider EmailMessageValidateProvider { get; set; } = new MessageValidateProvider(
            "邮箱地址", (address, text) => Mailer.Send(address, "验证码", text));
    }

    /// <summary>
    /// 短信的发送（短信模块提供）
    /// </summary>
    public interface IPhoneMessageSender
    {
        void Send(string phoneNumber, string text);
    }

    /// <summary>
    /// 会员模块的配置（验证码的发送限制）
    /// </summary>
    public interface IUserManageConfigProvider
    {
        IUserManageConfig GetUserManageConfig();
    }

    /// <summary>
    /// 验证码的发送结果
    /// </summary>
    public class ValidateCodeResult
    {
        public bool IsSuccess { get; set; }

        public string Tips { get; set; }

        /// <summary>
        /// 再过多少秒可以再次获取
        /// </summary>
        public int SurplusSecond { get; set; }
    }

    /// <summary>
    /// 验证码：生成、发送（模板中的 {$ValidateCode} 换为验证码），并按地址和用途（applyModular）验证。
    /// 发送受会员模块配置的限制：两次之间的间隔，同一地址与同一 IP 24 小时内的数量，同一终端 30 分钟内的数量，
    /// 同一 IP 30 分钟内的不同地址数。验证码保存在进程中。
    /// </summary>
    public class MessageValidateProvider
    {
        private readonly string addressName;
        private readonly Action<string, string> send;
        private readonly List<Sent> sent = new List<Sent>();

        public MessageValidateProvider(string addressName, Action<string, string> send)
        {
            this.addressName = addressName;
            this.send = send;
        }

        /// <summary>
        /// 发送验证码，结果为 JSON（IsSuccess、Tips、SurplusSecond）
        /// </summary>
        public string GetValidateCode(string address, string applyModular, string template, int length, string module = null)
        {
            return JsonHelper.SerializeObject(GetValidateCodeObj(address, applyModular, template, length, module));
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        public ValidateCodeResult GetValidateCodeObj(string address, string applyModular, string template, int length, string module = null)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return new ValidateCodeResult { Tips = addressName + "不能为空。" };
            }
            if (string.IsNullOrEmpty(template))
            {
                return new ValidateCodeResult { Tips = "验证码发送模板为空，无法发送。" };
            }
            IUserManageConfig limits = ProviderFactory.Get<IUserManageConfigProvider>()?.GetUserManageConfig();
            string ip = IPHelper.GetClientIP();
            string session = HttpContext.Current?.Session?.SessionID;
            DateTime now = DateTime.Now;
            lock (sent)
            {
                sent.RemoveAll(s => s.Time < now.AddDays(-1));
                Sent last = sent.Where(s => s.Address == address).OrderByDescending(s => s.Time).FirstOrDefault();
                if (limits != null)
                {
                    int wait = last == null ? 0 : (int)Math.Ceiling(limits.ValidateCodeIntervalTime - (now - last.Time).TotalSeconds);
                    if (wait > 0)
                    {
                        return new ValidateCodeResult { Tips = "验证码发送过于频繁，请" + wait + "秒后再试。", SurplusSecond = wait };
                    }
                    var recent = sent.Where(s => s.Time >= now.AddMinutes(-30)).ToList();
                    if (sent.Count(s => s.Address == address) >= limits.ValidateCodeUpperLimit
                        || sent.Count(s => s.Ip == ip) >= limits.ValidateCodeIpUpperLimit
                        || session != null && recent.Count(s => s.Session == session) >= limits.ValidateCodeSessionIdUpperLimit
                        || recent.Where(s => s.Ip == ip).Select(s => s.Address).Concat(new[] { address }).Distinct().Count() > limits.AccountUpperLimit)
                    {
                        return new ValidateCodeResult { Tips = "获取验证码的次数过多，请稍后再试。" };
                    }
                }
                string code = RandomHelper.GetRandomNumber(length < 4 ? 6 : length);
                try
                {
                    send(address, template.Replace("{$ValidateCode}", code));
                }
                catch (Exception e)
                {
                    return new ValidateCodeResult { Tips = "验证码发送失败：" + e.Message };
                }
                sent.Add(new Sent { Address = address, ApplyModular = applyModular, Code = code, Time = now, Ip = ip, Session = session });
                return new ValidateCodeResult { IsSuccess = true, Tips = "验证码已发送。", SurplusSecond = limits?.ValidateCodeIntervalTime ?? 0 };
            }
        }

        /// <summary>
        /// 验证码是否为最近发到 address、用途为 applyModular、未过 expiredMinutes 分钟的那个；isExpired 为 true 时验证后作废
        /// </summary>
        public bool Validate(string address, string code, string applyModular, int expiredMinutes, bool isExpired = false)
        {
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(code))
            {
                return false;
            }
            lock (sent)
            {
                Sent last = sent.Where(s => s.Address == address && s.ApplyModular == applyModular && s.Code != null).OrderByDescending(s => s.Time).FirstOrDefault();
                bool valid = last != null && last.Code == code && last.Time.AddMinutes(expiredMinutes) >= DateTime.Now;
                if (valid && isExpired)
                {
                    last.Code = null;
                }
                return valid;
            }
        }

        private class Sent
        {
            public string Address;
            public string ApplyModular;
            public string Code;
            public DateTime Time;
            public string Ip;
            public string Session;
        }
    }

    /// <summary>
    /// 栏目（内容管理模块提供；没有时什么也不做）
    /// </summary>
    public class GlobalNodeProvider
    {
        public static INodeProvider Current => ProviderFactory.Get<INodeProvider>() ?? new NoNodes();

        private class NoNodes : INodeProvider
        {
            public void DeleteNodeUserGroupPurview(ICollection<int> userGroupIds)
            {
            }
        }
    }

    /// <summary>
    /// 栏目的会员组权限
    /// </summary>
    public interface INodeProvider
    {
        /// <summary>
        /// 删除会员组在各栏目的权限
        /// </summary>
        void DeleteNodeUserGroupPurview(ICollection<int> userGroupIds);
    }
}
