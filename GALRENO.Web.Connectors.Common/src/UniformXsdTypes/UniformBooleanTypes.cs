/*
 * Defines XML enums for yes/no and true/false values, each with three states, and converters to
 * and from the char-field types of UniformAppServices. Each converter starts from Null and maps
 * the three states one to one, so the states keep their meaning in both directions.
 */
using GALRENO.UniformAppServices;

namespace GALRENO.Web.Connectors.Common.UniformXsdTypes
{
    /// <summary>
    /// Members take the values Null=0, No=1 and Yes=2, so an unset field of this type holds Null
    /// and serializes as "Null".
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/uniformtypes")]
    public enum YesNoField { Null, No, Yes };

   	/// <summary>
	/// Description of YesNoFieldConverter
	/// </summary>
	
	public sealed class YesNoFieldConverter
	{

		/// <summary>
		/// Reads the field's Value; any value outside the three cases leaves the result as Null.
		/// </summary>
		public static YesNoField FromYesNoCharField(YesNoCharField yesNoCharField)
		{
			YesNoField retVal = YesNoField.Null;
			switch(yesNoCharField.Value)
			{
				case YesNoFieldValue.No:
					retVal = YesNoField.No;
					break;
				case YesNoFieldValue.Yes:
					retVal = YesNoField.Yes;
					break;
				case YesNoFieldValue.Null:
					retVal = YesNoField.Null;
					break;
			}

			return retVal;
		}

		public static YesNoCharField ToYesNoCharField(YesNoField yesNoField)
		{
			// Starts from the Null value, so a number cast to YesNoField outside 0 to 2, such as
			// 5, comes back as Null.
			YesNoCharField retVal = YesNoFieldValue.Null;
			switch(yesNoField)
			{
				case YesNoField.No:
					retVal.Value = YesNoFieldValue.No;
					break;
				case YesNoField.Yes:
					retVal.Value = YesNoFieldValue.Yes;
					break;
				case YesNoField.Null:
					retVal.Value = YesNoFieldValue.Null;
					break;
			}
			
			return retVal;
		}
	}

    /// <summary>
    /// Members take the values Null=0, False=1 and True=2, so an unset field defaults to Null and
    /// serializes as "Null".
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.connector-vendor.example/schema/uniform/72b/common/uniformtypes")]
    public enum TrueFalseField { Null, False, True };
   	/// <summary>
	/// Description of TrueFalseFieldConverter
	/// </summary>
    
	public sealed class TrueFalseFieldConverter
	{
        /// <summary>
        /// Any char-field value not covered by the three cases returns Null.
        /// </summary>
        public static TrueFalseField FromTrueFalseCharField(TrueFalseCharField trueFalseCharField)
		{
			TrueFalseField retVal = TrueFalseField.Null;
			switch(trueFalseCharField.Value)
			{
                case TrueFalseFieldValue.False:
					retVal = TrueFalseField.False;
					break;
                case TrueFalseFieldValue.True:
					retVal = TrueFalseField.True;
					break;
                case TrueFalseFieldValue.Null:
					retVal = TrueFalseField.Null;
					break;
			}

			return retVal;
		}

        public static TrueFalseCharField ToTrueFalseCharField(TrueFalseField trueFalseField)
		{
			// Starts from Null, so an out-of-range input such as (TrueFalseField)7 returns Null.
			TrueFalseCharField retVal = TrueFalseFieldValue.Null;
			switch(trueFalseField)
			{
                case TrueFalseField.False:
					retVal.Value = TrueFalseFieldValue.False;
					break;
                case TrueFalseField.True:
					retVal.Value = TrueFalseFieldValue.True;
					break;
                case TrueFalseField.Null:
					retVal.Value = TrueFalseFieldValue.Null;
					break;
			}
			
			return retVal;
		}
	}

}
