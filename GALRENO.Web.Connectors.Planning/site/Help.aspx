<%@ Page Language="C#" Inherits="GALRENO.Web.Connectors.Common.UniformConnectorHelpGenerator" %>
<%-- The service's help page: lists the WSDL and schema documents named in the configuration's Specification. --%>
<html>
<head><title><%# Specification.ServiceName %></title></head>
<body>
  <h1><%# Specification.ServiceName %></h1>
  <p><%# Specification.ServiceDescription %></p>
  <span id="spanWsdlList" runat="server">
    <h2>WSDL documents</h2>
    <ul>
      <asp:Repeater id="WsdlDocumentList" runat="server">
        <ItemTemplate><li><a href="<%# ((GALRENO.Web.Connectors.Common.WsdlReference)((System.Collections.DictionaryEntry)Container.DataItem).Value).Href %>"><%# ((GALRENO.Web.Connectors.Common.WsdlReference)((System.Collections.DictionaryEntry)Container.DataItem).Value).Description %></a></li></ItemTemplate>
      </asp:Repeater>
    </ul>
  </span>
  <span id="spanSchemaList" runat="server">
    <h2>Schema documents</h2>
    <ul>
      <asp:Repeater id="SchemaDocumentList" runat="server">
        <ItemTemplate><li><a href="<%# ((GALRENO.Web.Connectors.Common.SchemaReference)((System.Collections.DictionaryEntry)Container.DataItem).Value).Href %>"><%# ((GALRENO.Web.Connectors.Common.SchemaReference)((System.Collections.DictionaryEntry)Container.DataItem).Value).Description %></a></li></ItemTemplate>
      </asp:Repeater>
    </ul>
  </span>
</body>
</html>
