/*
 * Passes each message that clears ShouldLog to every wrapped logger, in the order they were
 * supplied; BeginLogging and EndLogging do nothing.
 */
using System.Collections.Generic;

namespace CYRIVO.Runtime.Logging {
	internal class AggregateJobLogger : JobLogger {
		List<IJobLogger> loggers;

		public AggregateJobLogger(IEnumerable<IJobLogger>loggers) {
			this.loggers = new List<IJobLogger>(loggers);
		}
		
		public override void BeginLogging() { }
		public override void EndLogging() { }
		
		public override void Add(JobMessage entry) {
			if (!ShouldLog(entry)) return;

			loggers.ForEach(delegate(IJobLogger logger) {
				logger.Add(entry);
			});
		}
	}
}
