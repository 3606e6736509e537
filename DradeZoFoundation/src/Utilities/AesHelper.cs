namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// AES 加解密（接口中只创建了实例，没有调用其成员）
    /// </summary>
    public class AesHelper
    {
    }
}
