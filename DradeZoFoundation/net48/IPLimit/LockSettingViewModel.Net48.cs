namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 一类请求的锁定设置：ExpiredMinutes 分钟内同一终端达到 SessionUpperLimit 次或同一 IP 达到 IpUpperLimit 次时锁定 LockMinutes 分钟
    /// </summary>
    public class LockSettingViewModel
    {
        public int SessionUpperLimit { get; set; }

        public int IpUpperLimit { get; set; }

        public int ExpiredMinutes { get; set; }

        public int LockMinutes { get; set; }
    }
}
