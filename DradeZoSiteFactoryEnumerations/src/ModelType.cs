/*
 * Model type from 0 to 8 with aliases: 2 has nine names, 3 has seven, 5 has five, 4 has three and
 * 6 has two.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 模型类型
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum ModelType
    {
        /// <summary>
        /// AllModel is 0 and so is the default ModelType.
        /// </summary>
        AllModel = 0,
        ContentModel = 1,
        /// <summary>
        /// Because all nine names for 2 are one value, ModelType.Shop == ModelType.Product is true,
        /// and Enum.GetName may return any of them.
        /// </summary>
        Shopping = 2,
        Shop = 2,
        ShopModel = 2,
        ProductModel = 2,
        Product = 2,
        Eshop = 2,
        ShopChannel = 2,
        ShopProduct = 2,
        ShoppingModel = 2,
        Users = 3,
        ContactInfo = 3,
        UserModel = 3,
        Contacter = 3,
        Customer = 3,
        User = 3,
        ContactModel = 3,
        Company = 4,
        EnterpriseInfo = 4,
        CompanyModel = 4,
        OrderModule = 5,
        Ordering = 5,
        Order = 5,
        OrderModel = 5,
        OrderInfo = 5,
        ModelTypePublicInfo = 6,
        Public = 6,
        CustomForm = 7,
        SystemModel = 8
    }
}
