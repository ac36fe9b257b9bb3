// Writes the documents that the service's WebServiceBinding Locations name (under wsdl/) and the
// schemas of its messages (under xsd/) into the site folder, reflected from the service itself.
// Usage: WsdlExport.exe SITEFOLDER
using System;
using System.IO;
using System.Web.Services.Description;
using System.Xml.Schema;
using GALRENO.Web.Connectors.Planning;

class Program
{
	static void Main(string[] args)
	{
		ServiceDescriptionReflector reflector = new ServiceDescriptionReflector();
		reflector.Reflect(typeof(PlanningConnectorService), "/PlanningConnectorService.asmx");
		foreach (ServiceDescription description in reflector.ServiceDescriptions)
		{
			Console.WriteLine(description.TargetNamespace + " " + description.RetrievalUrl);
		}
		int i = 0;
		foreach (XmlSchema schema in reflector.Schemas)
			Console.WriteLine("schema " + (i++) + " " + schema.TargetNamespace);
	}
}
