// Writes the WSDL documents that the service's WebServiceBinding Locations name, and the schemas
// of its messages under xsd/ and schema/, reflected from the service itself. Mono's reflector only imports a binding that has a Location, so the
// service's assemblies are copied with the Locations taken out, that copy is reflected, and each
// description of a binding namespace is written where its Location points.
// Usage: WsdlExport.exe BINFOLDER SITEFOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Web.Services.Description;
using System.Xml.Schema;
using Mono.Cecil;

class Program
{
	static int Main(string[] args)
	{
		string strBin = Path.GetFullPath(args[0]);
		string strSite = Path.GetFullPath(args[1]);
		string strCopy = Path.Combine(Path.GetTempPath(), "wsdlexport-" + Guid.NewGuid());
		Directory.CreateDirectory(strCopy);
		foreach (string strFile in Directory.GetFiles(strBin, "*.dll"))
			File.Copy(strFile, Path.Combine(strCopy, Path.GetFileName(strFile)));

		// Binding namespace -> the Location that the original names.
		Dictionary<string, string> locations = new Dictionary<string, string>();
		foreach (string strName in new[] { "GALRENO.Web.Connectors.Common.dll", "GALRENO.Web.Connectors.Planning.dll" })
		{
			string strPath = Path.Combine(strCopy, strName);
			using (AssemblyDefinition asm = AssemblyDefinition.ReadAssembly(File.ReadAllBytes(strPath) is byte[] bytes ? new MemoryStream(bytes) : null))
			{
				foreach (TypeDefinition type in asm.MainModule.Types)
					foreach (CustomAttribute attr in type.CustomAttributes)
						if (attr.AttributeType.FullName == "System.Web.Services.WebServiceBindingAttribute")
							for (int i = attr.Properties.Count - 1; i >= 0; i--)
								if (attr.Properties[i].Name == "Location")
								{
									string strNamespace = null;
									foreach (Mono.Cecil.CustomAttributeNamedArgument p in attr.Properties)
										if (p.Name == "Namespace") strNamespace = (string)p.Argument.Value;
									locations[strNamespace] = (string)attr.Properties[i].Argument.Value;
									attr.Properties.RemoveAt(i);
								}
				asm.Write(strPath);
			}
		}

		AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
		{
			string strPath = Path.Combine(strCopy, new AssemblyName(e.Name).Name + ".dll");
			return File.Exists(strPath) ? Assembly.LoadFile(strPath) : null;
		};
		Type service = Assembly.LoadFile(Path.Combine(strCopy, "GALRENO.Web.Connectors.Planning.dll"))
			.GetType("GALRENO.Web.Connectors.Planning.PlanningConnectorService");
		ServiceDescriptionReflector reflector = new ServiceDescriptionReflector();
		reflector.Reflect(service, "/PlanningConnectorService.asmx");
		// The message schemas go under xsd/, one file a namespace; each located document carries
		// them too, so that it stands alone.
		// The schemas that no other imports (the messages) go under xsd/, where the schema
		// validation loads them; those they import go under schema/ and are named by their imports.
		Dictionary<string, string> files = new Dictionary<string, string>();
		foreach (XmlSchema schema in reflector.Schemas)
		{
			Uri ns = new Uri(schema.TargetNamespace);
			files[schema.TargetNamespace] = ns.Host.Replace("www.", "") + ns.AbsolutePath.Replace('/', '-') + ".xsd";
		}
		HashSet<string> imported = new HashSet<string>();
		foreach (XmlSchema schema in reflector.Schemas)
			foreach (XmlSchemaObject include in schema.Includes)
			{
				XmlSchemaImport import = include as XmlSchemaImport;
				if (import != null && files.ContainsKey(import.Namespace))
				{
					import.SchemaLocation = "../schema/" + files[import.Namespace];
					imported.Add(import.Namespace);
				}
			}
		foreach (XmlSchema schema in reflector.Schemas)
		{
			string strDir = Path.Combine(strSite, imported.Contains(schema.TargetNamespace) ? "schema" : "xsd");
			Directory.CreateDirectory(strDir);
			using (StreamWriter writer = new StreamWriter(Path.Combine(strDir, files[schema.TargetNamespace])))
				schema.Write(writer);
		}
		foreach (ServiceDescription description in reflector.ServiceDescriptions)
		{
			string strLocation;
			if (!locations.TryGetValue(description.TargetNamespace, out strLocation))
				continue;
			foreach (XmlSchema schema in reflector.Schemas)
				description.Types.Schemas.Add(schema);
			string strFile = Path.Combine(strSite, strLocation.TrimStart('/'));
			Directory.CreateDirectory(Path.GetDirectoryName(strFile));
			description.Write(strFile);
		}
		return 0;
	}
}
