<%@ Control Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Controls.FieldControl.NodeType" %>
<asp:DropDownList ID="DropNode" runat="server" DataTextField="NodeName" DataValueField="NodeId" />
同时发布到：<asp:ListBox ID="LstInfoNode" runat="server" SelectionMode="Multiple" Rows="3" DataTextField="NodeName" DataValueField="NodeId" />
