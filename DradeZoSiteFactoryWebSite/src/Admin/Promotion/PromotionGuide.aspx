<%@ Page Language="C#" MasterPageFile="~/Admin/GuideMaster.Master" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PromotionGuide" Title="推广商品" %>
<asp:Content ID="Title" ContentPlaceHolderID="CphTitle" runat="server">推广商品</asp:Content>
<asp:Content ID="SubMenu" ContentPlaceHolderID="CphSubMenu" runat="server">
    <script type="text/javascript">
        function OpenPromotion(listType, keyWord) {
            window.open('PromotionProduct.aspx?ListType=' + listType + '&KeyWord=' + encodeURIComponent(keyWord), 'main_right');
        }
        function Range(from, to) {
            return document.getElementById(from).value + '$$$' + document.getElementById(to).value;
        }
    </script>
    <ul>
        <li><a href="PromotionProduct.aspx" target="main_right">所有推广商品</a></li>
        <li><a href="PromotionProduct.aspx?ListType=10" target="main_right">百分比佣金：由大到小</a></li>
        <li><a href="PromotionProduct.aspx?ListType=11" target="main_right">百分比佣金：由小到大</a></li>
        <li><a href="PromotionProduct.aspx?ListType=12" target="main_right">固定佣金：由大到小</a></li>
        <li><a href="PromotionProduct.aspx?ListType=13" target="main_right">固定佣金：由小到大</a></li>
    </ul>
    商品名称：<asp:TextBox ID="TxtKeyWord" runat="server" Columns="12" />
    <input type="button" value="搜索" onclick="OpenPromotion(1, document.getElementById('<%= TxtKeyWord.ClientID %>').value);" /><br />
    固定佣金：<asp:TextBox ID="TxtCommission1" runat="server" Columns="4" /> 到 <asp:TextBox ID="TxtCommission2" runat="server" Columns="4" />元
    <input type="button" value="搜索" onclick="OpenPromotion(2, Range('<%= TxtCommission1.ClientID %>', '<%= TxtCommission2.ClientID %>'));" /><br />
    佣金百分比：<asp:TextBox ID="TxtCommission3" runat="server" Columns="4" /> 到 <asp:TextBox ID="TxtCommission4" runat="server" Columns="4" />%
    <input type="button" value="搜索" onclick="OpenPromotion(3, Range('<%= TxtCommission3.ClientID %>', '<%= TxtCommission4.ClientID %>'));" />
</asp:Content>
