<%@ Application Codebehind="Global.asax.cs" Inherits="GarsonWebYeni.MvcApplication" Language="C#" %>
