/*
 * Immutable holder for three values of independent types, set once in the constructor.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 三个值的组（序列化为 JSON 时为 Item1、Item2、Item3）
    /// </summary>
    public class uu<T1, T2, T3>
    {
        public uu(T1 item1, T2 item2, T3 item3)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
        }

        public T1 Item1 { get; }

        public T2 Item2 { get; }

        public T3 Item3 { get; }
    }
}
