<%@ Application Codebehind="Global.asax.cs" Inherits="journey.MvcApplication" Language="C#" %>
