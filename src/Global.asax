<%@ Application Inherits="Mvc_Examples.MvcApplication" Language="C#" %>
