<%@ Page Language="C#" AutoEventWireup="true" Inherits="UsersGadget._Default" %>
