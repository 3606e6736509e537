namespace Resources
{
    internal partial class DynamicPageResources
    {
        internal static string Controls_ProductView_BuyPromotionSame
        {
            get { return ResourceManager.GetString("Controls_ProductView_BuyPromotionSame", resourceCulture); }
        }

        internal static string Controls_ProductView_MinToPresentOther
        {
            get { return ResourceManager.GetString("Controls_ProductView_MinToPresentOther", resourceCulture); }
        }

        internal static string Controls_ProductView_MinToPresentSame
        {
            get { return ResourceManager.GetString("Controls_ProductView_MinToPresentSame", resourceCulture); }
        }

        internal static string Controls_ProductView_NotSalePromotion
        {
            get { return ResourceManager.GetString("Controls_ProductView_NotSalePromotion", resourceCulture); }
        }

        internal static string Controls_ProductView_PriceByAgent
        {
            get { return ResourceManager.GetString("Controls_ProductView_PriceByAgent", resourceCulture); }
        }

        internal static string Controls_ProductView_PriceByAgentAgio
        {
            get { return ResourceManager.GetString("Controls_ProductView_PriceByAgentAgio", resourceCulture); }
        }

        internal static string Controls_ProductView_PriceByMember
        {
            get { return ResourceManager.GetString("Controls_ProductView_PriceByMember", resourceCulture); }
        }

        internal static string Controls_ProductView_PriceByMemberAgio
        {
            get { return ResourceManager.GetString("Controls_ProductView_PriceByMemberAgio", resourceCulture); }
        }

        internal static string Controls_ProductView_SaleAtOnce
        {
            get { return ResourceManager.GetString("Controls_ProductView_SaleAtOnce", resourceCulture); }
        }

        internal static string Controls_ProductView_SaleStop
        {
            get { return ResourceManager.GetString("Controls_ProductView_SaleStop", resourceCulture); }
        }

        internal static string Controls_ProductView_VirtualStock
        {
            get { return ResourceManager.GetString("Controls_ProductView_VirtualStock", resourceCulture); }
        }

        internal static string Controls_Purview_ErrorAdd
        {
            get { return ResourceManager.GetString("Controls_Purview_ErrorAdd", resourceCulture); }
        }

        internal static string Controls_Purview_ErrorModify
        {
            get { return ResourceManager.GetString("Controls_Purview_ErrorModify", resourceCulture); }
        }

        internal static string Controls_Purview_ErrorXMLMenu
        {
            get { return ResourceManager.GetString("Controls_Purview_ErrorXMLMenu", resourceCulture); }
        }

        internal static string Controls_Purview_ErrorXMLriterion
        {
            get { return ResourceManager.GetString("Controls_Purview_ErrorXMLriterion", resourceCulture); }
        }

        internal static string Controls_Purview_SetInfo
        {
            get { return ResourceManager.GetString("Controls_Purview_SetInfo", resourceCulture); }
        }

        internal static string Controls_Region_Choose
        {
            get { return ResourceManager.GetString("Controls_Region_Choose", resourceCulture); }
        }

        internal static string Controls_Region_ChooseCity
        {
            get { return ResourceManager.GetString("Controls_Region_ChooseCity", resourceCulture); }
        }

        internal static string Controls_Region_ChooseCountry
        {
            get { return ResourceManager.GetString("Controls_Region_ChooseCountry", resourceCulture); }
        }

        internal static string Controls_Region_ChooseProvince
        {
            get { return ResourceManager.GetString("Controls_Region_ChooseProvince", resourceCulture); }
        }

        internal static string Controls_Region_Loading
        {
            get { return ResourceManager.GetString("Controls_Region_Loading", resourceCulture); }
        }

        internal static string Controls_Region_Localize1
        {
            get { return ResourceManager.GetString("Controls_Region_Localize1", resourceCulture); }
        }

        internal static string Controls_Region_Localize2
        {
            get { return ResourceManager.GetString("Controls_Region_Localize2", resourceCulture); }
        }

        internal static string Controls_Region_Localize3
        {
            get { return ResourceManager.GetString("Controls_Region_Localize3", resourceCulture); }
        }

        internal static string Controls_Region_Localize4
        {
            get { return ResourceManager.GetString("Controls_Region_Localize4", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal1
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal1", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal10
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal10", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal11
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal11", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal2
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal2", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal3
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal3", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal4
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal4", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal5
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal5", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal6
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal6", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal7
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal7", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal8
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal8", resourceCulture); }
        }

        internal static string Controls_SalePromotion_Literal9
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_Literal9", resourceCulture); }
        }

        internal static string Controls_SalePromotion_ValxPresent1
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_ValxPresent1", resourceCulture); }
        }

        internal static string Controls_SalePromotion_ValxPresent2
        {
            get { return ResourceManager.GetString("Controls_SalePromotion_ValxPresent2", resourceCulture); }
        }

        internal static string Controls_SelectAgent_FDialog1_Name
        {
            get { return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Name", resourceCulture); }
        }

        internal static string Controls_SelectAgent_FDialog1_Title
        {
            get { return ResourceManager.GetString("Controls_SelectAgent_FDialog1_Title", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize1
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize1", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize2
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize2", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize3
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize3", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize4
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize4", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize5
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize5", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize6
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize6", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize7
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize7", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize8
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize8", resourceCulture); }
        }

        internal static string Controls_ServiceCenterInfomation_Localize9
        {
            get { return ResourceManager.GetString("Controls_ServiceCenterInfomation_Localize9", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_And
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_And", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_AndGet
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_AndGet", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Cash
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Cash", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Change
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Change", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_ChangePresent
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_ChangePresent", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Exp
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Exp", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Give
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Give", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_GivePresent
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_GivePresent", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_GivePresents
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_GivePresents", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_LitChangePresentAmount
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentAmount", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_LitChangePresentSaleType
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentSaleType", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_LitChangePresentType
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_LitChangePresentType", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize1
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize1", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize10
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize10", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize11
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize11", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize12
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize12", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize13
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize13", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize14
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize14", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize15
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize15", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize16
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize16", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize18
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize18", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize19
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize19", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize2
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize2", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize20
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize20", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize21
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize21", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize22
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize22", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize23
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize23", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize24
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize24", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize25
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize25", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize26
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize26", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize27
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize27", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize28
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize28", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize29
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize29", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize3
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize3", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize30
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize30", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize31
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize31", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize32
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize32", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize4
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize4", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize5
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize5", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize6
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize6", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize7
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize7", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize8
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize8", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Localize9
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Localize9", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_No
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_No", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Present
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Present", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_RMB
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_RMB", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_SellPresent
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_SellPresent", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_shoppingCartInfo
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_shoppingCartInfo", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_UseCoupon
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_UseCoupon", resourceCulture); }
        }

        internal static string Controls_ShoppingCart_Yes
        {
            get { return ResourceManager.GetString("Controls_ShoppingCart_Yes", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_Address
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Address", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_ButtonText
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_ButtonText", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_Mail
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Mail", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_Phone
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_Phone", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_UserName
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_UserName", resourceCulture); }
        }

        internal static string Controls_Shop_AddressList_ZipCode
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressList_ZipCode", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_ChooseContury
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_ChooseContury", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize2
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize2", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize3
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize3", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize4
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize4", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize5
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize5", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_Localize6
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_Localize6", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_RequiredFieldValidator1
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_RequiredFieldValidator1", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_ValrAddress_ErrorMessage
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_ValrAddress_ErrorMessage", resourceCulture); }
        }

        internal static string Controls_Shop_AddressPicker_ValrAddress_RequiredText
        {
            get { return ResourceManager.GetString("Controls_Shop_AddressPicker_ValrAddress_RequiredText", resourceCulture); }
        }

        internal static string Controls_Shop_AgentList_BtnSearch
        {
            get { return ResourceManager.GetString("Controls_Shop_AgentList_BtnSearch", resourceCulture); }
        }

        internal static string Controls_Shop_AgentList_LbtnDelAgent
        {
            get { return ResourceManager.GetString("Controls_Shop_AgentList_LbtnDelAgent", resourceCulture); }
        }

        internal static string Controls_Shop_AgentList_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_AgentList_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_BtnSubmit
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_BtnSubmit", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_CancelInput
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_CancelInput", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Choose
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Choose", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_ListItem1
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem1", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_ListItem2
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem2", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_ListItem3
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_ListItem3", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize2
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize2", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize3
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize3", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize4
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize4", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize5
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize5", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_Localize6
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_Localize6", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_NotBeyondToyou
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_NotBeyondToyou", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_NotExistFOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_NotExistFOrder", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_NotExistMainOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_NotExistMainOrder", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_SameCantUnit
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_SameCantUnit", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_SuccessUnit
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_SuccessUnit", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_UnitMainOrderMustNotValidate
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitMainOrderMustNotValidate", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_UnitOrderMustBeyondSameUser
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustBeyondSameUser", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_UnitOrderMustNotValidate
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustNotValidate", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_UnitOrderMustProductOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_UnitOrderMustProductOrder", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_ValrPrincipalOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_ValrPrincipalOrder", resourceCulture); }
        }

        internal static string Controls_Shop_MergeOrder_ValrSubordinateOrder
        {
            get { return ResourceManager.GetString("Controls_Shop_MergeOrder_ValrSubordinateOrder", resourceCulture); }
        }

        internal static string Controls_Shop_MultiplePhoto_JSCaoZuo
        {
            get { return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSCaoZuo", resourceCulture); }
        }

        internal static string Controls_Shop_MultiplePhoto_JSMes
        {
            get { return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSMes", resourceCulture); }
        }

        internal static string Controls_Shop_MultiplePhoto_JSTuPian
        {
            get { return ResourceManager.GetString("Controls_Shop_MultiplePhoto_JSTuPian", resourceCulture); }
        }

        internal static string Controls_Shop_MultiplePhoto_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_MultiplePhoto_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_MultiplePhoto_Localize2
        {
            get { return ResourceManager.GetString("Controls_Shop_MultiplePhoto_Localize2", resourceCulture); }
        }

        internal static string Controls_Shop_PresentPic_UnlawfulUrl
        {
            get { return ResourceManager.GetString("Controls_Shop_PresentPic_UnlawfulUrl", resourceCulture); }
        }

        internal static string Controls_Shop_ProductNumBuilder_AvailabyID
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_AvailabyID", resourceCulture); }
        }

        internal static string Controls_Shop_ProductNumBuilder_BtnCheckProductNum
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_BtnCheckProductNum", resourceCulture); }
        }

        internal static string Controls_Shop_ProductNumBuilder_ErrorExistID
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_ErrorExistID", resourceCulture); }
        }

        internal static string Controls_Shop_ProductNumBuilder_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductNumBuilder_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPicn_Localize1
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize1", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPicn_Localize2
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize2", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPicn_Localize3
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize3", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPicn_Localize4
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize4", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPicn_Localize5
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPicn_Localize5", resourceCulture); }
        }

        internal static string Controls_Shop_ProductPic_UnlawfulUrl
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductPic_UnlawfulUrl", resourceCulture); }
        }

        internal static string Controls_Shop_ProductUnitPicker_ListItem1
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductUnitPicker_ListItem1", resourceCulture); }
        }

        internal static string Controls_Shop_ProductUnitPicker_ValrUnit
        {
            get { return ResourceManager.GetString("Controls_Shop_ProductUnitPicker_ValrUnit", resourceCulture); }
        }

        internal static string Controls_Shop_SalePromotion_NotSetID
        {
            get { return ResourceManager.GetString("Controls_Shop_SalePromotion_NotSetID", resourceCulture); }
        }

        internal static string Controls_Shop_SendMessageOfOrder_SendEmailToContacter
        {
            get { return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendEmailToContacter", resourceCulture); }
        }

        internal static string Controls_Shop_SendMessageOfOrder_SendEmailToUser
        {
            get { return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendEmailToUser", resourceCulture); }
        }

        internal static string Controls_Shop_SendMessageOfOrder_SendMessageToUser
        {
            get { return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendMessageToUser", resourceCulture); }
        }

        internal static string Controls_Shop_SendMessageOfOrder_SendSMSToContacter
        {
            get { return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendSMSToContacter", resourceCulture); }
        }

        internal static string Controls_Shop_SendMessageOfOrder_SendSMSToUser
        {
            get { return ResourceManager.GetString("Controls_Shop_SendMessageOfOrder_SendSMSToUser", resourceCulture); }
        }

        internal static string Controls_ShowMessageListAdmin_ErrChooseMsg
        {
            get { return ResourceManager.GetString("Controls_ShowMessageListAdmin_ErrChooseMsg", resourceCulture); }
        }

        internal static string Controls_ShowMessageList_BoundField1
        {
            get { return ResourceManager.GetString("Controls_ShowMessageList_BoundField1", resourceCulture); }
        }

        internal static string Controls_ShowMessageList_BoundField2
        {
            get { return ResourceManager.GetString("Controls_ShowMessageList_BoundField2", resourceCulture); }
        }

        internal static string Controls_ShowMessageList_BtnDelete
        {
            get { return ResourceManager.GetString("Controls_ShowMessageList_BtnDelete", resourceCulture); }
        }

        internal static string Controls_ShowMessageList_BtnDeleteAll_OnClientClick
        {
            get { return ResourceManager.GetString("Controls_ShowMessageList_BtnDeleteAll_OnClientClick", resourceCulture); }
        }

        internal static string Controls_ShowMessageList_BtnDelete_OnClientClick
        {
            get { return ResourceManager.GetString("Controls_ShowMessageList_BtnDelete_OnClientClick", resourceCulture); }
        }
    }
}
