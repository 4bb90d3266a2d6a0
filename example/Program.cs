using System.Collections.Generic;
using System.Diagnostics;
using CYRIVO.Runtime.Logging;

namespace Example {
	static class Program {
		static void Main() {
			// below MinPriority 20: dropped by the shared logger
			new JobMessage("Startup", 1, TraceEventType.Start, JobMessageSource.Application).Write();

			// at, above and far above MinPriority: reach the configured provider
			new JobMessage("Import", 2, TraceEventType.Warning, JobMessageSource.DataGate, 20,
				"Input file is empty", "The export wrote no rows", "Run the export again").Write();
			new JobMessage("Import", 3, TraceEventType.Error, JobMessageSource.AvrRuntime, 50,
				"Row rejected", "Invalid date").Write();
			new JobMessage("Shutdown", 4, TraceEventType.Critical, JobMessageSource.MonarchFramework, 150,
				"Job aborted", "Disk full", "Free space and restart the job",
				new Dictionary<string, object> { { "Disk", "/data" } }).Write();

			// handed to a logger of the caller's choice, whatever the configuration says
			new JobMessage("Audit", 5, TraceEventType.Verbose, JobMessageSource.LoggingFramework, 0,
				"Handed over directly").WriteToLog(new ConsoleJobLogger());
		}
	}
}
