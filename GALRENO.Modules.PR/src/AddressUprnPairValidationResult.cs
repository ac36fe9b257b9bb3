using GALRENO.UniformAppServices;

namespace GALRENO.Modules.PR
{
	/// <summary>
	/// Logical representation of an result gained from validating a UPRN and address
	/// pair against LLPGs.
	/// </summary>
	public class AddressUprnPairValidationResult
	{
		/// <summary>
		/// Indicates whether or not the supplied address matches the BLPU for the 
		/// supplied UPRN.
		/// </summary>
		public bool AddressUprnPairIsValid;

		/// <summary>
		/// Indicates whether or not the UPRN supplied should be discarded.  This may be 
		/// the desired result if the supplied address does not match the BLPU for the 
		/// supplied UPRN and the system is configured to allow the discarding of invalid
		/// UPRNs.
		/// </summary>
		public bool DiscardUprn;

		/// <summary>
		/// Indicates wheter or not the address supplied on the interview should be replaced
		/// with a best matching address gained from an LLPG.
		/// </summary>
		public bool ReplaceAddress;

		/// <summary>
		/// The address to replace the supplied address with, if the ReplaceAddress field is true.
		/// </summary>
		public string ReplacementAddress;


		/// <summary>
		/// Default constructor.
		/// </summary>
		public AddressUprnPairValidationResult()
		{
		}

	}

}
