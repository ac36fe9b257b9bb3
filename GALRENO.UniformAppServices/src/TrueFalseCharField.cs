using System;

namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// A struct for storing True / Fale / Null values.  Includes appropriate type conversions.
	/// </summary>
	public struct TrueFalseCharField
	{
		private TrueFalseFieldValue m_value;

		/// <summary>
		/// Initialises a TrueFalseCharField from a TrueFalseFieldValue.
		/// </summary>
		public TrueFalseCharField(TrueFalseFieldValue value)
		{
			m_value = value;
		}

		/// <summary>
		/// Initialises a TrueFalseCharField from a string.
		/// String values can be upper or lower case.
		/// </summary>
		public TrueFalseCharField(string value)
		{
			m_value = stringToTrueFalseFieldValue(value);
		}

		public TrueFalseFieldValue Value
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
		/// Converts a TrueFalseFieldValue to a TrueFalseCharField.
		/// </summary>
		public static implicit operator TrueFalseCharField(TrueFalseFieldValue value)
		{
			return new TrueFalseCharField(value);
		}


		/// <summary>
		/// Parses a String value to create a TrueFalseCharField.
		/// Null String values will result in a TrueFalseFieldValue of TrueFalseFieldValue.Null.
		/// String values can be upper or lower case.
		/// </summary>
		public static TrueFalseCharField Parse(string value)
		{
			TrueFalseFieldValue trueFalseFieldValue = 
				stringToTrueFalseFieldValue(value);

			return new TrueFalseCharField(trueFalseFieldValue);
		}



		private static TrueFalseFieldValue stringToTrueFalseFieldValue(string value)
		{
			TrueFalseFieldValue trueFalseFieldValue;

			if (value != null)
			{
				value = value.ToUpper();
			}
		
			switch(value)
			{
				case "" :
				case null :
					trueFalseFieldValue = TrueFalseFieldValue.Null;
					break;

				case "1" :
				case "T" :
				case "TRUE" :
					trueFalseFieldValue = TrueFalseFieldValue.True;
					break;

				case "0" :
				case "F" :
				case "FALSE" :
					trueFalseFieldValue = TrueFalseFieldValue.False;
					break;

				case "Y" :
					trueFalseFieldValue = TrueFalseFieldValue.True;
					break;

				case "N" :
					trueFalseFieldValue = TrueFalseFieldValue.False;
					break;
				
				default :
					throw new ArgumentOutOfRangeException("value", value, "TrueFalseFieldValue can only be set from string values of 'T', 'F', 'Y', 'N' or null.");
			}

			return trueFalseFieldValue;
		}


		/// <summary>
		/// Gets the string value for a TrueFalseCharField object.
		/// This can return one of the strings "T", "F" or null.
		/// </summary>
		public override string ToString()
		{
			switch(Value)
			{
				case TrueFalseFieldValue.Null :
					return null;

				case TrueFalseFieldValue.True :
					return "T";

				case TrueFalseFieldValue.False :
					return "F";

				default :
					throw new ArgumentOutOfRangeException("Value");

			}
		}
	}
}
