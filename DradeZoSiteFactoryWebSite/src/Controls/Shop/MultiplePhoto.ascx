<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.Shop.MultiplePhoto" %>
<asp:HiddenField ID="HdnPathList" runat="server" />
<table><tr><th><asp:Localize ID="Localize1" runat="server" Text="图片地址" /></th><th><asp:Localize ID="Localize2" runat="server" Text="操作" /></th></tr>
    <tbody id="<%= m_JSPrefix %>Rows"></tbody></table>
<input type="text" id="<%= m_JSPrefix %>NewPath" size="40" /> <a href="javascript:" onclick="<%= m_JSPrefix %>Add()">添加图片</a>
<script type="text/javascript">
    function <%= m_JSPrefix %>Paths() { var v = document.getElementById('<%= HdnPathList.ClientID %>').value; return v == '' ? [] : v.split('$$$'); }
    function <%= m_JSPrefix %>Save(paths) { var v = paths.join('$$$'); document.getElementById('<%= HdnPathList.ClientID %>').value = v; <%= m_JSPrefix %>CallbackToServer(v, ''); }
    function <%= m_JSPrefix %>Add() {
        var box = document.getElementById('<%= m_JSPrefix %>NewPath'), paths = <%= m_JSPrefix %>Paths();
        if (box.value == '' || paths.length >= <%= MaxUploadPhotoCount %>) return;
        paths.push(box.value); box.value = ''; <%= m_JSPrefix %>Save(paths);
    }
    function <%= m_JSPrefix %>Remove(i) { var paths = <%= m_JSPrefix %>Paths(); paths.splice(i, 1); <%= m_JSPrefix %>Save(paths); }
    function <%= m_JSPrefix %>Callback(rows) { document.getElementById('<%= m_JSPrefix %>Rows').innerHTML = rows; }
</script>
