namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 两项的 JSON 结果（如 是否成功、提示）
    /// </summary>
    public class Ag<T1, T2>
    {
        public Ag(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }
    }

    /// <summary>
    /// 三项的 JSON 结果（如 是否成功、提示、转到的地址）
    /// </summary>
    public class Ah<T1, T2, T3> : Ag<T1, T2>
    {
        public Ah(T1 item1, T2 item2, T3 item3) : base(item1, item2)
        {
            Item3 = item3;
        }

        public T3 Item3 { get; set; }
    }
}
