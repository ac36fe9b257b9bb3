using System.Web;

namespace GALRENO.Web.Connectors.Common
{
	/// <summary>
	/// An interface that classes can implement to simplify loading of connector configuration objects from an 
	/// external source.  For example, in a Windows Forms testing context, a class could load a
	/// serialized configuration object from disk and pass it back to the calling code.
	/// </summary>
	public interface IConnectorConfigLoader
	{
		/// <summary>
		/// Implementations choose the source; the result is the object the help page expects under
		/// "ConnectorConfig".
		/// </summary>
		UniformConnectorConfiguration GetConnectorConfiguration();
	}
}
