using System.Collections.Generic;

namespace DradeZo.Foundation.Observer
{
    /// <summary>
    /// 模板视图修改的观察者登记处（修改视图的模块通知登记的观察者）
    /// </summary>
    public static class ViewModifyObservable
    {
        private static readonly List<IObserver> Observers = new List<IObserver>();

        public static void RegisterObserver(IObserver observer)
        {
            lock (Observers)
            {
                if (observer != null && !Observers.Contains(observer)) Observers.Add(observer);
            }
        }
    }
}
