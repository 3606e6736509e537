/*
 * Immutable holder for four values of independent types, set once in the constructor.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 四个值的组（序列化为 JSON 时为 Item1 至 Item4）
    /// </summary>
    public class dr<T1, T2, T3, T4>
    {
        public dr(T1 item1, T2 item2, T3 item3, T4 item4)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }

        public T3 Item3 { get; }

        public T4 Item4 { get; }
    }
}
