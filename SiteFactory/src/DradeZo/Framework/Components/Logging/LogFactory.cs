namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 取得站点的日志
    /// </summary>
    public static class LogFactory
    {
        public static ILog CreateLog()
        {
            return new FileLog();
        }
    }
}
