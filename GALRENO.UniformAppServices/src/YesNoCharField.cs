using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// A struct for storing Yes / No / Null values.  Includes appropriate type conversions.
	/// </summary>
	public struct YesNoCharField
	{
		private YesNoFieldValue m_value;

		/// <summary>
		/// Initialises a YesNoCharField from a YesNoFieldValue.
		/// </summary>
		public YesNoCharField(YesNoFieldValue value)
		{
			m_value = value;
		}


		/// <summary>
		/// Initialises a YesNoCharField from a string.
		/// String values can be upper or lower case.
		/// </summary>
		public YesNoCharField(string value)
		{
			m_value = stringToYesNoFieldValue(value);
		}


		public YesNoFieldValue Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}


		/// <summary>
		/// Converts a YesNoFieldValue to a YesNoCharField.
		/// </summary>
		public static implicit operator YesNoCharField(YesNoFieldValue value)
		{
			return new YesNoCharField(value);
		}


		/// <summary>
		/// Parses a String value to create a YesNoCharField.
		/// Null String values will result in a YesNoFieldValue of YesNoFieldValue.Null.
		/// String values can be upper or lower case.
		/// </summary>
		public static YesNoCharField Parse(string value)
		{
			YesNoFieldValue yesNoFieldValue = 
				stringToYesNoFieldValue(value);

			return new YesNoCharField(yesNoFieldValue);
		}

		
		/// <summary>
		/// Gets the string value for a YesNoCharField object.
		/// This can return one of the strings "Y", "N" or null.
		/// </summary>
		public override string ToString()
		{
			switch(Value)
			{
				case YesNoFieldValue.Null :
					return null;

				case YesNoFieldValue.Yes :
					return "Y";

				case YesNoFieldValue.No :
					return "N";

				default :
					throw new ArgumentOutOfRangeException("Value");

			}
		}


		private static YesNoFieldValue stringToYesNoFieldValue(string value)
		{
			YesNoFieldValue yesNoFieldValue;

			if (value != null)
			{
				value = value.ToUpper();
			}
			
			switch(value)
			{
				case "" :
				case null :
					yesNoFieldValue = YesNoFieldValue.Null;
					break;

				case "T" :
				case "Y" :
				case "YES" :
					yesNoFieldValue = YesNoFieldValue.Yes;
					break;

				case "F" :
				case "N" :
				case "NO" :
					yesNoFieldValue = YesNoFieldValue.No;
					break;

				default :
					throw new ArgumentOutOfRangeException("value", value, "YesNoCharField can only be set from string values of 'Y', 'N' or null.");
			}

			return yesNoFieldValue;
		}
	}
}
