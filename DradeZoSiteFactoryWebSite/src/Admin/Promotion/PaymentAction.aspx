<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Promotion.PaymentAction" %>
<%@ Register TagPrefix="uc" TagName="FloatingDialog" Src="~/Controls/FloatingDialog.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>支付推广佣金</title>
    <script type="text/javascript">
        // 所选佣金之和：把列表里选中的记录ID送到 Ajax.aspx，由它按记录计算；typeId 1 为订单佣金，2 为注册佣金
        function GetSum(typeId) {
            var list = document.getElementById(typeId == '1' ? '<%= LstCommissionDetail.ClientID %>' : '<%= LstRegisterCommission.ClientID %>');
            var ids = [];
            for (var i = 0; i < list.options.length; i++) {
                if (list.options[i].selected) { ids.push(list.options[i].value); }
            }
            var request = new XMLHttpRequest();
            request.open('POST', 'Ajax.aspx', true);
            request.onreadystatechange = function () {
                if (request.readyState != 4 || request.status != 200 || !request.responseXML) { return; }
                var sum = request.responseXML.getElementsByTagName('sum')[0].firstChild.nodeValue;
                document.getElementById(typeId == '1' ? 'SumCommission' : 'SumRegister').innerHTML = sum;
                document.getElementById('SumTotal').innerHTML = request.responseXML.getElementsByTagName('totalsum')[0].firstChild.nodeValue;
            };
            request.send('<root><type>Promotion</type><id>' + ids.join(',') + '</id><typeid>' + typeId + '</typeid><shop>'
                + document.getElementById('SumCommission').innerHTML + '</shop><users>' + document.getElementById('SumRegister').innerHTML + '</users></root>');
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SmCategory" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <p>推广会员：<asp:TextBox ID="TxtUserName" runat="server" AutoPostBack="true" OnTextChanged="TxtUserName_TextChanged" />
            <pe:RequiredFieldValidator ID="ValrBankShortName" runat="server" ControlToValidate="TxtUserName" Display="Dynamic" ErrorMessage="请输入推广会员的用户名！" />
            <uc:FloatingDialog ID="FdSelectUser" runat="server" Name="选择会员" Title="选择会员" ShowType="1" Width="500" Height="400" /></p>
        <asp:Panel ID="PnlShow" runat="server" Visible="false">
            <p>申请时间：<pec:ExtendedLabel ID="ELblTime" runat="server" /></p>
            <p>申请金额：<pec:ExtendedLabel ID="ELblAmount" runat="server" /></p>
            <p>当前余额：<pec:ExtendedLabel ID="ELbBalance" runat="server" /></p>
        </asp:Panel>
        <p><asp:Button ID="BtnAllSearch" runat="server" Text="所有未结算的佣金" CausesValidation="false" OnClick="BtnAllSearch_Click" />
            从 <pe:DatePicker ID="DpkBeginDate" runat="server" /> 到 <pe:DatePicker ID="DpkEndDate" runat="server" />
            <asp:Button ID="BtnSearch" runat="server" Text="按时间查找" CausesValidation="false" OnClick="BtnSearch_Click" /></p>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Panel ID="pnl" runat="server"><asp:Label ID="LblShopList" runat="server" Text="店铺返点" /></asp:Panel>
                <p>注册佣金（已审核、未结算）：<br />
                    <asp:ListBox ID="LstRegisterCommission" runat="server" SelectionMode="Multiple" Rows="6" onchange="GetSum('2')" /><br />
                    <a href="javascript:SelectUserAll()">全选</a> <a href="javascript:UnSelectUserAll()">全不选</a> 所选合计：<span id="SumRegister">0.00</span></p>
                <asp:Panel ID="PnlShop" runat="server"><asp:Label ID="LblShop" runat="server" Text="店铺" /></asp:Panel>
                <p style="<%= ShopDisplay %>"></p>
                <p>订单佣金（未结算）：<br />
                    <asp:ListBox ID="LstCommissionDetail" runat="server" SelectionMode="Multiple" Rows="6" onchange="GetSum('1')" /><br />
                    <a href="javascript:SelectAll()">全选</a> <a href="javascript:UnSelectAll()">全不选</a> 所选合计：<span id="SumCommission">0.00</span></p>
                <p>支付金额合计：<span id="SumTotal">0.00</span>元</p>
                <p><asp:Button ID="BtnUpdate" runat="server" Text="审核通过" OnClick="BtnUpdate_Click" />
                    <asp:Button ID="BtnNoPass" runat="server" Text="拒绝" CausesValidation="false" OnClick="BtnNoPass_Click" />
                    <asp:Button ID="BtnComeBack" runat="server" Text="返回" CausesValidation="false" OnClick="BtnComeBack_Click" /></p>
                <ul>
                    <pec:ExtendedLiteral ID="LtrCommissionDetail" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkCommissionDetail" runat="server" CommandArgument="0" CausesValidation="false" OnClick="ShowBookmarks">佣金记录</asp:LinkButton></li>
                    <pec:ExtendedLiteral ID="LtrGatheringDetail" runat="server" BeginTag="<li " />><asp:LinkButton ID="LinkGatheringDetail" runat="server" CommandArgument="1" CausesValidation="false" OnClick="ShowBookmarks">提款记录</asp:LinkButton></li>
                </ul>
                <pe:ExtendedGridView ID="EgvCommissionDetail" runat="server" DataSourceID="OdsCommissionDetail" AutoGenerateColumns="false" AllowPaging="true"
                    PageSize="10" EmptyDataText="没有佣金记录">
                    <Columns>
                        <asp:BoundField HeaderText="订单ID" DataField="OrderID" />
                        <asp:BoundField HeaderText="每件佣金" DataField="Commission" DataFormatString="{0:0.00}" />
                        <asp:BoundField HeaderText="数量" DataField="Amount" />
                        <asp:BoundField HeaderText="时间" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                        <asp:TemplateField HeaderText="状态">
                            <ItemTemplate><%# (int)Eval("GatheringID") == 0 ? "未结算" : "已结算" %></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
                <asp:ObjectDataSource ID="OdsCommissionDetail" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.CommissionDetailManage"
                    SelectMethod="GetCommissionInfoListByUserName" SelectCountMethod="TotalOfCommissionDetailInfo" EnablePaging="true"
                    StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
                    <SelectParameters>
                        <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                        <asp:ControlParameter Name="stateType" ControlID="HdnStateType" PropertyName="Value" Type="Int32" DefaultValue="0" />
                    </SelectParameters>
                </asp:ObjectDataSource>
                <pe:ExtendedGridView ID="EgvGatheringDetail" runat="server" DataSourceID="OdsGatheringDetail" AutoGenerateColumns="false" AllowPaging="true"
                    PageSize="10" Visible="false" EmptyDataText="没有提款记录">
                    <Columns>
                        <asp:BoundField HeaderText="ID" DataField="ID" />
                        <asp:BoundField HeaderText="申请金额" DataField="Amount" DataFormatString="{0:0.00}" />
                        <asp:BoundField HeaderText="支付金额" DataField="RealityAmount" DataFormatString="{0:0.00}" />
                        <asp:BoundField HeaderText="申请时间" DataField="CreateTime" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
                        <asp:TemplateField HeaderText="状态">
                            <ItemTemplate><%# DradeZo.SiteFactory.Bll.Promotion.ApplyGathering.GetState((int)Eval("State")) %></ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </pe:ExtendedGridView>
                <asp:ObjectDataSource ID="OdsGatheringDetail" runat="server" TypeName="DradeZo.SiteFactory.Bll.Promotion.ApplyGathering"
                    SelectMethod="GetApplyGatheringInfoList" SelectCountMethod="GetTotalOfApplyGatheringByTime" EnablePaging="true"
                    StartRowIndexParameterName="startRowIndexId" MaximumRowsParameterName="maxNumberRows">
                    <SelectParameters>
                        <asp:ControlParameter Name="userName" ControlID="HdnUserName" PropertyName="Value" DefaultValue="" ConvertEmptyStringToNull="false" />
                        <asp:ControlParameter Name="state" ControlID="HdnState" PropertyName="Value" DefaultValue="2" />
                        <asp:Parameter Name="startDate" Type="DateTime" DefaultValue="0001-01-01" />
                        <asp:Parameter Name="endDate" Type="DateTime" DefaultValue="0001-01-01" />
                    </SelectParameters>
                </asp:ObjectDataSource>
            </ContentTemplate>
        </asp:UpdatePanel>
        <asp:HiddenField ID="HdnUserName" runat="server" />
        <asp:HiddenField ID="HdnState" runat="server" Value="2" />
        <asp:HiddenField ID="HdnStateType" runat="server" Value="0" />
    </form>
</body>
</html>
