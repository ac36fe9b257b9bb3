// Runs the property module against the database alias LIVE of App.config: the validator under
// the configured rules, then the helper's lookups. Usage: PropertyModule.exe [UPRN] [ADDRESS]
using System;
using GALRENO.Modules.PR;
using GALRENO.Persistence;

class Program
{
	static void Main(string[] args)
	{
		// With no arguments, a sample UPRN and a sample address are used. A single argument
		// replaces only the UPRN.
		string strUprn = args.Length > 0 ? args[0] : "100012345678";
		string strAddress = args.Length > 1 ? args[1] : "2 LOW ROAD";
		// One session serves both the validator and the helper, and it is closed when the using
		// block ends, after every lookup.
		using (PersistenceSession session = new PersistenceSession("LIVE"))
		{
			PropertyDatabaseLinkValidator validator = new PropertyDatabaseLinkValidator(session);
			// The result may be null. The later BLPU lookups run only when a BLPU is found, since
			// they need its KeyVal.
			Blpu blpu = validator.ValidateUprn(strUprn, "DC");
			Console.WriteLine("BLPU for UPRN " + strUprn + ": " + (blpu == null ? "none" : blpu.KeyVal + " at " + blpu.MapEast + "," + blpu.MapNorth));
			AddressUprnPairValidationResult result = validator.ValidateAddressUprnPair(strUprn, strAddress);
			Console.WriteLine("Address \"" + strAddress + "\" valid: " + result.AddressUprnPairIsValid + ", discard UPRN: " + result.DiscardUprn + ", replacement: " + result.ReplacementAddress);

			PropertyDatabaseHelper helper = new PropertyDatabaseHelper(session);
			Console.WriteLine("Best address: " + helper.GetBestMatchingLpiAddress(strUprn));
			foreach (Lpi lpi in helper.GetLpisByUprn(strUprn))
				Console.WriteLine("  LPI " + lpi.LPIKeyval + ": " + lpi.Address);
			if (blpu != null)
			{
				BlpuAdditionalInfo info = helper.GetBlpuAdditionalInfo(blpu.KeyVal);
				if (info != null)
					Console.WriteLine("Parish " + info.ParishName + ", ward " + info.WardName + ", site area " + info.SiteArea + ", created " + info.DateCreated);
				foreach (PropertyConstraint constraint in helper.GetBlpuConstraints(blpu.KeyVal))
					Console.WriteLine("  Constraint " + constraint.ReferenceValue + ": " + constraint.Name);
			}
			// S1, SD1 and substreet 11 are fixed keys whose results are used directly, so the
			// program expects these records in the LIVE database.
			PrStreet street = helper.GetStreetByKeyVal("S1");
			PrStreetDescription desc = helper.GetStreetDescriptionByKeyVal("SD1");
			Console.WriteLine("Street S1: USRN " + street.Usrn + ", " + desc.StreetName + ", " + desc.TownName);
			Console.WriteLine("ESU links of S1: " + helper.GetEsuStreetLinksByStreet("S1").Length);
			// The substreet lookup takes a NullableDecimal, whereas the BLPU lookup just below
			// takes the plain number 11.
			PrSubstreet substreet = helper.GetSubstreetByID(new NullableTypes.NullableDecimal(11));
			Console.WriteLine("Substreet 11: " + substreet.Description + ", BLPUs: " + helper.GetSubstreetBlpus(11).Length);
		}
	}
}
