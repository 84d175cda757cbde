<%@ Application Codebehind="Global.asax.cs" Inherits="LorriRix.MvcApplication" Language="C#" %>
