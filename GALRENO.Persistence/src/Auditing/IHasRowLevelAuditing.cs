using NullableTypes;

namespace GALRENO.Persistence.Auditing
{
	/// <summary>
	/// A row that records when it was created and last updated.
	/// </summary>
	public interface IHasRowLevelAuditing
	{
		NullableDateTime UpdateDate { set; }
		NullableDateTime CreateDate { set; }
	}
}
