<%@ Page Language="C#" Inherits="DranoNia.CopyPaste.Copy" %>
