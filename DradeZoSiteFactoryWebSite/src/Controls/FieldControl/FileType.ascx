<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.FileType" %>
<asp:TextBox ID="TxtFiles" runat="server" TextMode="MultiLine" Rows="4" Columns="50" />
<asp:RequiredFieldValidator ID="ReqTxtFiles" runat="server" ControlToValidate="TxtFiles" ErrorMessage="请填写文件地址" Display="Dynamic" />
<br />每行一个文件：名称|地址<br />文件大小：<asp:TextBox ID="TxtFileSize" runat="server" Columns="10" />
