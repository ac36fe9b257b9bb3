// The helper library in use: command-line parsing, TypeBinder conversions into NullableTypes and
// char fields, date and SQL formatting, Welsh characters and an XSL transform.
// Usage: HelperLibrary.exe [-amount=12.50] [-flag=Y] [-name=O'Brien]
using System;
using System.Reflection;
using GALRENO.UniformAppServices;
using NullableTypes;

/// <summary>
/// Its fields are set by name from plain strings through the binder, so each field's type is what
/// that string has to become.
/// </summary>
class Payment
{
	public NullableDecimal Amount;
	public YesNoCharField Flag;
	public string Name;
}

class Program
{
	static void Main(string[] args)
	{
		CommandLineArgParser arguments = new CommandLineArgParser(args);
		Payment payment = new Payment();
		TypeBinder binder = new TypeBinder();
		// Where the parser gives null for an option, ?? supplies the default, so the program also
		// runs with no arguments.
		ReflectionUtils.SetNamedMemberValue(payment, "Amount", MemberTypes.Field, arguments["amount"] ?? "12.50", binder);
		ReflectionUtils.SetNamedMemberValue(payment, "Flag", MemberTypes.Field, arguments["flag"] ?? "Y", binder);
		ReflectionUtils.SetNamedMemberValue(payment, "Name", MemberTypes.Field, arguments["name"] ?? "O'Brien", binder);

		Console.WriteLine("Amount: " + payment.Amount + ", flag: " + payment.Flag + ", name: " + payment.Name);
		// The name is escaped before it is wrapped. If it were wrapped first, the escape would
		// also act on the wrapping apostrophes.
		Console.WriteLine("SQL: WHERE NAME = " + SqlFormatter.WrapStringWithApostrophes(SqlFormatter.EscapeApostrophes(payment.Name)) +
			" AND PAID = " + SqlFormatter.DateAsOraToDateString(DateTime.Today));
		Console.WriteLine("Today: " + DateFormatter.GetFormattedDate(DateTime.Today) + " (" + DateFormatter.DayToOrdinal(DateTime.Today) + ")");
		Console.WriteLine("Welsh: " + LanguageHelper.Welshify("Y Bont Fawr, T^y Newydd"));
		// The name passes through ReplaceReservedChars before it is spliced into the XML text. The
		// stylesheet's text output then writes "Paid by " followed by the payment element's text.
		Console.WriteLine(XslHelper.TransformFromString("<payment>" + XmlUtils.ReplaceReservedChars(payment.Name) + "</payment>",
			"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:output method='text'/>" +
			"<xsl:template match='/'>Paid by <xsl:value-of select='/payment'/></xsl:template></xsl:stylesheet>", null));
	}
}
