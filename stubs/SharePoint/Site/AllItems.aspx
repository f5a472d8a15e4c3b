<%@ Page Language="C#" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Register TagPrefix="StandIn" Namespace="SharePointStandIn" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="DranoNia" Namespace="DranoNia.CopyPaste" Assembly="DranoNia.CopyPaste" %>
<!DOCTYPE html>
<%-- A list's page on the stand-in site (the list that its List query value names), doing SharePoint's
     part: the list's menu with the controls that features add to it, and the list's items, each linking
     to its file and with the Copy action that 011 adds to the item menu. --%>
<html>
<head>
    <title><%: SPContext.Current.List.Title %></title>
</head>
<body>
    <form runat="server">
        <StandIn:Menu ID="ListMenu" runat="server">
            <DranoNia:PasteMenuBuilder runat="server" />
        </StandIn:Menu>
        <ul id="Items">
        <% foreach (SPListItem item in SPContext.Current.List.Items) { %>
            <li><a download="<%: item.Name %>" href="data:text/plain;base64,<%= Convert.ToBase64String(item.File.OpenBinary()) %>"><%: item.Name %></a>
                <a href="<%: SPContext.Current.Web.Url %>/_layouts/DranoNia.CopyPaste.Copy.aspx?List=<%: SPContext.Current.List.ID %>&amp;ID=<%= item.ID %>&amp;Source=<%: Uri.EscapeDataString(Request.Url.ToString()) %>">Copy</a></li>
        <% } %>
        </ul>
    </form>
</body>
</html>
