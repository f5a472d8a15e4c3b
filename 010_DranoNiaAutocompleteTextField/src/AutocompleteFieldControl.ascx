<%@ Control Language="C#" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="ajaxToolkit" Namespace="AjaxControlToolkit" Assembly="AjaxControlToolkit" %>
<SharePoint:RenderingTemplate ID="AutocompleteFieldControl" runat="server">
    <Template>
        <asp:TextBox ID="TextBox1" runat="server" />
        <ajaxToolkit:AutoCompleteExtender ID="AutoCompleteExtender1" runat="server" TargetControlID="TextBox1" ServiceMethod="GetCompletionList" />
    </Template>
</SharePoint:RenderingTemplate>
