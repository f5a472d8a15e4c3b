<%@ WebService Language="C#" Class="SLVisifire.Web.WebService1" %>
