namespace DradeZo.Framework.Components.Enumerations
{
    /// <summary>
    /// 婚姻状况
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum UserMarriageType
    {
        Secrecy = 0,
        Single = 1,
        Unmarried = 1,
        Married = 2,
        Separate = 3
    }
}
