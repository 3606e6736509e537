namespace DradeZo.Framework.Checking
{
    /// <summary>
    /// 编码检查。页面只以 using 引用此类（PackageUI 的 Encode 别名），未调用其成员。
    /// </summary>
    public static class Encode
    {
    }
}
