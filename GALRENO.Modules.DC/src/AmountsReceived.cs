using System;

namespace GALRENO.Modules.XP
{
	/// <summary>
	/// A payment received (XPAMTREC), recorded against a case of a module.
	/// </summary>
	public class AmountsReceived
	{
		public DateTime DateReceived;
		public decimal AmountReceived;
		public string PaymentMethod;
		public string PayerName;
		public string PayerAddress;
		public string NameOnCheque;
	}
}
