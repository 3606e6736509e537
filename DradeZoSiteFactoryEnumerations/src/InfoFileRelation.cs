/*
 * Information category an uploaded file belongs to, as thirteen distinct values 0 through 12 in
 * declaration order.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 上传文件所属的信息类别
    /// </summary>
    public enum InfoFileRelation
    {
        Work = 0,
        UploadFilesRelation = 1,
        ProductPresent = 2,
        ProducerIntro = 3,
        Producer = 4,
        /// <summary>
        /// Product (5) and ProductPresent (2) are separate values that do not compare equal.
        /// </summary>
        Product = 5,
        OfTrademark = 6,
        Trademark = 7,
        Infos = 8,
        GeneralRelativity = 9,
        Info = 10,
        PresentInfo = 11,
        Shop = 12
    }
}
