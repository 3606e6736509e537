namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 一段 Id 范围 [IdMin, IdMax]
    /// </summary>
    public class Block<T>
    {
        public Block(T idMin, T idMax)
        {
            IdMin = idMin;
            IdMax = idMax;
        }

        public T IdMin { get; }

        public T IdMax { get; }
    }
}
