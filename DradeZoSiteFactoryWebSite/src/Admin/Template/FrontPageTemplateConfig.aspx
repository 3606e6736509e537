<%@ Page Language="C#" MasterPageFile="~/Admin/AdminMasterPage.master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.FrontPageTemplateConfig" %>
<asp:Content ID="Navigation" ContentPlaceHolderID="CphNavigation" runat="server">
    <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
</asp:Content>
<asp:Content ID="Content" ContentPlaceHolderID="CphContent" runat="server">
    <pec:ExtendedLiteral ID="ELblTemplate" runat="server" />
    <p>
        <a href="FrontPageTemplateConfig.aspx?TabId=0">通用页面</a> | <a href="FrontPageTemplateConfig.aspx?TabId=1">购物流程</a> | <a href="FrontPageTemplateConfig.aspx?TabId=2">好友和短消息</a> | <a href="FrontPageTemplateConfig.aspx?TabId=3">会员点券</a> | <a href="FrontPageTemplateConfig.aspx?TabId=4">会员内容</a> | <a href="FrontPageTemplateConfig.aspx?TabId=5">会员商店</a> | <a href="FrontPageTemplateConfig.aspx?TabId=6">会员中心</a> | <a href="FrontPageTemplateConfig.aspx?TabId=7">在线支付</a> | <a href="FrontPageTemplateConfig.aspx?TabId=8">评论、RSS和WAP</a> | <a href="FrontPageTemplateConfig.aspx?TabId=9">人才招聘</a> | <a href="FrontPageTemplateConfig.aspx?TabId=10">问答</a> | <a href="FrontPageTemplateConfig.aspx?TabId=11">政府信息公开</a> | <a href="FrontPageTemplateConfig.aspx?TabId=12">推广</a> | <a href="FrontPageTemplateConfig.aspx?TabId=13">政务信箱和在线访谈</a> | <a href="FrontPageTemplateConfig.aspx?TabId=14">建议提案</a> | <a href="FrontPageTemplateConfig.aspx?TabId=15">博客</a> | <a href="FrontPageTemplateConfig.aspx?TabId=16">教育</a></p>
    <div id="Tab0" runat="server" visible="false"><h3>通用页面</h3><table>
            <tr><td>DynamicPageDefault</td><td><pec:TemplateSelectControl ID="TemplateDynamicPageDefault" runat="server" /> <asp:Label ID="LabelDynamicPageDefault" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Login</td><td><pec:TemplateSelectControl ID="TemplateLogin" runat="server" /> <asp:Label ID="LabelLogin" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Register</td><td><pec:TemplateSelectControl ID="TemplateRegister" runat="server" /> <asp:Label ID="LabelRegister" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegisterCheck</td><td><pec:TemplateSelectControl ID="TemplateRegisterCheck" runat="server" /> <asp:Label ID="LabelRegisterCheck" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowSuccess</td><td><pec:TemplateSelectControl ID="TemplateShowSuccess" runat="server" /> <asp:Label ID="LabelShowSuccess" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowError</td><td><pec:TemplateSelectControl ID="TemplateShowError" runat="server" /> <asp:Label ID="LabelShowError" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowUserSuccess</td><td><pec:TemplateSelectControl ID="TemplateShowUserSuccess" runat="server" /> <asp:Label ID="LabelShowUserSuccess" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowUserError</td><td><pec:TemplateSelectControl ID="TemplateShowUserError" runat="server" /> <asp:Label ID="LabelShowUserError" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegCompany</td><td><pec:TemplateSelectControl ID="TemplateRegCompany" runat="server" /> <asp:Label ID="LabelRegCompany" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegCompany2</td><td><pec:TemplateSelectControl ID="TemplateRegCompany2" runat="server" /> <asp:Label ID="LabelRegCompany2" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Vote</td><td><pec:TemplateSelectControl ID="TemplateVote" runat="server" /> <asp:Label ID="LabelVote" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowOnline</td><td><pec:TemplateSelectControl ID="TemplateShowOnline" runat="server" /> <asp:Label ID="LabelShowOnline" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowDownloadUrl</td><td><pec:TemplateSelectControl ID="TemplateShowDownloadUrl" runat="server" /> <asp:Label ID="LabelShowDownloadUrl" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Special</td><td><pec:TemplateSelectControl ID="TemplateSpecial" runat="server" /> <asp:Label ID="LabelSpecial" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Search</td><td><pec:TemplateSelectControl ID="TemplateSearch" runat="server" /> <asp:Label ID="LabelSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>FullTextSearch</td><td><pec:TemplateSelectControl ID="TemplateFullTextSearch" runat="server" /> <asp:Label ID="LabelFullTextSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>S</td><td><pec:TemplateSelectControl ID="TemplateS" runat="server" /> <asp:Label ID="LabelS" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AdvSearch</td><td><pec:TemplateSelectControl ID="TemplateAdvSearch" runat="server" /> <asp:Label ID="LabelAdvSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowDownloadError</td><td><pec:TemplateSelectControl ID="TemplateShowDownloadError" runat="server" /> <asp:Label ID="LabelShowDownloadError" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowAuthorList</td><td><pec:TemplateSelectControl ID="TemplateShowAuthorList" runat="server" /> <asp:Label ID="LabelShowAuthorList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowAuthor</td><td><pec:TemplateSelectControl ID="TemplateShowAuthor" runat="server" /> <asp:Label ID="LabelShowAuthor" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowCopyFromList</td><td><pec:TemplateSelectControl ID="TemplateShowCopyFromList" runat="server" /> <asp:Label ID="LabelShowCopyFromList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowCopyFrom</td><td><pec:TemplateSelectControl ID="TemplateShowCopyFrom" runat="server" /> <asp:Label ID="LabelShowCopyFrom" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GuestWrite</td><td><pec:TemplateSelectControl ID="TemplateGuestWrite" runat="server" /> <asp:Label ID="LabelGuestWrite" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>TagList</td><td><pec:TemplateSelectControl ID="TemplateTagList" runat="server" /> <asp:Label ID="LabelTagList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Tag</td><td><pec:TemplateSelectControl ID="TemplateTag" runat="server" /> <asp:Label ID="LabelTag" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>MoodList</td><td><pec:TemplateSelectControl ID="TemplateMoodList" runat="server" /> <asp:Label ID="LabelMood" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab1" runat="server" visible="false"><h3>购物流程</h3><table>
            <tr><td>ShoppingCart</td><td><pec:TemplateSelectControl ID="TemplateShoppingCart" runat="server" /> <asp:Label ID="LabelShoppingCart" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Payment</td><td><pec:TemplateSelectControl ID="TemplatePayment" runat="server" /> <asp:Label ID="LabelPayment" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Preview</td><td><pec:TemplateSelectControl ID="TemplatePreview" runat="server" /> <asp:Label ID="LabelPreview" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderSuccess</td><td><pec:TemplateSelectControl ID="TemplateOrderSuccess" runat="server" /> <asp:Label ID="LabelOrderSuccess" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Shopping</td><td><pec:TemplateSelectControl ID="TemplateShopping" runat="server" /> <asp:Label ID="LabelShopping" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShoppingCheckOut</td><td><pec:TemplateSelectControl ID="TemplateShoppingCheckOut" runat="server" /> <asp:Label ID="LabelShoppingCheckOut" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShoppingSuccess</td><td><pec:TemplateSelectControl ID="TemplateShoppingSuccess" runat="server" /> <asp:Label ID="LabelShoppingSuccess" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CreditsProductCheckOut</td><td><pec:TemplateSelectControl ID="TemplateCreditsProductCheckOut" runat="server" /> <asp:Label ID="LabelCreditsProductCheckOut" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>FastRegister</td><td><pec:TemplateSelectControl ID="TemplateFastRegister" runat="server" /> <asp:Label ID="LabelFastRegister" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderForm</td><td><pec:TemplateSelectControl ID="TemplateOrderForm" runat="server" /> <asp:Label ID="LabelOrderForm" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AnonymousConfirmRemittance</td><td><pec:TemplateSelectControl ID="TemplateAnonymousConfirmRemittance" runat="server" /> <asp:Label ID="LabelAnonymousConfirmRemittance" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab2" runat="server" visible="false"><h3>好友和短消息</h3><table>
            <tr><td>FriendGroup</td><td><pec:TemplateSelectControl ID="TemplateFriendGroup" runat="server" /> <asp:Label ID="LabelFriendGroup" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>FriendGroupManage</td><td><pec:TemplateSelectControl ID="TemplateFriendGroupManage" runat="server" /> <asp:Label ID="LabelFriendGroupManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Friend</td><td><pec:TemplateSelectControl ID="TemplateFriend" runat="server" /> <asp:Label ID="LabelFriend" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>FriendManage</td><td><pec:TemplateSelectControl ID="TemplateFriendManage" runat="server" /> <asp:Label ID="LabelFriendManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Message</td><td><pec:TemplateSelectControl ID="TemplateMessage" runat="server" /> <asp:Label ID="LabelMessage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>MessageRead</td><td><pec:TemplateSelectControl ID="TemplateMessageRead" runat="server" /> <asp:Label ID="LabelMessageRead" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>MessageManager</td><td><pec:TemplateSelectControl ID="TemplateMessageManager" runat="server" /> <asp:Label ID="LabelMessageManager" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PopupMessageRead</td><td><pec:TemplateSelectControl ID="TemplatePopupMessageRead" runat="server" /> <asp:Label ID="LabelPopupMessageRead" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab3" runat="server" visible="false"><h3>会员点券</h3><table>
            <tr><td>CardList</td><td><pec:TemplateSelectControl ID="TemplateCardList" runat="server" /> <asp:Label ID="LabelCardList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Recharge</td><td><pec:TemplateSelectControl ID="TemplateRecharge" runat="server" /> <asp:Label ID="LabelRecharge" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName1" runat="server" /></td></tr>
            <tr><td>ExchangePoint</td><td><pec:TemplateSelectControl ID="TemplateExchangePoint" runat="server" /> <asp:Label ID="LabelExchangePoint" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ExchangeValidDate</td><td><pec:TemplateSelectControl ID="TemplateExchangeValidDate" runat="server" /> <asp:Label ID="LabelExchangeValidDate" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ValidLog</td><td><pec:TemplateSelectControl ID="TemplateValidLog" runat="server" /> <asp:Label ID="LabelValidLog" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName2" runat="server" /></td></tr>
            <tr><td>ValidLogDetail</td><td><pec:TemplateSelectControl ID="TemplateValidLogDetail" runat="server" /> <asp:Label ID="LabelValidLogDetail" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName3" runat="server" /></td></tr>
            <tr><td>PointLog</td><td><pec:TemplateSelectControl ID="TemplatePointLog" runat="server" /> <asp:Label ID="LabelPointLog" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName4" runat="server" /></td></tr>
            <tr><td>PointLogDetail</td><td><pec:TemplateSelectControl ID="TemplatePointLogDetail" runat="server" /> <asp:Label ID="LabelPointLogDetail" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName5" runat="server" /></td></tr>
            <tr><td>DonatePoint</td><td><pec:TemplateSelectControl ID="TemplateDonatePoint" runat="server" /> <asp:Label ID="LabelDonatePoint" runat="server" ForeColor="Red" /> <pec:ShowPointName ID="ShowPointName6" runat="server" /></td></tr>
            <tr><td>BuyPoint</td><td><pec:TemplateSelectControl ID="TemplateBuyPoint" runat="server" /> <asp:Label ID="Label4" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>UserExpLog</td><td><pec:TemplateSelectControl ID="TemplateUserExpLog" runat="server" /> <asp:Label ID="LabelUserExpLog" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab5" runat="server" visible="false"><h3>会员商店</h3><table>
            <tr><td>NavProduct</td><td><pec:TemplateSelectControl ID="TemplateNavProduct" runat="server" /> <asp:Label ID="LabelNavProduct" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ProductNodeTree</td><td><pec:TemplateSelectControl ID="TemplateProductNodeTree" runat="server" /> <asp:Label ID="LabelProductNodeTree" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Product</td><td><pec:TemplateSelectControl ID="TemplateProduct" runat="server" /> <asp:Label ID="LabelProduct" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ProductManage</td><td><pec:TemplateSelectControl ID="TemplateProductManage" runat="server" /> <asp:Label ID="LabelProductManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderList</td><td><pec:TemplateSelectControl ID="TemplateOrderList" runat="server" /> <asp:Label ID="LabelOrderList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowOrder</td><td><pec:TemplateSelectControl ID="TemplateShowOrder" runat="server" /> <asp:Label ID="LabelShowOrder" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderModify</td><td><pec:TemplateSelectControl ID="TemplateOrderModify" runat="server" /> <asp:Label ID="LabelOrderModify" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CreditsProductOrderList</td><td><pec:TemplateSelectControl ID="TemplateCreditsProductOrderList" runat="server" /> <asp:Label ID="LabelCreditsProductOrderList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowCreditsProductOrder</td><td><pec:TemplateSelectControl ID="TemplateShowCreditsProductOrder" runat="server" /> <asp:Label ID="LabelShowCreditsProductOrder" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AddPayment</td><td><pec:TemplateSelectControl ID="TemplateAddPayment" runat="server" /> <asp:Label ID="LabelAddPayment" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>DownList</td><td><pec:TemplateSelectControl ID="TemplateDownList" runat="server" /> <asp:Label ID="LabelDownList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowDownload</td><td><pec:TemplateSelectControl ID="TemplateShowDownload" runat="server" /> <asp:Label ID="LblShowDownload" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AddressManager</td><td><pec:TemplateSelectControl ID="TemplateAddressManager" runat="server" /> <asp:Label ID="LabelAddressManager" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CouponList</td><td><pec:TemplateSelectControl ID="TemplateCouponList" runat="server" /> <asp:Label ID="LabelCouponList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderFeedback</td><td><pec:TemplateSelectControl ID="TemplateOrderFeedback" runat="server" /> <asp:Label ID="LabelOrderFeedback" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>MergeOrder</td><td><pec:TemplateSelectControl ID="TemplateMergeOrder" runat="server" /> <asp:Label ID="LabelMergeOrder" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Wholesale</td><td><pec:TemplateSelectControl ID="TemplateWholesale" runat="server" /> <asp:Label ID="LabelWholesale" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ComplainList</td><td><pec:TemplateSelectControl ID="TemplateComplainList" runat="server" /> <asp:Label ID="LabelComplainList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Bill</td><td><pec:TemplateSelectControl ID="TemplateBill" runat="server" /> <asp:Label ID="LabelBill" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ConfirmRemittance</td><td><pec:TemplateSelectControl ID="TemplateConfirmRemittance" runat="server" /> <asp:Label ID="Label1" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowProducer</td><td><pec:TemplateSelectControl ID="TemplateShowProducer" runat="server" /> <asp:Label ID="LabelShowProducer" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowProducerList</td><td><pec:TemplateSelectControl ID="TemplateShowProducerList" runat="server" /> <asp:Label ID="LabelShowProducerList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowTrademark</td><td><pec:TemplateSelectControl ID="TemplateShowTrademark" runat="server" /> <asp:Label ID="LabelShowTrademark" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowTrademarkList</td><td><pec:TemplateSelectControl ID="TemplateShowTrademarkList" runat="server" /> <asp:Label ID="LabelShowTrademarkList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowCompare</td><td><pec:TemplateSelectControl ID="TemplateShowCompare" runat="server" /> <asp:Label ID="LabelShowCompare" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OutOfStockLogs</td><td><pec:TemplateSelectControl ID="TemplateOutOfStockLogs" runat="server" /> <asp:Label ID="LabelOutOfStockLogs" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>MailSubscribes</td><td><pec:TemplateSelectControl ID="TemplateMailSubscribes" runat="server" /> <asp:Label ID="LabelMailSubscribes" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AdvancedSearch</td><td><pec:TemplateSelectControl ID="TemplateAdvancedSearch" runat="server" /> <asp:Label ID="LabelAdvancedSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowSearch</td><td><pec:TemplateSelectControl ID="TemplateShowSearch" runat="server" /> <asp:Label ID="LabelShowSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>FavoriteProduct</td><td><pec:TemplateSelectControl ID="TemplateFavoriteProduct" runat="server" /> <asp:Label ID="LabelFavoriteProduct" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BuyList</td><td><pec:TemplateSelectControl ID="TemplateBuyList" runat="server" /> <asp:Label ID="LabelBuyList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BrowseManager</td><td><pec:TemplateSelectControl ID="TemplateBrowseManager" runat="server" /> <asp:Label ID="LabelBrowseManager" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CreditsProductList</td><td><pec:TemplateSelectControl ID="TemplateCreditsProductList" runat="server" /> <asp:Label ID="LabelCreditsProductList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CreditsProductItem</td><td><pec:TemplateSelectControl ID="TemplateCreditsProductItem" runat="server" /> <asp:Label ID="LabelCreditsProductItem" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PromotionProductList</td><td><pec:TemplateSelectControl ID="TemplatePromotionProductList" runat="server" /> <asp:Label ID="LabelPromotionProductList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PromotionProductItem</td><td><pec:TemplateSelectControl ID="TemplatePromotionProductItem" runat="server" /> <asp:Label ID="LabelPromotionProductItem" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab4" runat="server" visible="false"><h3>会员内容</h3><table>
            <tr><td>Content</td><td><pec:TemplateSelectControl ID="TemplateContent" runat="server" /> <asp:Label ID="LabelContent" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>NavContent</td><td><pec:TemplateSelectControl ID="TemplateNavContent" runat="server" /> <asp:Label ID="LabelNavContent" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ContentManage</td><td><pec:TemplateSelectControl ID="TemplateContentManage" runat="server" /> <asp:Label ID="LabelContentManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>NodeTree</td><td><pec:TemplateSelectControl ID="TemplateNodeTree" runat="server" /> <asp:Label ID="LabelNodeTree" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Signin</td><td><pec:TemplateSelectControl ID="TemplateSignin" runat="server" /> <asp:Label ID="LabelSignin" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AnonymousContent</td><td><pec:TemplateSelectControl ID="TemplateAnonymousContent" runat="server" /> <asp:Label ID="Label2" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AnonymousContent2</td><td><pec:TemplateSelectControl ID="TemplateAnonymousContent2" runat="server" /> <asp:Label ID="Label3" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AuthorList</td><td><pec:TemplateSelectControl ID="TemplateAuthorList" runat="server" /> <asp:Label ID="LabelAuthorList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>SourceList</td><td><pec:TemplateSelectControl ID="TemplateSourceList" runat="server" /> <asp:Label ID="LabelSourceList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>KeyWordList</td><td><pec:TemplateSelectControl ID="TemplateKeyWordList" runat="server" /> <asp:Label ID="LabelKeyWordList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>DownServerList</td><td><pec:TemplateSelectControl ID="TemplateDownServerList" runat="server" /> <asp:Label ID="LabelDownServerList" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab6" runat="server" visible="false"><h3>会员中心</h3><table>
            <tr><td>Default</td><td><pec:TemplateSelectControl ID="TemplateDefault" runat="server" /> <asp:Label ID="LabelDefault" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Index</td><td><pec:TemplateSelectControl ID="TemplateIndex" runat="server" /> <asp:Label ID="LabelIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ModifyInfo</td><td><pec:TemplateSelectControl ID="TemplateModifyInfo" runat="server" /> <asp:Label ID="LabelModifyInfo" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Password</td><td><pec:TemplateSelectControl ID="TemplatePassword" runat="server" /> <asp:Label ID="LabelPassword" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PayPassword</td><td><pec:TemplateSelectControl ID="TemplatePayPassword" runat="server" /> <asp:Label ID="LabelPayPassword" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowMySiteKey</td><td><pec:TemplateSelectControl ID="TemplateShowMySiteKey" runat="server" /> <asp:Label ID="LabelShowMySiteKey" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Favorite</td><td><pec:TemplateSelectControl ID="TemplateFavorite" runat="server" /> <asp:Label ID="LabelFavorite" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GetPassword</td><td><pec:TemplateSelectControl ID="TemplateGetPassword" runat="server" /> <asp:Label ID="LabelGetPassword" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegisterPayPassword</td><td><pec:TemplateSelectControl ID="TemplateRegisterPayPassword" runat="server" /> <asp:Label ID="Label5" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>UsersList</td><td><pec:TemplateSelectControl ID="TemplateUsersList" runat="server" /> <asp:Label ID="LabelUsersList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Bankroll</td><td><pec:TemplateSelectControl ID="TemplateBankroll" runat="server" /> <asp:Label ID="LabelBankroll" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PaymentLog</td><td><pec:TemplateSelectControl ID="TemplatePaymentLog" runat="server" /> <asp:Label ID="LabelPaymentLog" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab7" runat="server" visible="false"><h3>在线支付</h3><table>
            <tr><td>SelectPayPlatform</td><td><pec:TemplateSelectControl ID="TemplateSelectPayPlatform" runat="server" /> <asp:Label ID="LabelSelectPayPlatform" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PayOnline</td><td><pec:TemplateSelectControl ID="TemplatePayOnline" runat="server" /> <asp:Label ID="LabelPayOnline" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PayOnlineStep</td><td><pec:TemplateSelectControl ID="TemplatePayOnlineStep" runat="server" /> <asp:Label ID="LabelPayOnlineStep" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Alipay_UserReturn</td><td><pec:TemplateSelectControl ID="TemplateAlipay_UserReturn" runat="server" /> <asp:Label ID="LabelAlipay_UserReturn" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab8" runat="server" visible="false"><h3>评论、RSS和WAP</h3><table>
            <tr><td>CommentManage</td><td><pec:TemplateSelectControl ID="TemplateCommentManage" runat="server" /> <asp:Label ID="LabelCommentManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CommentModify</td><td><pec:TemplateSelectControl ID="TemplateCommentModify" runat="server" /> <asp:Label ID="LabelCommentModify" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CommentTree</td><td><pec:TemplateSelectControl ID="TemplateCommentTree" runat="server" /> <asp:Label ID="LabelCommentTree" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>AddComment</td><td><pec:TemplateSelectControl ID="TemplateAddComment" runat="server" /> <asp:Label ID="LabelAddComment" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CommentPKZoneManage</td><td><pec:TemplateSelectControl ID="TemplateCommentPKZoneManage" runat="server" /> <asp:Label ID="LabelCommentPKZoneManage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CommentExcerpt</td><td><pec:TemplateSelectControl ID="TemplateCommentExcerpt" runat="server" /> <asp:Label ID="LabelCommentExcerpt" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RssIndex</td><td><pec:TemplateSelectControl ID="TemplateRssIndex" runat="server" /> <asp:Label ID="LabelRssIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>WapIndex</td><td><pec:TemplateSelectControl ID="TemplateWapIndex" runat="server" /> <asp:Label ID="LabelWapIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>WapItem</td><td><pec:TemplateSelectControl ID="TemplateWapItem" runat="server" /> <asp:Label ID="LabelWapItem" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab9" runat="server" visible="false"><h3>人才招聘</h3><table>
            <tr><td>RecruitmentIndex</td><td><pec:TemplateSelectControl ID="TemplateRecruitmentIndex" runat="server" /> <asp:Label ID="LabelRecruitmentIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GuestResume</td><td><pec:TemplateSelectControl ID="TemplateGuestResume" runat="server" /> <asp:Label ID="LabelGuestResume" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Jobdetails</td><td><pec:TemplateSelectControl ID="TemplateJobdetails" runat="server" /> <asp:Label ID="LabelJobdetails" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Organizationdetails</td><td><pec:TemplateSelectControl ID="TemplateOrganizationdetails" runat="server" /> <asp:Label ID="LabelOrganizationdetails" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>JobSearch</td><td><pec:TemplateSelectControl ID="TemplateJobSearch" runat="server" /> <asp:Label ID="LabelJobSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Resume</td><td><pec:TemplateSelectControl ID="TemplateResume" runat="server" /> <asp:Label ID="LabelResume" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ResumeView</td><td><pec:TemplateSelectControl ID="TemplateResumeView" runat="server" /> <asp:Label ID="LabelResumeView" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>JobShow</td><td><pec:TemplateSelectControl ID="TemplateJobShow" runat="server" /> <asp:Label ID="LabelJobShow" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>UserJob</td><td><pec:TemplateSelectControl ID="TemplateUserJob" runat="server" /> <asp:Label ID="LabelUserJob" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrganizationView</td><td><pec:TemplateSelectControl ID="TemplateOrganizationView" runat="server" /> <asp:Label ID="LabelOrganizationView" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab10" runat="server" visible="false"><h3>问答</h3><table>
            <tr><td>QAIndex</td><td><pec:TemplateSelectControl ID="TemplateQAIndex" runat="server" /> <asp:Label ID="LabQAIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAQuestionList</td><td><pec:TemplateSelectControl ID="TemplateQAQuestionList" runat="server" /> <asp:Label ID="LabQAQuestionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QASolveQuestionList</td><td><pec:TemplateSelectControl ID="TemplateQASolveQuestionList" runat="server" /> <asp:Label ID="LabQASolveQuestionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAHighMarkQuestionList</td><td><pec:TemplateSelectControl ID="TemplateQAHighMarkQuestionList" runat="server" /> <asp:Label ID="LabQAHighMarkQuestionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QANoAnswerQuestionList</td><td><pec:TemplateSelectControl ID="TemplateQANoAnswerQuestionList" runat="server" /> <asp:Label ID="LabQANoAnswerQuestionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAEliteQuestionList</td><td><pec:TemplateSelectControl ID="TemplateQAEliteQuestionList" runat="server" /> <asp:Label ID="LabQAEliteQuestionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAQuestion</td><td><pec:TemplateSelectControl ID="TemplateQAQuestion" runat="server" /> <asp:Label ID="LabQAQuestion" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAShowQuestion</td><td><pec:TemplateSelectControl ID="TemplateQAShowQuestion" runat="server" /> <asp:Label ID="LabQAShowQuestion" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAMyQuestion</td><td><pec:TemplateSelectControl ID="TemplateQAMyQuestion" runat="server" /> <asp:Label ID="LabQAMyQuestion" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAMyAnswer</td><td><pec:TemplateSelectControl ID="TemplateQAMyAnswer" runat="server" /> <asp:Label ID="LabQAMyAnswer" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAMyIntegral</td><td><pec:TemplateSelectControl ID="TemplateQAMyIntegral" runat="server" /> <asp:Label ID="LabQAMyIntegral" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAMyComment</td><td><pec:TemplateSelectControl ID="TemplateQAMyComment" runat="server" /> <asp:Label ID="LabQAMyComment" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAModifyComment</td><td><pec:TemplateSelectControl ID="TemplateQAModifyComment" runat="server" /> <asp:Label ID="LabQAModifyComment" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QACommentList</td><td><pec:TemplateSelectControl ID="TemplateQACommentList" runat="server" /> <asp:Label ID="LabQACommentList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAShowMessage</td><td><pec:TemplateSelectControl ID="TemplateQAShowMessage" runat="server" /> <asp:Label ID="LabQAShowMessage" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Help</td><td><pec:TemplateSelectControl ID="TemplateHelp" runat="server" /> <asp:Label ID="Label6" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>QAPointList</td><td><pec:TemplateSelectControl ID="TemplateQAPointList" runat="server" /> <asp:Label ID="Label7" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab11" runat="server" visible="false"><h3>政府信息公开</h3><table>
            <tr><td>GVIndex</td><td><pec:TemplateSelectControl ID="TemplateGVIndex" runat="server" /> <asp:Label ID="Label8" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVPublicInfoList</td><td><pec:TemplateSelectControl ID="TemplateGVPublicInfoList" runat="server" /> <asp:Label ID="Label9" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVPublicInfoShow</td><td><pec:TemplateSelectControl ID="TemplateGVPublicInfoShow" runat="server" /> <asp:Label ID="Label10" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVDepartment</td><td><pec:TemplateSelectControl ID="TemplateGVDepartment" runat="server" /> <asp:Label ID="Label11" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVSearch</td><td><pec:TemplateSelectControl ID="TemplateGVSearch" runat="server" /> <asp:Label ID="Label15" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVApplyForm</td><td><pec:TemplateSelectControl ID="TemplateGVApplyForm" runat="server" /> <asp:Label ID="Label12" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVApplyFormQuery</td><td><pec:TemplateSelectControl ID="TemplateGVApplyFormQuery" runat="server" /> <asp:Label ID="Label13" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVReplyInfo</td><td><pec:TemplateSelectControl ID="TemplateGVReplyInfo" runat="server" /> <asp:Label ID="Label16" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVGuide</td><td><pec:TemplateSelectControl ID="TemplateGVGuide" runat="server" /> <asp:Label ID="Label14" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab12" runat="server" visible="false"><h3>推广</h3><table>
            <tr><td>PromotionProduct</td><td><pec:TemplateSelectControl ID="TemplatePromotionProduct" runat="server" /> <asp:Label ID="LabelPromotionProduct" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PromotionShow</td><td><pec:TemplateSelectControl ID="TemplatePromotionShow" runat="server" /> <asp:Label ID="LabelPromotionShow" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>PromotionOrder</td><td><pec:TemplateSelectControl ID="TemplatePromotionOrder" runat="server" /> <asp:Label ID="LabelPromotionOrder" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>OrderItem</td><td><pec:TemplateSelectControl ID="TemplateOrderItem" runat="server" /> <asp:Label ID="LabelOrderItem" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CommissionDetail</td><td><pec:TemplateSelectControl ID="TemplateCommissionDetail" runat="server" /> <asp:Label ID="LabelCommissionDetail" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ApplyGatheringLog</td><td><pec:TemplateSelectControl ID="TemplateApplyGatheringLog" runat="server" /> <asp:Label ID="LabelApplyGatheringLog" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GatheringDetail</td><td><pec:TemplateSelectControl ID="TemplateGatheringDetail" runat="server" /> <asp:Label ID="LabelGatheringDetail" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ApplyGathering</td><td><pec:TemplateSelectControl ID="TemplateApplyGathering" runat="server" /> <asp:Label ID="LabelApplyGathering" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>Account</td><td><pec:TemplateSelectControl ID="TemplateAccount" runat="server" /> <asp:Label ID="LabelAccount" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegisterPromotionQuery</td><td><pec:TemplateSelectControl ID="TemplateRegisterPromotionQuery" runat="server" /> <asp:Label ID="LabelRegisterPromotionQuery" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>UserPromotion</td><td><pec:TemplateSelectControl ID="TemplateUserPromotion" runat="server" /> <asp:Label ID="LabelUserPromotion" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>RegisterCommissionDetail</td><td><pec:TemplateSelectControl ID="TemplateRegisterCommissionDetail" runat="server" /> <asp:Label ID="LabelRegisterCommissionDetail" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab13" runat="server" visible="false"><h3>政务信箱和在线访谈</h3><table>
            <tr><td>GVLetterIndex</td><td><pec:TemplateSelectControl ID="TemplateGVLetterIndex" runat="server" /> <asp:Label ID="Label18" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterList</td><td><pec:TemplateSelectControl ID="TemplateGVLetterList" runat="server" /> <asp:Label ID="Label21" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterView</td><td><pec:TemplateSelectControl ID="TemplateGVLetterView" runat="server" /> <asp:Label ID="Label22" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterWriter</td><td><pec:TemplateSelectControl ID="TemplateGVLetterWriter" runat="server" /> <asp:Label ID="Label17" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterQuery</td><td><pec:TemplateSelectControl ID="TemplateGVLetterQuery" runat="server" /> <asp:Label ID="Label19" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterResult</td><td><pec:TemplateSelectControl ID="TemplateGVLetterResult" runat="server" /> <asp:Label ID="Label20" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVLetterHelp</td><td><pec:TemplateSelectControl ID="TemplateGVLetterHelp" runat="server" /> <asp:Label ID="Label23" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewIndex</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewIndex" runat="server" /> <asp:Label ID="LabInterviewIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterview</td><td><pec:TemplateSelectControl ID="TemplateGVInterview" runat="server" /> <asp:Label ID="LabGVInterview" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewList</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewList" runat="server" /> <asp:Label ID="LabGVInterviewList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewAbstract</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewAbstract" runat="server" /> <asp:Label ID="LabAbstract" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewInformation</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewInformation" runat="server" /> <asp:Label ID="LabInformation" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewDetail</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewDetail" runat="server" /> <asp:Label ID="LabDetail" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewDetailList</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewDetailList" runat="server" /> <asp:Label ID="LabDetailList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewPicture</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewPicture" runat="server" /> <asp:Label ID="LabPicture" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVInterviewQuestion</td><td><pec:TemplateSelectControl ID="TemplateGVInterviewQuestion" runat="server" /> <asp:Label ID="LabQuestion" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GVQuestionList</td><td><pec:TemplateSelectControl ID="TemplateGVQuestionList" runat="server" /> <asp:Label ID="LabGVQuestionList" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab14" runat="server" visible="false"><h3>建议提案</h3><table>
            <tr><td>GovProposal</td><td><pec:TemplateSelectControl ID="TemplateGovProposal" runat="server" /> <asp:Label ID="Label24" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GovProposalManage</td><td><pec:TemplateSelectControl ID="TemplateGovProposalManage" runat="server" /> <asp:Label ID="Label25" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GovEvaluationManage</td><td><pec:TemplateSelectControl ID="TemplateGovEvaluationManage" runat="server" /> <asp:Label ID="Label26" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>SupervisionList</td><td><pec:TemplateSelectControl ID="TemplateSupervisionList" runat="server" /> <asp:Label ID="LabelSupervisionList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>SupervisionContent</td><td><pec:TemplateSelectControl ID="TemplateSupervisionContent" runat="server" /> <asp:Label ID="LabelSupervisionContent" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>SupervisionIndex</td><td><pec:TemplateSelectControl ID="TemplateSupervisionIndex" runat="server" /> <asp:Label ID="LabelSupervisionIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>GovProposalEvaluation</td><td><pec:TemplateSelectControl ID="TemplateGovProposalEvaluation" runat="server" /> <asp:Label ID="LabGovProposalEvaluation" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab15" runat="server" visible="false"><h3>博客</h3><table>
            <tr><td>BlogIndex</td><td><pec:TemplateSelectControl ID="TemplateBlogIndex" runat="server" /> <asp:Label ID="LabelBlogIndex" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogCategory</td><td><pec:TemplateSelectControl ID="TemplateBlogCategory" runat="server" /> <asp:Label ID="LabelBlogCategory" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogElite</td><td><pec:TemplateSelectControl ID="TemplateBlogElite" runat="server" /> <asp:Label ID="LabelBlogElite" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogRank</td><td><pec:TemplateSelectControl ID="TemplateBlogRank" runat="server" /> <asp:Label ID="LabelBlogRank" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogSearch</td><td><pec:TemplateSelectControl ID="TemplateBlogSearch" runat="server" /> <asp:Label ID="LabelBlogSearch" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogPhotoLogRank</td><td><pec:TemplateSelectControl ID="TemplateBlogPhotoLogRank" runat="server" /> <asp:Label ID="LabelBlogPhotoLogRank" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogNewBlog</td><td><pec:TemplateSelectControl ID="TemplateBlogNewBlog" runat="server" /> <asp:Label ID="LabelBlogNewBlog" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogEliteBlog</td><td><pec:TemplateSelectControl ID="TemplateBlogEliteBlog" runat="server" /> <asp:Label ID="LabelBlogEliteBlog" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogSuccess</td><td><pec:TemplateSelectControl ID="TemplateBlogSuccess" runat="server" /> <asp:Label ID="LabelBlogSuccess" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>BlogError</td><td><pec:TemplateSelectControl ID="TemplateBlogError" runat="server" /> <asp:Label ID="LabelBlogError" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <div id="Tab16" runat="server" visible="false"><h3>教育</h3><table>
            <tr><td>SignUp</td><td><pec:TemplateSelectControl ID="TemplateSignUp" runat="server" /> <asp:Label ID="LabSignUp" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>CourseList</td><td><pec:TemplateSelectControl ID="TemplateCourseList" runat="server" /> <asp:Label ID="LabCourseList" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ShowCourse</td><td><pec:TemplateSelectControl ID="TemplateShowCourse" runat="server" /> <asp:Label ID="LabCourse" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ScheduleMain</td><td><pec:TemplateSelectControl ID="TemplateScheduleMain" runat="server" /> <asp:Label ID="LabelScheduleMain" runat="server" ForeColor="Red" /></td></tr>
            <tr><td>ScoreQuery</td><td><pec:TemplateSelectControl ID="TemplateScoreQuery" runat="server" /> <asp:Label ID="LabelScoreQuery" runat="server" ForeColor="Red" /></td></tr>
        </table></div>
    <p><asp:Button ID="BtnSubmit" runat="server" Text="保存设置" OnClick="BtnSubmit_Click" /></p>
</asp:Content>
