/*
 * Contracts for accepting job messages and for supplying a logger.
 */
namespace CYRIVO.Runtime.Logging {
	public interface IJobLogger {
		void Add(JobMessage entry);
	}

	public interface IJobLoggerFactory {
		IJobLogger GetLogger();
	}

}
