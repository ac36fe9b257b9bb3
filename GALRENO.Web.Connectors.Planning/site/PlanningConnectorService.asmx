<%@ WebService Language="C#" Class="GALRENO.Web.Connectors.Planning.PlanningConnectorService, GALRENO.Web.Connectors.Planning" %>
