namespace DradeZo.Framework.Components.Enumerations
{
    /// <summary>
    /// 性别
    /// </summary>
    public enum UserSexType
    {
        Secrecy = 0,
        Male = 1,
        Female = 2
    }
}
