/*
 * Constraint record from PRCONSTRNT. GetBlpuConstraints finds the records linked to a property
 * through PRCNLINK and returns null for a null or empty key.
 */
using GALRENO.Persistence;
using GALRENO.Persistence.Auditing;
using GALRENO.UniformAppServices;
using NullableTypes;
using System;

namespace GALRENO.Modules.PR
{
	public class PropertyConstraint
	{
		public string KeyVal;
		public string ReferenceValue;
		public string ConstraintType;
		public string Name;
		public string Description;
		public string U_VERSION;
		public string Status;
		public NullableDateTime EffectiveDate;
		public NullableDateTime CeasedDate;
		public NullableDecimal Buffer;
	}
}
