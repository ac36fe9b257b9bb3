using System;

namespace NullableTypes
{
	/// <summary>
	/// A bool that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableBoolean : INullable
	{
		private readonly bool m_notNull;
		private readonly bool m_value;

		public NullableBoolean(bool value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public bool Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A short that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableInt16 : INullable
	{
		private readonly bool m_notNull;
		private readonly short m_value;

		public NullableInt16(short value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public short Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A int that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableInt32 : INullable
	{
		private readonly bool m_notNull;
		private readonly int m_value;

		public NullableInt32(int value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public int Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A long that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableInt64 : INullable
	{
		private readonly bool m_notNull;
		private readonly long m_value;

		public NullableInt64(long value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public long Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A float that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableSingle : INullable
	{
		private readonly bool m_notNull;
		private readonly float m_value;

		public NullableSingle(float value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public float Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A double that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableDouble : INullable
	{
		private readonly bool m_notNull;
		private readonly double m_value;

		public NullableDouble(double value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public double Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A decimal that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableDecimal : INullable
	{
		private readonly bool m_notNull;
		private readonly decimal m_value;

		public NullableDecimal(decimal value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public decimal Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public static explicit operator NullableDecimal(decimal x) { return new NullableDecimal(x); }

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A DateTime that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableDateTime : INullable
	{
		private readonly bool m_notNull;
		private readonly DateTime m_value;

		public NullableDateTime(DateTime value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public DateTime Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

	/// <summary>
	/// A string that can also be Null; the default value is Null.
	/// </summary>
	[Serializable]
	public struct NullableString : INullable
	{
		private readonly bool m_notNull;
		private readonly string m_value;

		public NullableString(string value) { m_value = value; m_notNull = true; }

		public bool IsNull { get { return !m_notNull; } }

		public string Value
		{
			get
			{
				if (IsNull) throw new InvalidOperationException("The value is Null.");
				return m_value;
			}
		}

		public override string ToString() { return IsNull ? "Null" : m_value.ToString(); }
	}

}