using System.Collections.Generic;

namespace DradeZo.Foundation.Observer
{
    /// <summary>
    /// 观察者：收到变化的消息（如修改了的视图路径）
    /// </summary>
    public interface IObserver
    {
        void Execute(IList<string> messages, string rootPath);
    }
}
