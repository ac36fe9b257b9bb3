namespace GALRENO.Deployment {
	/// <summary>
	/// Uni-System module mode required by an installation action.
	/// </summary>
	public enum ModuleMode {
		/// <summary>
		/// Modal actions run when the module's mlevel is anything but "1"; NonModal actions run
		/// when it is "1".
		/// </summary>
		Modal,
		NonModal,
		/// <summary>
		/// The script is installed whatever mode the module operates in.
		/// </summary>
		Any
	}
}
