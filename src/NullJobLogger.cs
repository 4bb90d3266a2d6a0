/*
 * Discards every message; the fallback when no configured logger could be created.
 */
namespace CYRIVO.Runtime.Logging {
	class NullJobLogger : JobLogger {
		public override void BeginLogging() {}
		public override void Add(JobMessage entry) {}
		public override void EndLogging() {}
	}
}
