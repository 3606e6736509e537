<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientShow" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户信息</title>
    <script type="text/javascript">
        function ShowHistory(arg, context) { <%= m_HistoryItemsCallServer %>; }
        function ShowHistory_onSuccess(result, context) {
            var items = eval(result), html = "<table><tr><th>字段</th><th>旧值</th><th>新值</th></tr>";
            for (var i = 0; i < items.length; i++) { html += "<tr><td>" + items[i].FieldName + "</td><td>" + items[i].OldValue + "</td><td>" + items[i].NewValue + "</td></tr>"; }
            document.getElementById("History" + context).innerHTML = html + "</table>";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="SMClientShow" runat="server" />
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:HiddenField ID="HdnClientType" runat="server" />
        <asp:HiddenField ID="HdnClientId" runat="server" />
        <table>
            <tr><th>客户名称</th><td><asp:Label ID="LblClientName" runat="server" /></td><th>客户编号</th><td><asp:Label ID="LblClientNum" runat="server" /></td></tr>
            <tr><th>简称</th><td><asp:Label ID="LblShortedForm" runat="server" /></td><th>上级客户</th><td><asp:Label ID="LblParenter" runat="server" /></td></tr>
            <tr><th>区域</th><td><asp:Label ID="LblArea" runat="server" /></td><th>行业</th><td><asp:Label ID="LblClientField" runat="server" /></td></tr>
            <tr><th>价值评估</th><td><asp:Label ID="LblValueLevel" runat="server" /></td><th>信用等级</th><td><asp:Label ID="LblCreditLevel" runat="server" /></td></tr>
            <tr><th>重要程度</th><td><asp:Label ID="LblImportance" runat="server" /></td><th>关系等级</th><td><asp:Label ID="LblConnectionLevel" runat="server" /></td></tr>
            <tr><th>客户来源</th><td><asp:Label ID="LblSourceType" runat="server" /></td><th>阶段</th><td><asp:Label ID="LblPhaseType" runat="server" /></td></tr>
            <tr><th>客户组别</th><td><asp:Label ID="LblGroupID" runat="server" /></td><th>客户类别</th><td><asp:Label ID="LblClientType" runat="server" /></td></tr>
            <tr><th>所有者</th><td><asp:Label ID="LblOwner" runat="server" /></td><th>服务积分</th><td><asp:Label ID="LblServerPoint" runat="server" /></td></tr>
            <tr><th>创建时间</th><td><asp:Label ID="LblCreateTime" runat="server" /></td><th>更新时间</th><td><asp:Label ID="LblUpdateTime" runat="server" /></td></tr>
            <tr><th>备注</th><td><asp:Label ID="LblRemark" runat="server" /></td></tr>
        </table>
        <h4>联系信息</h4>
        <table>
            <tr><th>国家</th><td><asp:Label ID="LblCountry" runat="server" /></td><th>省份</th><td><asp:Label ID="LblProvince" runat="server" /></td></tr>
            <tr><th>城市</th><td><asp:Label ID="LblCity" runat="server" /></td><th>邮编</th><td><asp:Label ID="LblZipCode" runat="server" /></td></tr>
            <tr><th>地址</th><td><asp:Label ID="LblAddress" runat="server" /></td><th>电话</th><td><asp:Label ID="LblPhone" runat="server" /></td></tr>
            <tr><th>传真</th><td><asp:Label ID="LblFax1" runat="server" /></td><th>办公电话</th><td><asp:Label ID="LblOfficePhone" runat="server" /></td></tr>
            <tr><th>住宅电话</th><td><asp:Label ID="LblHomePhone" runat="server" /></td><th>移动电话</th><td><asp:Label ID="LblMobile" runat="server" /></td></tr>
            <tr><th>传真</th><td><asp:Label ID="LblFax2" runat="server" /></td><th>小灵通</th><td><asp:Label ID="LblPHS" runat="server" /></td></tr>
            <tr><th>个人主页</th><td><asp:Label ID="LblHomepage2" runat="server" /></td><th>电子邮箱</th><td><asp:Label ID="LblEmail" runat="server" /></td></tr>
            <tr><th>QQ</th><td><asp:Label ID="LblQQ" runat="server" /></td><th>MSN</th><td><asp:Label ID="LblMSN" runat="server" /></td></tr>
            <tr><th>ICQ</th><td><asp:Label ID="LblICQ" runat="server" /></td><th>雅虎通</th><td><asp:Label ID="LblYahoo" runat="server" /></td></tr>
            <tr><th>UC</th><td><asp:Label ID="LblUC" runat="server" /></td><th>AIM</th><td><asp:Label ID="LblAim" runat="server" /></td></tr>
        </table>
        <div style="<%= IsShow(0) %>">
        <h4>企业信息</h4>
        <table>
            <tr><th>开户银行</th><td><asp:Label ID="LblBankOfDeposit" runat="server" /></td><th>银行账号</th><td><asp:Label ID="LblBankAccount" runat="server" /></td></tr>
            <tr><th>税号</th><td><asp:Label ID="LblTaxNum" runat="server" /></td><th>公司主页</th><td><asp:Label ID="LblHomepage1" runat="server" /></td></tr>
            <tr><th>行业地位</th><td><asp:Label ID="LblStatusInField" runat="server" /></td><th>公司规模</th><td><asp:Label ID="LblCompanySize" runat="server" /></td></tr>
            <tr><th>业务范围</th><td><asp:Label ID="LblBusinessScope" runat="server" /></td><th>年销售额</th><td><asp:Label ID="LblAnnualSales" runat="server" /></td></tr>
            <tr><th>经营状态</th><td><asp:Label ID="LblManagementForms" runat="server" /></td><th>注册资本</th><td><asp:Label ID="LblRegisteredCapital" runat="server" /></td></tr>
        </table>
        <table>
            <asp:Repeater ID="RptCompany" runat="server" OnItemDataBound="RptCompany_ItemDataBound">
                <ItemTemplate><tr><th><%# Eval("FieldAlias") %></th><td><asp:Literal ID="litCompanyText" runat="server" /></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        </div>
        <div style="<%= IsShow(1) %>">
        <h4>个人信息</h4>
        <table>
            <tr><th>单位</th><td><asp:Label ID="LblCompany" runat="server" /></td><th>部门</th><td><asp:Label ID="LblDepartment" runat="server" /></td></tr>
            <tr><th>职位</th><td><asp:Label ID="LblPosition" runat="server" /></td><th>负责业务</th><td><asp:Label ID="LblOperation" runat="server" /></td></tr>
            <tr><th>称谓</th><td><asp:Label ID="LblTitle" runat="server" /></td><th>单位地址</th><td><asp:Label ID="LblCompanyAddress" runat="server" /></td></tr>
            <tr><th>出生日期</th><td><asp:Label ID="LblBirthday" runat="server" /></td><th>证件号码</th><td><asp:Label ID="LblIDCard" runat="server" /></td></tr>
            <tr><th>籍贯</th><td><asp:Label ID="LblNativePlace" runat="server" /></td><th>民族</th><td><asp:Label ID="LblNation" runat="server" /></td></tr>
            <tr><th>性别</th><td><asp:Label ID="LblSex" runat="server" /></td><th>婚姻状况</th><td><asp:Label ID="LblMarriage" runat="server" /></td></tr>
            <tr><th>学历</th><td><asp:Label ID="LblEducation" runat="server" /></td><th>毕业学校</th><td><asp:Label ID="LblGraduateFrom" runat="server" /></td></tr>
            <tr><th>生活爱好</th><td><asp:Label ID="LblInterestsOfLife" runat="server" /></td><th>文化爱好</th><td><asp:Label ID="LblInterestsOfCulture" runat="server" /></td></tr>
            <tr><th>娱乐爱好</th><td><asp:Label ID="LblInterestsOfAmusement" runat="server" /></td><th>体育爱好</th><td><asp:Label ID="LblInterestsOfSport" runat="server" /></td></tr>
            <tr><th>其他爱好</th><td><asp:Label ID="LblInterestsOfOther" runat="server" /></td><th>收入</th><td><asp:Label ID="LblIncome" runat="server" /></td></tr>
            <tr><th>家庭情况</th><td><asp:Label ID="LblFamily" runat="server" /></td></tr>
        </table>
        <table>
            <asp:Repeater ID="RptUser" runat="server" OnItemDataBound="RptUser_ItemDataBound">
                <ItemTemplate><tr><th><%# Eval("FieldAlias") %></th><td><asp:Literal ID="litUserText" runat="server" /></td></tr></ItemTemplate>
            </asp:Repeater>
        </table>
        </div>
        <p><pec:ExtendedButton ID="BtnModify" runat="server" Text="修改客户信息" OnClick="BtnModify_Click" />
            <pec:ExtendedButton ID="BtnAddContacter" runat="server" Text="添加联系人" />
            <pec:ExtendedButton ID="BtnAddClientAnnal" runat="server" Text="添加联系记录" />
            <pec:ExtendedButton ID="BtnAddService" runat="server" Text="添加服务记录" />
            <pec:ExtendedButton ID="BtnAddRemindItem" runat="server" Text="添加提醒事项" />
            <pec:ExtendedButton ID="BtnAddComplain" runat="server" Text="添加投诉记录" />
            <pec:ExtendedButton ID="BtnAddRemit" runat="server" Text="客户汇款" />
            <pec:ExtendedButton ID="BtnAddIncome" runat="server" Text="客户收款" />
            <pec:ExtendedButton ID="BtnAddPayment" runat="server" Text="客户付款" />
            <pec:ExtendedButton ID="BtnOrderAdd" runat="server" Text="添加订单" OnClick="BtnOrderAdd_Click" />
            <pec:ExtendedButton ID="BtnCreditProductOrderAdd" runat="server" Text="添加积分商品订单" OnClick="BtnCreditProductOrderAdd_Click" />
            <asp:Button ID="BtnToUser" runat="server" Text="查看会员信息" OnClick="BtnToUser_Click" />
            <pec:ExtendedButton ID="BtnDelClient" runat="server" Text="删除客户" OnClick="BtnDelClient_Click" OnClientClick="return confirm('确定要删除此客户吗？');" /></p>
        <table><tr><td id="InfoTabTitle0" runat="server">联系人</td><td id="InfoTabTitle1" runat="server">会员</td><td id="InfoTabTitle2" runat="server">订单</td><td id="InfoTabTitle3" runat="server">资金明细</td><td id="InfoTabTitle4" runat="server">发票</td><td id="InfoTabTitle5" runat="server">服务记录</td><td id="InfoTabTitle6" runat="server">投诉记录</td><td id="InfoTabTitle7" runat="server">联系记录</td><td id="InfoTabTitle8" runat="server">提醒事项</td><td id="InfoTabTitle9" runat="server">操作历史</td><td id="InfoNull" runat="server"></td></tr></table>
        <asp:ObjectDataSource ID="OdsInfo" runat="server" EnablePaging="true" />
        <pe:ExtendedGridView ID="EgvContacter" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有联系人！">
            <Columns>
                <asp:HyperLinkField DataTextField="TrueName" HeaderText="姓名" DataNavigateUrlFields="ContacterId" DataNavigateUrlFormatString="ContacterShow.aspx?ContacterId={0}" />
                <asp:BoundField DataField="Title" HeaderText="称谓" />
                <asp:BoundField DataField="OfficePhone" HeaderText="办公电话" />
                <asp:BoundField DataField="Mobile" HeaderText="移动电话" />
                <asp:BoundField DataField="Email" HeaderText="电子邮箱" />
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvUser" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有会员！" OnRowDataBound="EgvUser_RowDataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="UserName" HeaderText="会员名" DataNavigateUrlFields="UserId" DataNavigateUrlFormatString="../User/UserShow.aspx?UserID={0}" />
                <asp:BoundField DataField="Balance" HeaderText="资金余额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="UserPoint" HeaderText="点数" />
                <asp:TemplateField HeaderText="有效期"><ItemTemplate><asp:Label ID="LblValidNum" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><asp:Label ID="LblStatus" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvOrder" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有订单！" OnRowDataBound="EgvOrder_RowDataBound">
            <Columns>
                <asp:HyperLinkField DataTextField="OrderNum" HeaderText="订单编号" DataNavigateUrlFields="OrderId" DataNavigateUrlFormatString="../Shop/OrderManage.aspx?OrderID={0}" />
                <asp:BoundField DataField="InputTime" HeaderText="下单时间" />
                <asp:BoundField DataField="MoneyTotal" HeaderText="订单金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="MoneyReceipt" HeaderText="已收款" DataFormatString="{0:N2}" />
                <asp:TemplateField HeaderText="订单状态"><ItemTemplate><asp:Label ID="LblOrderStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="付款状态"><ItemTemplate><asp:Label ID="LblPayStatus" runat="server" /></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="物流状态"><ItemTemplate><asp:Label ID="LblDeliverStatus" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvBankrollItem" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" ShowFooter="true" EmptyDataText="没有资金明细！"
            OnDataBound="EgvBankrollItem_DataBound" OnRowDataBound="EgvBankrollItem_RowDataBound">
            <Columns>
                <asp:BoundField DataField="DateAndTime" HeaderText="交易时间" />
                <asp:BoundField DataField="ClientName" HeaderText="客户名称" />
                <asp:TemplateField HeaderText="交易方式"><ItemTemplate><%# GetMoneyType(Eval("MoneyType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="币种"><ItemTemplate><%# GetCurrencyType(Eval("CurrencyType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="收入金额"><ItemTemplate><%# (decimal)Eval("Money") > 0 ? ((decimal)Eval("Money")).ToString("N2") : "" %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="支出金额"><ItemTemplate><%# (decimal)Eval("Money") < 0 ? (-(decimal)Eval("Money")).ToString("N2") : "" %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="Bank" HeaderText="银行名称" />
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                <asp:TemplateField HeaderText="备注"><ItemTemplate><asp:Label ID="LblRemark" runat="server" /></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvInvoice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有发票！">
            <Columns>
                <asp:BoundField DataField="OrderNum" HeaderText="订单编号" />
                <asp:TemplateField HeaderText="发票类型"><ItemTemplate><%# GetInvoiceType((int)Eval("InvoiceType")) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="InvoiceNum" HeaderText="发票号码" />
                <asp:BoundField DataField="InvoiceTitle" HeaderText="发票抬头" />
                <asp:BoundField DataField="TotalMoney" HeaderText="发票金额" DataFormatString="{0:N2}" />
                <asp:BoundField DataField="InvoiceDate" HeaderText="开票日期" DataFormatString="{0:yyyy-MM-dd}" />
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvService" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有服务记录！">
            <Columns>
                <asp:HyperLinkField DataTextField="ServiceTitle" HeaderText="服务主题" DataNavigateUrlFields="ItemId" DataNavigateUrlFormatString="ServiceShow.aspx?ItemId={0}" />
                <asp:BoundField DataField="ServiceTime" HeaderText="服务时间" />
                <asp:TemplateField HeaderText="服务类型"><ItemTemplate><%# GetServiceType((int)Eval("ServiceType")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="服务方式"><ItemTemplate><%# GetServiceMode((int)Eval("ServiceMode")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="服务结果"><ItemTemplate><%# GetResult((int)Eval("ServiceResult")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="客户评价"><ItemTemplate><%# GetConfirmScore((int)Eval("ConfirmScore")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvComplain" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" Visible="false" EmptyDataText="没有投诉记录！">
            <Columns>
                <asp:HyperLinkField DataTextField="Title" HeaderText="主题" DataNavigateUrlFields="ItemId" DataNavigateUrlFormatString="ComplainShow.aspx?ItemId={0}" />
                <asp:TemplateField HeaderText="投诉类型"><ItemTemplate><%# GetComplainType((int)Eval("ComplainType")) %></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="DateAndTime" HeaderText="投诉时间" />
                <asp:TemplateField HeaderText="紧急程度"><ItemTemplate><%# GetMagnitudeOfExigence((int)Eval("MagnitudeOfExigence")) %></ItemTemplate></asp:TemplateField>
                <asp:TemplateField HeaderText="状态"><ItemTemplate><%# GetStatus((int)Eval("Status")) %></ItemTemplate></asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <pe:ExtendedGridView ID="EgvClientAnnal" runat="server" DataSourceID="odsClientAnnal" DataKeyNames="ClientAnnalID" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
            Visible="false" EmptyDataText="没有联系记录！" OnRowDataBound="EgvClientAnnal_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="联系人"><ItemTemplate><pec:ExtendedAnchor ID="Contacter" runat="server" HRef='<%# "ContacterShow.aspx?ContacterId=" + Eval("Contacter") %>' /></ItemTemplate></asp:TemplateField>
                <asp:BoundField DataField="RelationTime" HeaderText="联系时间" DataFormatString="{0:yyyy-MM-dd}" />
                <asp:BoundField DataField="RelationType" HeaderText="联系方式" />
                <asp:BoundField DataField="AnnalContent" HeaderText="联系内容" />
                <asp:BoundField DataField="Inputer" HeaderText="录入者" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <a href='ClientAnnalShow.aspx?ClientAnnalID=<%# Eval("ClientAnnalID") %>'>查看</a>
                        <pec:ExtendedAnchor ID="ClientAnnalUpdate" runat="server" HRef='<%# "ClientAnnal.aspx?Action=Modify&id=" + Eval("ClientAnnalID") %>' Disabled="true">修改</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LBtnDelete" runat="server" Text="删除" CommandArgument='<%# Eval("ClientAnnalID") %>' OnClick="LBtnDelete_Click" OnClientClick="return confirm('确定要删除此联系记录吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsClientAnnal" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.ClientAnnal" SelectMethod="GetList" SelectCountMethod="GetTotal" EnablePaging="true">
            <SelectParameters>
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="10" />
                <asp:Parameter Name="field" DefaultValue="" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="ClientID" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pe:ExtendedGridView ID="EgvRemind" runat="server" DataSourceID="odsRmind" AutoGenerateColumns="false" Visible="false" EmptyDataText="没有提醒事项！" OnRowDataBound="EgvService_RowDataBound">
            <Columns>
                <asp:BoundField DataField="RemindTime" HeaderText="提醒时间" />
                <asp:TemplateField HeaderText="联系人"><ItemTemplate><pec:ExtendedAnchor ID="CorrelativeContacter" runat="server" HRef='<%# "ContacterShow.aspx?ContacterId=" + Eval("CorrelativeContacter") %>' /></ItemTemplate></asp:TemplateField>
                <asp:HyperLinkField DataTextField="RemindContent" HeaderText="提醒内容" DataNavigateUrlFields="RemindId" DataNavigateUrlFormatString="RemindItemShow.aspx?RemindId={0}" />
                <asp:TemplateField HeaderText="邮件/冒泡/短信">
                    <ItemTemplate>
                        <asp:Image ID="Image1" runat="server" AlternateText="√" /><asp:Image ID="Image2" runat="server" AlternateText="×" />
                        <asp:Image ID="Image3" runat="server" AlternateText="√" /><asp:Image ID="Image4" runat="server" AlternateText="×" />
                        <asp:Image ID="Image5" runat="server" AlternateText="√" /><asp:Image ID="Image6" runat="server" AlternateText="×" />
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="Status" HeaderText="未处理" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <pec:ExtendedLinkButton ID="ExtendedLinkButton1" runat="server" Text="设为已处理" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnChangeStatus_Click" />
                        <pec:ExtendedAnchor ID="RemindItemUpdate" runat="server" HRef='<%# "RemindItem.aspx?Action=Modify&RemindId=" + Eval("RemindId") %>' Disabled="true">修改</pec:ExtendedAnchor>
                        <asp:LinkButton ID="LBtnDeleteRemind" runat="server" Text="删除" CommandArgument='<%# Eval("RemindId") %>' OnClick="LBtnDeleteRemind_Click" OnClientClick="return confirm('确定要删除此提醒吗？');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </pe:ExtendedGridView>
        <asp:ObjectDataSource ID="odsRmind" runat="server" TypeName="DradeZo.SiteFactory.Bll.Crm.RemindItem" SelectMethod="GetInfoList">
            <SelectParameters>
                <asp:Parameter Name="startRowIndex" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="maximumRows" Type="Int32" DefaultValue="0" />
                <asp:Parameter Name="searchType" Type="Int32" DefaultValue="6" />
                <asp:QueryStringParameter Name="keyword" QueryStringField="ClientID" DefaultValue="0" />
            </SelectParameters>
        </asp:ObjectDataSource>
        <pe:ExtendedGridView ID="EgvClientHistory" runat="server" AutoGenerateColumns="false" EmptyDataText="没有操作历史！" OnRowDataBound="EgvClientHistory_RowDataBound">
            <Columns>
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>
                        <asp:Label ID="lblActionName" runat="server" Text='<%# Eval("ActionName") %>' />
                        <asp:Image ID="ImgBtnExpand" runat="server" AlternateText="+" Visible="false" onclick='<%# "ShowHistory(" + Eval("ClientHistoryID") + ", " + Eval("ClientHistoryID") + ")" %>' />
                        <div id='History<%# Eval("ClientHistoryID") %>'></div>
                    </ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField DataField="ActionTime" HeaderText="操作时间" />
                <asp:BoundField DataField="UserName" HeaderText="操作人" />
                <asp:BoundField DataField="UserIP" HeaderText="IP" />
                <asp:BoundField DataField="Remark" HeaderText="备注" />
            </Columns>
        </pe:ExtendedGridView>
    </form>
</body>
</html>
