<%@ Page Language="C#" Inherits="DranoNia.CopyPaste.Paste" %>
