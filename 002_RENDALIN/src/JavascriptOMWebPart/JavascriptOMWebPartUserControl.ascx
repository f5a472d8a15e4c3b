<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENDALIN.JavascriptOMWebPart.JavascriptOMWebPartUserControl" %>
<div id="JavascriptOMOutput"></div>
