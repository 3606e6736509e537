namespace DradeZo.SiteFactory.Bll.StaticHtml
{
    /// <summary>
    /// 后台生成静态页的任务，应用运行期间只有一个实例。MonitorModule 在每个 HttpApplication 初始化时
    /// 调用 Start，释放时调用 Stop，所以 Start 和 Stop 可以重复调用。程序中没有定义任何生成任务，
    /// 所以这里只记录任务是否在运行。
    /// </summary>
    public sealed class Jobs
    {
        private static readonly Jobs s_Instance = new Jobs();
        private static readonly object s_Sync = new object();
        private int m_StartCount;

        private Jobs()
        {
        }

        /// <summary>
        /// 唯一的实例
        /// </summary>
        public static Jobs Instance()
        {
            return s_Instance;
        }

        /// <summary>
        /// 开始运行
        /// </summary>
        public void Start()
        {
            lock (s_Sync)
            {
                m_StartCount++;
            }
        }

        /// <summary>
        /// 停止运行；最后一个 Start 对应的 Stop 之后不再运行
        /// </summary>
        public void Stop()
        {
            lock (s_Sync)
            {
                if (m_StartCount > 0)
                {
                    m_StartCount--;
                }
            }
        }
    }
}
