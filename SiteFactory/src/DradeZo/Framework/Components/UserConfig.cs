using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 会员设置
    /// </summary>
    [Serializable]
    public class UserConfig
    {
        /// <summary>
        /// 是否允许注册
        /// </summary>
        public bool EnableUserReg { get; set; }

        /// <summary>
        /// 注册是否要邮件验证
        /// </summary>
        public bool EmailCheckReg { get; set; }

        /// <summary>
        /// 注册是否要管理员审核
        /// </summary>
        public bool AdminCheckReg { get; set; }

        /// <summary>
        /// 一个信箱是否可注册多个会员
        /// </summary>
        public bool EnableMultiRegPerEmail { get; set; }

        /// <summary>
        /// 登录是否要验证码
        /// </summary>
        public bool EnableCheckCodeOfLogOn { get; set; }

        /// <summary>
        /// 注册是否要验证码
        /// </summary>
        public bool EnableCheckCodeOfReg { get; set; }

        /// <summary>
        /// 注册是否要回答问题
        /// </summary>
        public bool EnableQAofReg { get; set; }

        /// <summary>
        /// 是否允许注册企业
        /// </summary>
        public bool EnableRegCompany { get; set; }

        /// <summary>
        /// 新会员所属的会员组
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// 用户名最少字符数
        /// </summary>
        public int UserNameLimit { get; set; }

        /// <summary>
        /// 用户名最多字符数
        /// </summary>
        public int UserNameMax { get; set; }

        /// <summary>
        /// 禁止注册的用户名，以 | 分隔
        /// </summary>
        public string UserNameRegDisabled { get; set; }

        /// <summary>
        /// 注册时必填的字段，以 , 分隔
        /// </summary>
        public string RegFieldsMustFill { get; set; }

        /// <summary>
        /// 注册时选填的字段，以 , 分隔
        /// </summary>
        public string RegFieldsSelectFill { get; set; }

        /// <summary>
        /// 注册问题一
        /// </summary>
        public string RegQuestion1 { get; set; }

        /// <summary>
        /// 注册答案一
        /// </summary>
        public string RegAnswer1 { get; set; }

        /// <summary>
        /// 注册问题二
        /// </summary>
        public string RegQuestion2 { get; set; }

        /// <summary>
        /// 注册答案二
        /// </summary>
        public string RegAnswer2 { get; set; }

        /// <summary>
        /// 注册问题三
        /// </summary>
        public string RegQuestion3 { get; set; }

        /// <summary>
        /// 注册答案三
        /// </summary>
        public string RegAnswer3 { get; set; }

        /// <summary>
        /// 注册赠送的积分
        /// </summary>
        public double PresentExp { get; set; }

        /// <summary>
        /// 注册赠送的资金
        /// </summary>
        public double PresentMoney { get; set; }

        /// <summary>
        /// 注册赠送的点券
        /// </summary>
        public int PresentPoint { get; set; }

        /// <summary>
        /// 注册赠送的有效期，-1 为无限期
        /// </summary>
        public int PresentValidNum { get; set; }

        /// <summary>
        /// 有效期单位：1 天，2 月，3 年
        /// </summary>
        public int PresentValidUnit { get; set; }

        /// <summary>
        /// 点券的名称
        /// </summary>
        public string PointName { get; set; }

        /// <summary>
        /// 点券的单位
        /// </summary>
        public string PointUnit { get; set; }

        /// <summary>
        /// 注册验证邮件的内容
        /// </summary>
        public string EmailOfRegCheck { get; set; }

        /// <summary>
        /// 找回密码的方式，0 为回答问题
        /// </summary>
        public int UserGetPasswordType { get; set; }

        /// <summary>
        /// 每个点券所需的资金
        /// </summary>
        public double MoneyExchangePoint { get; set; }

        /// <summary>
        /// 每天有效期所需的资金
        /// </summary>
        public double MoneyExchangeValidDay { get; set; }

        /// <summary>
        /// 每个点券所需的积分
        /// </summary>
        public double UserExpExchangePoint { get; set; }

        /// <summary>
        /// 每天有效期所需的积分
        /// </summary>
        public double UserExpExchangeValidDay { get; set; }

        /// <summary>
        /// 每次登录奖励的积分
        /// </summary>
        public double PresentExpPerLogin { get; set; }
    }
}
