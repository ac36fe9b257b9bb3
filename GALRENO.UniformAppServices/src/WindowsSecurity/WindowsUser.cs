using System.Xml.Serialization;

namespace GALRENO.UniformAppServices.WindowsSecurity
{
	/// <summary>
	/// This class encapsulates details for a windows identity
	/// </summary>
	public class WindowsUser
	{
		public string UserName;
		public string DomainName;
		public string Password;
		public bool Impersonate = false;
	}
}
