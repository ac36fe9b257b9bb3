namespace GALRENO.UniformAppServices
{
	/// <summary>
	/// Summary description for DbConstants.
	/// </summary>
	public class DbConstants
	{
		/// <summary>
		/// Unquoted keyword text for building SQL, distinct from the quoted string 'NULL'.
		/// </summary>
		public const string DB_NULL_STRING = "NULL";
		public const string UNI_SYSTEM_USER = "SYSTEM";
		
		private DbConstants()
		{
		}
	}
}
