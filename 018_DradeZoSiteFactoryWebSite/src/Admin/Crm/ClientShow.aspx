<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户信息</title>
    <script type="text/javascript">
        function ShowHistory(id) { var arg = id; var context = id; <%= m_HistoryItemsCallServer %>; }
        function ShowHistory_onSuccess(result, context) {
            var items = eval(result), html = '';
            for (var i = 0; i < items.length; i++) { html += '<li>' + items[i].FieldName + '：' + items[i].OldValue + ' → ' + items[i].NewValue + '</li>'; }
            document.getElementById('History' + context).innerHTML = html;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="SMClientShow" runat="server" />
        <asp:HiddenField ID="HdnClientType" runat="server" />
        <asp:HiddenField ID="HdnClientId" runat="server" />
        <h4>基本信息</h4>
        <table>
            <tr><td>客户名称：</td><td><asp:Label ID="LblClientName" runat="server" /></td><td>客户编号：</td><td><asp:Label ID="LblClientNum" runat="server" /></td></tr>
            <tr><td>助记名称：</td><td><asp:Label ID="LblShortedForm" runat="server" /></td><td>上级客户：</td><td><asp:Label ID="LblParenter" runat="server" /></td></tr>
            <tr><td>客户类别：</td><td><asp:Label ID="LblClientType" runat="server" /></td><td>所有者：</td><td><asp:Label ID="LblOwner" runat="server" /></td></tr>
            <tr><td>市场区域：</td><td><asp:Label ID="LblArea" runat="server" /></td><td>客户行业：</td><td><asp:Label ID="LblClientField" runat="server" /></td></tr>
            <tr><td>价值评估：</td><td><asp:Label ID="LblValueLevel" runat="server" /></td><td>信用等级：</td><td><asp:Label ID="LblCreditLevel" runat="server" /></td></tr>
            <tr><td>重要程度：</td><td><asp:Label ID="LblImportance" runat="server" /></td><td>关系等级：</td><td><asp:Label ID="LblConnectionLevel" runat="server" /></td></tr>
            <tr><td>客户来源：</td><td><asp:Label ID="LblSourceType" runat="server" /></td><td>客户阶段：</td><td><asp:Label ID="LblPhaseType" runat="server" /></td></tr>
            <tr><td>客户组别：</td><td><asp:Label ID="LblGroupID" runat="server" /></td><td>服务积分：</td><td><asp:Label ID="LblServerPoint" runat="server" /></td></tr>
            <tr><td>创建时间：</td><td><asp:Label ID="LblCreateTime" runat="server" /></td><td>更新时间：</td><td><asp:Label ID="LblUpdateTime" runat="server" /></td></tr>
            <tr><td>地区：</td><td colspan="3"><asp:Label ID="LblCountry" runat="server" /> <asp:Label ID="LblProvince" runat="server" /> <asp:Label ID="LblCity" runat="server" />
                <asp:Label ID="LblAddress" runat="server" /> <asp:Label ID="LblZipCode" runat="server" /></td></tr>
            <tr><td>备注：</td><td colspan="3"><asp:Label ID="LblRemark" runat="server" /></td></tr>
        </table>
        <div style="<%= IsShow(0) %>">
            <h4>企业资料</h4>
            <table>
                <tr><td>电话：</td><td><asp:Label ID="LblPhone" runat="server" /></td><td>传真：</td><td><asp:Label ID="LblFax1" runat="server" /></td></tr>
                <tr><td>开户银行：</td><td><asp:Label ID="LblBankOfDeposit" runat="server" /></td><td>银行账户：</td><td><asp:Label ID="LblBankAccount" runat="server" /></td></tr>
                <tr><td>税号：</td><td><asp:Label ID="LblTaxNum" runat="server" /></td><td>网址：</td><td><asp:Label ID="LblHomepage1" runat="server" /></td></tr>
                <tr><td>行业地位：</td><td><asp:Label ID="LblStatusInField" runat="server" /></td><td>公司规模：</td><td><asp:Label ID="LblCompanySize" runat="server" /></td></tr>
                <tr><td>业务范围：</td><td><asp:Label ID="LblBusinessScope" runat="server" /></td><td>年销售额：</td><td><asp:Label ID="LblAnnualSales" runat="server" /></td></tr>
                <tr><td>经营状态：</td><td><asp:Label ID="LblManagementForms" runat="server" /></td><td>注册资本：</td><td><asp:Label ID="LblRegisteredCapital" runat="server" /></td></tr>
                <asp:Repeater ID="RptCompany" runat="server" OnItemDataBound="RptCompany_ItemDataBound">
                    <ItemTemplate><tr><td><%# Eval("FieldAlias") %>：</td><td colspan="3"><asp:Literal ID="litCompanyText" runat="server" /></td></tr></ItemTemplate>
                </asp:Repeater>
            </table>
        </div>
        <div style="<%= IsShow(1) %>">
            <h4>个人资料</h4>
            <table>
                <tr><td>办公电话：</td><td><asp:Label ID="LblOfficePhone" runat="server" /></td><td>住宅电话：</td><td><asp:Label ID="LblHomePhone" runat="server" /></td></tr>
                <tr><td>移动电话：</td><td><asp:Label ID="LblMobile" runat="server" /></td><td>传真：</td><td><asp:Label ID="LblFax2" runat="server" /></td></tr>
                <tr><td>小灵通：</td><td><asp:Label ID="LblPHS" runat="server" /></td><td>个人主页：</td><td><asp:Label ID="LblHomepage2" runat="server" /></td></tr>
                <tr><td>Email：</td><td><asp:Label ID="LblEmail" runat="server" /></td><td>QQ：</td><td><asp:Label ID="LblQQ" runat="server" /></td></tr>
                <tr><td>MSN：</td><td><asp:Label ID="LblMSN" runat="server" /></td><td>ICQ：</td><td><asp:Label ID="LblICQ" runat="server" /></td></tr>
                <tr><td>雅虎通：</td><td><asp:Label ID="LblYahoo" runat="server" /></td><td>UC：</td><td><asp:Label ID="LblUC" runat="server" /></td></tr>
                <tr><td>AIM：</td><td><asp:Label ID="LblAim" runat="server" /></td><td>单位名称：</td><td><asp:Label ID="LblCompany" runat="server" /></td></tr>
                <tr><td>所属部门：</td><td><asp:Label ID="LblDepartment" runat="server" /></td><td>职务：</td><td><asp:Label ID="LblPosition" runat="server" /></td></tr>
                <tr><td>负责业务：</td><td><asp:Label ID="LblOperation" runat="server" /></td><td>称谓：</td><td><asp:Label ID="LblTitle" runat="server" /></td></tr>
                <tr><td>单位地址：</td><td><asp:Label ID="LblCompanyAddress" runat="server" /></td><td>出生日期：</td><td><asp:Label ID="LblBirthday" runat="server" /></td></tr>
                <tr><td>证件号码：</td><td><asp:Label ID="LblIDCard" runat="server" /></td><td>籍贯：</td><td><asp:Label ID="LblNativePlace" runat="server" /></td></tr>
                <tr><td>民族：</td><td><asp:Label ID="LblNation" runat="server" /></td><td>性别：</td><td><asp:Label ID="LblSex" runat="server" /></td></tr>
                <tr><td>婚姻状况：</td><td><asp:Label ID="LblMarriage" runat="server" /></td><td>学历：</td><td><asp:Label ID="LblEducation" runat="server" /></td></tr>
                <tr><td>毕业学校：</td><td><asp:Label ID="LblGraduateFrom" runat="server" /></td><td>收入：</td><td><asp:Label ID="LblIncome" runat="server" /></td></tr>
                <tr><td>生活爱好：</td><td><asp:Label ID="LblInterestsOfLife" runat="server" /></td><td>文化爱好：</td><td><asp:Label ID="LblInterestsOfCulture" runat="server" /></td></tr>
                <tr><td>娱乐休闲：</td><td><asp:Label ID="LblInterestsOfAmusement" runat="server" /></td><td>体育运动：</td><td><asp:Label ID="LblInterestsOfSport" runat="server" /></td></tr>
                <tr><td>其他爱好：</td><td><asp:Label ID="LblInterestsOfOther" runat="server" /></td><td>家庭情况：</td><td><asp:Label ID="LblFamily" runat="server" /></td></tr>
                <asp:Repeater ID="RptUser" runat="server" OnItemDataBound="RptUser_ItemDataBound">
                    <ItemTemplate><tr><td><%# Eval("FieldAlias") %>：</td><td colspan="3"><asp:Literal ID="litUserText" runat="server" /></td></tr></ItemTemplate>
                </asp:Repeater>
            </table>
        </div>
        <p>
            <pec:ExtendedButton ID="BtnModify" runat="server" Text="修改客户" Enabled="false" OnClick="BtnModify_Click" />
            <pec:ExtendedButton ID="BtnAddContacter" runat="server" Text="添加联系人" />
            <pec:ExtendedButton ID="BtnAddClientAnnal" runat="server" Text="添加联系记录" />
            <pec:ExtendedButton ID="BtnAddService" runat="server" Text="添加服务记录" />
            <pec:ExtendedButton ID="BtnAddRemindItem" runat="server" Text="添加提醒" />
            <pec:ExtendedButton ID="BtnAddComplain" runat="server" Text="添加投诉" />
            <pec:ExtendedButton ID="BtnAddRemit" runat="server" Text="客户打款" />
            <pec:ExtendedButton ID="BtnAddPayment" runat="server" Text="客户付款" />
            <pec:ExtendedButton ID="BtnAddIncome" runat="server" Text="客户收款" />
            <pec:ExtendedButton ID="BtnOrderAdd" runat="server" Text="添加订单" OnClick="BtnOrderAdd_Click" />
            <pec:ExtendedButton ID="BtnCreditProductOrderAdd" runat="server" Text="添加积分兑换订单" OnClick="BtnCreditProductOrderAdd_Click" />
            <asp:Button ID="BtnToUser" runat="server" Text="查看会员" OnClick="BtnToUser_Click" />
            <pec:ExtendedButton ID="BtnDelClient" runat="server" Text="删除客户" OnClick="BtnDelClient_Click" />
        </p>
        <table>
            <tr>
                <td id="InfoTabTitle0" runat="server">联系人</td><td id="InfoTabTitle1" runat="server">会员</td><td id="InfoTabTitle2" runat="server">订单</td>
                <td id="InfoTabTitle3" runat="server">资金明细</td><td id="InfoTabTitle4" runat="server">发票</td><td id="InfoTabTitle5" runat="server">服务记录</td>
                <td id="InfoTabTitle6" runat="server">投诉记录</td><td id="InfoTabTitle7" runat="server">联系记录</td><td id="InfoTabTitle8" runat="server">提醒事项</td>
                <td id="InfoTabTitle9" runat="server">交互历程</td><td id="InfoNull" runat="server"></td>
            </tr>
        </table>
        <asp:ObjectDataSource ID="OdsInfo" runat="server" EnablePaging="true" />
        <pe:ExtendedGridView ID="EgvContacter" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有联系人！">
            <Columns>
                <asp:TemplateField HeaderText="姓名"><ItemTemplate><a href='ContacterShow.aspx?ContacterId=<%# Eval("ContacterId") %>'><%# HttpUtility.HtmlEncode(Eval("TrueName")) %></a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="OfficePhone" HeaderText="办公电话" /><asp:BoundField DataField="Mobile" HeaderText="移动电话" />
                <asp:BoundField DataField="QQ" HeaderText="QQ" /><asp:BoundField DataField="Email" HeaderText="Email" />
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvUser" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有会员！" OnRowDataBound="EgvUser_RowDataBound">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="会员名" /><asp:BoundField DataField="Balance" HeaderText="资金余额" />
                <asp:TemplateField HeaderText="有效期"><ItemTemplate><asp:Label ID="LblValidNum" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="LblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvOrder" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有订单！" OnRowDataBound="EgvOrder_RowDataBound">
            <Columns>
                <asp:BoundField DataField="OrderNum" HeaderText="订单编号" /><asp:BoundField DataField="MoneyTotal" HeaderText="订单金额" />
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><asp:Label ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款状态"><ItemTemplate><asp:Label ID="LblPayStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="发货状态"><ItemTemplate><asp:Label ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvBankrollItem" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" ShowFooter="true" EmptyDataText="没有资金明细！"
            OnRowDataBound="EgvBankrollItem_RowDataBound" OnDataBound="EgvBankrollItem_DataBound">
            <Columns>
                <asp:BoundField DataField="DateAndTime" HeaderText="交易时间" />
                <asp:TemplateField HeaderText="交易方式"><ItemTemplate><%# GetMoneyType(Eval("MoneyType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="币种"><ItemTemplate><%# GetCurrencyType(Eval("CurrencyType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="收入"><ItemTemplate><%# (decimal)Eval("Money") > 0 ? ((decimal)Eval("Money")).ToString("N2") : "" %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="支出"><ItemTemplate><%# (decimal)Eval("Money") < 0 ? (-(decimal)Eval("Money")).ToString("N2") : "" %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Bank" HeaderText="银行" />
                <asp:TemplateField HeaderText="备注"><ItemTemplate><asp:Label ID="LblRemark" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvInvoice" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有发票！">
            <Columns>
                <asp:TemplateField HeaderText="发票类型"><ItemTemplate><%# GetInvoiceType((int)Eval("InvoiceType")) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="InvoiceNum" HeaderText="发票号码" /><asp:BoundField DataField="InvoiceTitle" HeaderText="发票抬头" />
                <asp:BoundField DataField="MoneyTotal" HeaderText="金额" /><asp:BoundField DataField="InvoiceDate" HeaderText="开票日期" />
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvService" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有服务记录！">
            <Columns>
                <asp:TemplateField HeaderText="服务主题"><ItemTemplate><a href='ServiceShow.aspx?ItemId=<%# Eval("ItemId") %>'><%# HttpUtility.HtmlEncode(Eval("ServiceTitle")) %></a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="ServiceTime" HeaderText="服务时间" />
                <asp:TemplateField HeaderText="服务类型"><ItemTemplate><%# GetServiceType((int)Eval("ServiceType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="服务方式"><ItemTemplate><%# GetServiceMode((int)Eval("ServiceMode")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="服务结果"><ItemTemplate><%# GetResult((int)Eval("ServiceResult")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="回访结果"><ItemTemplate><%# GetConfirmScore((int)Eval("ConfirmScore")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvComplain" runat="server" Visible="false" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有投诉记录！">
            <Columns>
                <asp:TemplateField HeaderText="投诉主题"><ItemTemplate><a href='ComplainShow.aspx?ItemId=<%# Eval("ItemId") %>'><%# HttpUtility.HtmlEncode(Eval("Title")) %></a></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="DateAndTime" HeaderText="投诉时间" />
                <asp:TemplateField HeaderText="投诉类型"><ItemTemplate><%# GetComplainType((int)Eval("ComplainType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="紧急程度"><ItemTemplate><%# GetMagnitudeOfExigence((int)Eval("MagnitudeOfExigence")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetStatus((int)Eval("Status")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvClientAnnal" runat="server" Visible="false" DataSourceID="odsClientAnnal" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有联系记录！"
            OnRowDataBound="EgvClientAnnal_RowDataBound">
            <Columns>
                <asp:BoundField DataField="RelationTime" HeaderText="联系时间" />
                <asp:TemplateField HeaderText="联系人"><ItemTemplate><pec:ExtendedAnchor ID="Contacter" runat="server" HRef='<%# "ContacterShow.aspx?ContacterId=" + Eval("Contacter") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="RelationType" HeaderText="联系方式" />
                <asp:BoundField DataField="AnnalContent" HeaderText="联系内容" />
                <asp:TemplateField HeaderText="操作"><ItemTemplate>
                    <pec:ExtendedAnchor ID="ClientAnnalUpdate" runat="server" Disabled="true" HRef='<%# "ClientAnnal.aspx?Action=Modify&ClientAnnalID=" + Eval("ClientAnnalID") %>'>修改</pec:ExtendedAnchor>
                    <asp:LinkButton ID="LBtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("ClientAnnalID") %>' OnClick="LBtnDelete_Click" OnClientClick="return confirm('确定要删除此联系记录吗？');" />
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsClientAnnal" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.ClientAnnal" SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true">
            <SelectParameters>
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="10" />
                <asp:Parameter Name="field" DefaultValue="" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="ClientID" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pe:ExtendedGridView ID="EgvRemind" runat="server" Visible="false" DataSourceID="odsRmind" AutoGenerateColumns="false" EmptyDataText="没有提醒事项！" OnRowDataBound="EgvService_RowDataBound">
            <Columns>
                <asp:BoundField DataField="RemindTime" HeaderText="提醒时间" />
                <asp:BoundField DataField="RemindContent" HeaderText="提醒内容" />
                <asp:TemplateField HeaderText="联系人"><ItemTemplate><pec:ExtendedAnchor ID="CorrelativeContacter" runat="server" HRef='<%# "ContacterShow.aspx?ContacterId=" + Eval("CorrelativeContacter") %>' /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="邮件/提示/短信"><ItemTemplate>
                    <asp:Image ID="Image1" runat="server" AlternateText="√" /><asp:Image ID="Image2" runat="server" AlternateText="×" />
                    <asp:Image ID="Image3" runat="server" AlternateText="√" /><asp:Image ID="Image4" runat="server" AlternateText="×" />
                    <asp:Image ID="Image5" runat="server" AlternateText="√" /><asp:Image ID="Image6" runat="server" AlternateText="×" />
                </ItemTemplate></asp:TemplateField>
                <asp:BoundField HeaderText="未处理" />
                <asp:TemplateField HeaderText="操作"><ItemTemplate>
                    <pec:ExtendedAnchor ID="RemindItemUpdate" runat="server" Disabled="true" HRef='<%# "RemindItem.aspx?Action=Modify&RemindId=" + Eval("RemindId") %>'>修改</pec:ExtendedAnchor>
                    <pec:ExtendedLinkButton ID="ExtendedLinkButton1" runat="server" Text="设为已处理" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnChangeStatus_Click" />
                    <asp:LinkButton ID="LBtnDeleteRemind" runat="server" Text="删除" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnDeleteRemind_Click" OnClientClick="return confirm('确定要删除此提醒吗？');" />
                </ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsRmind" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.RemindItem" SelectMethod="GetInfoList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndex" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maximumRows" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="6" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="ClientID" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pe:ExtendedGridView ID="EgvClientHistory" runat="server" AutoGenerateColumns="false" EmptyDataText="没有交互历程！" OnRowDataBound="EgvClientHistory_RowDataBound">
            <Columns>
                <asp:BoundField DataField="ActionTime" HeaderText="时间" />
                <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:Label ID="lblActionName" runat="server" Text='<%# Eval("ActionName") %>' />
                    <asp:ImageButton ID="ImgBtnExpand" runat="server" Visible="false" AlternateText="展开" OnClientClick='<%# "ShowHistory(" + Eval("ClientHistoryID") + ");return false;" %>' />
                    <ul id='History<%# Eval("ClientHistoryID") %>'></ul></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="UserName" HeaderText="操作人" />
                <asp:BoundField DataField="Remark" HeaderText="说明" />
            </Columns>
        </pe:ExtendedGridView>
    </form>
</body>
</html>
