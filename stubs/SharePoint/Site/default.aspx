<%@ Page Language="C#" %>
<%@ Register TagPrefix="StandIn" Namespace="SharePointStandIn" Assembly="Microsoft.SharePoint" %>
<%@ Register TagPrefix="DranoNia" Namespace="DranoNia.EnhancedSiteActions" Assembly="DranoNia.EnhancedSiteActions" %>
<%@ Register TagPrefix="AutoComplete" Namespace="RENDALIN.AutoComplete" Assembly="RENDALIN" %>
<%@ Register TagPrefix="CAMLSearcher" Namespace="RENDALIN.CAMLSearcher" Assembly="RENDALIN" %>
<%@ Register TagPrefix="JavascriptOM" Namespace="RENDALIN.JavascriptOMWebPart" Assembly="RENDALIN" %>
<!DOCTYPE html>
<%-- A web's page on the stand-in site, doing SharePoint's part: the site actions menu with the controls
     that features add to it, and the page's web parts. --%>
<html>
<head>
    <title>SharePoint stand-in site</title>
</head>
<body>
    <form runat="server">
        <StandIn:Menu ID="SiteActions" runat="server">
            <DranoNia:EnhancedSiteActionsMenu runat="server" />
        </StandIn:Menu>
        <StandIn:WebPartZone ID="Zone" runat="server">
            <AutoComplete:AutoComplete ID="AutoComplete" runat="server" />
            <CAMLSearcher:CAMLSearcher ID="CAMLSearcher" runat="server" />
            <JavascriptOM:JavascriptOMWebPart ID="JavascriptOMWebPart" runat="server" />
        </StandIn:WebPartZone>
    </form>
</body>
</html>
