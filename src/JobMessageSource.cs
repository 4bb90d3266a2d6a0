namespace CYRIVO.Runtime.Logging {
	public enum JobMessageSource {
		Unknown = 0,			// (debug source)
		LoggingFramework,		// (logging framework)
		DataGate,				// (data gate)
		AvrRuntime,				// Avr run-time code
		MonarchFramework,		// infrastructure in Monarch
		Application,			// a program (or thread) in user code
		
		/// <summary>
		/// Keep last so new sources go before it.
		/// </summary>
		LastEnumValue
	}
}
