<%@ Application Inherits="GALRENO.Web.Connectors.Planning.Global" %>
