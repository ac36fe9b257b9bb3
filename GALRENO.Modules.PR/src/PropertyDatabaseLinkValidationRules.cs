using System.Xml.Serialization;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Rules for property database linkage.
	/// </summary>
	public class PropertyDatabaseLinkValidationRules
	{
		/// <summary>
		/// These defaults apply when the configuration section is missing or leaves a field out,
		/// and they are the strictest settings.
		/// </summary>
		public bool AllowEmptyUprn = false;
		public bool AllowNonExistentUprn = false;
		public AddressUprnMismatchActionEnum AddressUprnMismatchAction = AddressUprnMismatchActionEnum.RaiseException;


		/// <summary>
		/// Default constructor.
		/// </summary>
		public PropertyDatabaseLinkValidationRules()
		{
		}
	}
}
