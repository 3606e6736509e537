<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.CodeSnippetPanel" %>
<script type="text/javascript">
    // Inserts what a clicked item stands for at the caret of the template box: a content label (outype 21),
    // a pager label (22), a label parameter (3), otherwise the item's code.
    var CodeSnippetPanelCaret = null;
    function savePos(box) { CodeSnippetPanelCaret = box.selectionStart; }
    function dragend(box) { savePos(box); }
    function DragPos(box) { }
    function cit() {
        var e = window.event, item = e.srcElement || e.target;
        var type = item.getAttribute('outype'), name = item.textContent, code = item.getAttribute('code');
        if (type == '21') { code = '{PE.Label id="' + name + '" /}'; }
        else if (type == '22') { code = '{PE.Page id="' + name + '" datasource="" /}'; }
        else if (type == '3') { code = '@' + name; }
        var box = document.getElementById('<%= TxtTemplateClientID %>');
        var at = CodeSnippetPanelCaret == null ? box.value.length : CodeSnippetPanelCaret;
        box.value = box.value.substring(0, at) + code + box.value.substring(at);
        CodeSnippetPanelCaret = at + code.length;
        box.focus();
    }
</script>
<div id="CodeSnippetPanelDiv" runat="server">
    <asp:PlaceHolder ID="DivAttribute" runat="server" Visible="false">
        <h3><a href="###">标签参数</a></h3>
        <div><pec:ExtendedLabel ID="attlist" runat="server" /></div>
    </asp:PlaceHolder>
    <pec:ExtendedLiteral ID="SysCodeSnippetList" runat="server" />
    <h3><a href="###">自定义代码段</a></h3>
    <div>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:DropDownList ID="CodeSnippetDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="CodeSnippetDropDownList_SelectedIndexChanged" />
                <asp:TextBox ID="CodeSnippetSearch" runat="server" Columns="10" />
                <asp:Button ID="BtnCodeSnippetSearch" runat="server" Text="查找" OnClick="BtnCodeSnippetSearch_Click" CausesValidation="false" />
                <pec:ExtendedLabel ID="LblCodeSnippetList" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <asp:PlaceHolder ID="DivContentLabel" runat="server" Visible="false">
        <h3><a href="###">内容标签</a></h3>
        <div>
            <asp:UpdatePanel ID="UpdatePanel2" runat="server">
                <ContentTemplate>
                    <asp:DropDownList ID="ContentLabelDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ContentLabelDropDownList_SelectedIndexChanged" />
                    <asp:TextBox ID="LabelSearch" runat="server" Columns="10" />
                    <asp:Button ID="BtnLabelSearch" runat="server" Text="查找" OnClick="BtnLabelSearch_Click" CausesValidation="false" />
                    <pec:ExtendedLabel ID="LblLabelList" runat="server" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </div>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="DivPagerLabel" runat="server" Visible="false">
        <h3><a href="###">分页标签</a></h3>
        <div>
            <asp:UpdatePanel ID="UpdatePanel3" runat="server">
                <ContentTemplate>
                    <asp:DropDownList ID="PagerLabelDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="PagerLabelDropDownList_SelectedIndexChanged" />
                    <pec:ExtendedLabel ID="LblPageList" runat="server" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </div>
    </asp:PlaceHolder>
    <asp:PlaceHolder ID="DivQuickPositioning" runat="server" Visible="false">
        <h3><a href="###">快速定位</a></h3>
        <div>
            <div onclick="cit()" class="spanfixdiv" code="&lt;head&gt;">&lt;head&gt;</div>
            <div onclick="cit()" class="spanfixdiv" code="&lt;body&gt;">&lt;body&gt;</div>
        </div>
    </asp:PlaceHolder>
</div>
