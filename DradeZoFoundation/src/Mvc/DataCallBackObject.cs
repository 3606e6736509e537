namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台 Ajax 回调的数据：{ Data }
    /// </summary>
    public class DataCallBackObject<T>
    {
        public DataCallBackObject(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}
