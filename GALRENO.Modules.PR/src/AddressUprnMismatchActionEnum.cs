namespace GALRENO.Modules.PR
{
	/// <summary>
	/// The action to take when a supplied address does not match the supplied UPRN.
	/// </summary>
	public enum AddressUprnMismatchActionEnum : int
	{
		/// <summary>
		/// RaiseException is zero, the value an uninitialised field of this type holds.
		/// </summary>
		RaiseException = 0,
		AllowMismatch = 1,
		DiscardUprn = 2,
		UseBestMatchingLpiAddress = 3,
	}
}
