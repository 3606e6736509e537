<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.LabelAndTemplateLeftPanel" %>
<ajaxToolkit:TabContainer ID="TabContainer" runat="server">
    <ajaxToolkit:TabPanel ID="Standard" runat="server" Visible="false">
        <ContentTemplate>
            <div onclick="cit()" outype="0" class="spanfixdiv" code="{$loop}{$/loop}">{$loop}…{$/loop}</div>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="Base" runat="server" Visible="false">
        <ContentTemplate>
            <div onclick="cit()" outype="0" class="spanfixdiv" code="{PE.SiteConfig.sitename/}">网站名称</div>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="Extended" runat="server" Visible="false">
        <ContentTemplate>
            <div onclick="cit()" outype="0" class="spanfixdiv" code="pe:CutText(Title, $titlelen, '…')">pe:CutText</div>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="Attribute" runat="server" Visible="false">
        <ContentTemplate><pec:ExtendedLabel ID="attlist" runat="server" /></ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="SpreadFunction" runat="server" Visible="false">
        <ContentTemplate>
            <div onclick="cit()" outype="0" class="spanfixdiv" code="{PE.SiteConfig.installdir/}">安装目录</div>
            <div id="DynamicControls" runat="server" visible="false"></div>
            <div id="DataSourceField" runat="server" visible="false"></div>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="ContentLabel" runat="server" Visible="false">
        <ContentTemplate>
            <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <ContentTemplate>
                    <asp:DropDownList ID="ContentLabelDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ContentLabelDropDownList_SelectedIndexChanged" />
                    <asp:TextBox ID="LabelSearch" runat="server" Columns="10" />
                    <asp:Button ID="Button1" runat="server" Text="查找" OnClick="BtnSearch_Click" CausesValidation="false" />
                    <pec:ExtendedLabel ID="LblLabelList" runat="server" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="PagerLabel" runat="server" Visible="false">
        <ContentTemplate>
            <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                <ContentTemplate>
                    <asp:DropDownList ID="PagerLabelDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="PagerLabelDropDownList_SelectedIndexChanged" />
                    <pec:ExtendedLabel ID="LblPageList" runat="server" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
    <ajaxToolkit:TabPanel ID="QuickPositioning" runat="server" Visible="false">
        <ContentTemplate>
            <div onclick="cit()" outype="0" class="spanfixdiv" code="&lt;body&gt;">&lt;body&gt;</div>
        </ContentTemplate>
    </ajaxToolkit:TabPanel>
</ajaxToolkit:TabContainer>
