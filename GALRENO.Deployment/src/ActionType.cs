namespace GALRENO.Deployment {
	/// <summary>
	/// All these types require slightly different deployment strategies.
	/// </summary>
	public enum ActionType {
		/// <summary>
		/// A PL/SQL package creation or body creation.
		/// </summary>
		PackageCreation,
		/// <summary>
		/// A pure SQL script containing a single view definition
		/// </summary>
		ViewCreation
	}
}
