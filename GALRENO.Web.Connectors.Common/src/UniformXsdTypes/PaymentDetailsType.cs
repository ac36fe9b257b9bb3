/*
 * Holds payment details read from XML and converts them into a domain AmountsReceived record. An
 * amount counts as supplied only when the serializer has set AmountReceivedSpecified.
 */
using System;
using System.Xml.Serialization;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
	/// <summary>
	/// Summary description for PaymentDetailsType.
	/// </summary>
	/// 
	[XmlTypeAttribute(Namespace=CommonConnectorNamespaceConstants.XMLNS_UNIFORMTYPES)]
	public  class PaymentDetailsType
	{		
		public decimal AmountReceived;

		[XmlIgnore]
		public bool AmountReceivedSpecified;

		public System.String PaymentMethod;
	
		public System.String PayerName;

		public System.String PayerAddress;

		public System.String NameOnCheque;

		/// <summary>
		/// Returns null when no amount element was present, even if payer fields were filled. With
		/// AmountReceived 25.00 supplied, the record gets 25.00, the four text fields copied as
		/// they are, and the server's local time as DateReceived.
		/// </summary>
		public GALRENO.Modules.XP.AmountsReceived MakePaymentDomainObject()
		{
			if(this.AmountReceivedSpecified)
			{
				GALRENO.Modules.XP.AmountsReceived amt = new GALRENO.Modules.XP.AmountsReceived();
				// The received date comes from the local clock at conversion time, not from the
				// message.
				amt.DateReceived = System.DateTime.Now;
				amt.AmountReceived = this.AmountReceived;
				amt.NameOnCheque = this.NameOnCheque;
				amt.PayerAddress = this.PayerAddress;
				amt.PayerName = this.PayerName;
				amt.PaymentMethod = this.PaymentMethod;

				return amt;
			}
			else
				return null;
		}
	}
}
