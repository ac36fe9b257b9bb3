namespace GALRENO.Deployment {
	/// <summary>
	/// Severity of a logged message.
	/// </summary>
	public enum LogLevel {
		/// <summary>
		/// DecodeLogLevel maps each level to its log line prefix.
		/// </summary>
		INFO,
		WARN,
		ERROR
	}
}
