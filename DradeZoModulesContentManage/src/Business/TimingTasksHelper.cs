using DradeZo.Foundation.Abstractions;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 本实例是否执行定时任务（设置 TimingTasks:Enable，默认执行；多台服务器时只让一台执行）
    /// </summary>
    public class TimingTasksHelper : IInjectedService
    {
        private readonly IConfiguration configuration;

        public TimingTasksHelper(IConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public bool IsTimingTasksEnable()
        {
            return configuration.GetValue("TimingTasks:Enable", true);
        }
    }
}
