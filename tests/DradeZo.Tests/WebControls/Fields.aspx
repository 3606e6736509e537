<%@ Page Language="C#" Inherits="System.Web.UI.Page" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="DradeZo.SiteFactory.Enumerations" %>
<%@ Import Namespace="DradeZo.SiteFactory.ExtendedControls" %>
<%@ Import Namespace="DradeZo.SiteFactory.Model.CommonModel" %>
<script runat="server">
    private DataTable m_Content;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            m_Content = new DataTable();
            m_Content.Columns.Add("Enabled");
            m_Content.Columns.Add("Tint");
            m_Content.Rows.Add("True", "#112233");
            RepModel.DataSource = new List<FieldInfo>
            {
                new FieldInfo { FieldName = "Enabled", FieldType = FieldType.Bool, Settings = { "false" } },
                new FieldInfo { FieldName = "Tint", FieldType = FieldType.Color, DefaultValue = "#000000" }
            };
            RepModel.DataBind();
        }
    }

    protected void RepModel_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        RepeatItemUtility.ItemDataBind(Request.QueryString["action"] ?? "modify", m_Content, (FieldControl)e.Item.FindControl("Field"), (FieldInfo)e.Item.DataItem);
    }

    protected void BtnSave_Click(object sender, EventArgs e)
    {
        foreach (RepeaterItem item in RepModel.Items)
        {
            var field = (FieldControl)item.FindControl("Field");
            Result.Text += "[" + field.FieldName + "=" + field.Value + "]";
        }
    }
</script>
<html><body><form id="form1" runat="server">
<asp:Repeater ID="RepModel" runat="server" OnItemDataBound="RepModel_ItemDataBound"><ItemTemplate><pec:FieldControl ID="Field" runat="server" /></ItemTemplate></asp:Repeater>
<asp:Button ID="BtnSave" runat="server" Text="Save" OnClick="BtnSave_Click" />
<asp:Label ID="Result" runat="server" />
</form></body></html>
