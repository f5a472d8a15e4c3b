<%@ Application Language="C#" Inherits="UsersGadget.MvcApplication" %>
