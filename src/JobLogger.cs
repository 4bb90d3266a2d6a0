using System;
using System.Configuration;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace CYRIVO.Runtime.Logging {
	public abstract class JobLogger : IJobLogger {
		// configuration section name and keys
		const string JobLoggerElementStr	= "CYRIVO.Runtime.Logging.JobLogger.Providers";
		const string JobLoggerConfigElementStr = "CYRIVO.Runtime.Logging.JobLogger.Settings";
		const string MinPriorityKeyString	= "MinPriority";
		const string LogLevelKeyString		= "LogLevel";
		
		// always have one logger
		static IJobLogger theLogger;

		// message logging configuration
		static int minPriority;
		static MessageLoggingLevel logLevel;
		
		public abstract void BeginLogging();
		public abstract void EndLogging();
		public abstract void Add(JobMessage entry);

		/// <summary>
		/// Each key maps to an assembly-qualified type name; types that fail to load or activate
		/// are skipped, and no load or activation failure is ever thrown to the caller.
		/// </summary>
		static IJobLogger GetConfiguredLogger() {
			IJobLogger logger = null;

			// get the logger configuration node (it probably won't exist)
			NameValueCollection loggers = ConfigurationManager.GetSection(JobLoggerElementStr) as NameValueCollection;
			if (loggers != null) {
				// look for loggers
				List<IJobLogger> loggerList = new List<IJobLogger>(loggers.AllKeys.Length);
				foreach (string name in loggers.AllKeys) {
					try {
						// activate the loggers, (second element of the pair) and add to the list
						Type loggerType = Type.GetType(loggers[name]);
						if (loggerType != null) {
							IJobLogger loggerObj = Activator.CreateInstance(loggerType) as IJobLogger;
							if (loggerObj != null) {
								loggerList.Add(loggerObj);
							}
						}
					} catch (Exception) {}
				}

				// With zero usable loggers the result is a NullJobLogger, so Get() never returns
				// null.
				if (loggerList.Count > 0)
					logger = new AggregateJobLogger(loggerList);

			}

			// none found (or none configured), just use the NullLogger
			if (logger == null) logger = new NullJobLogger();

			return logger;
		}

		private static void GetLoggingConfiguration() {			
			// defaults
			minPriority = 0;
			logLevel = MessageLoggingLevel.LevelFour;
			
			NameValueCollection configuration = ConfigurationManager.GetSection(JobLoggerConfigElementStr) as NameValueCollection;
			if (configuration != null) {
				// minimum priority
				string val = configuration[MinPriorityKeyString];
				if (val != null) {
					try {
						minPriority = Convert.ToInt32(val);
					} catch {}

					// Values outside 0-99, or unparsable text, fall back to 0, which lets every
					// message through.
					if (minPriority < 0 || minPriority > 99) minPriority = 0;
				}
				
				// min enabled level
				val = configuration[LogLevelKeyString];
				if (val != null) {
					// Starts invalid so that unparsable text fails the range check below and falls
					// back to LevelFour.
					logLevel = (MessageLoggingLevel)(-1);
					try {
						logLevel = (MessageLoggingLevel)Convert.ToInt32(val);
					} catch {}
					
					// Any number outside None..LevelFour (0-4) resets to LevelFour, e.g. "7"
					// becomes LevelFour.
					if (logLevel > MessageLoggingLevel.LevelFour || logLevel < MessageLoggingLevel.None) {
						logLevel = MessageLoggingLevel.LevelFour;
					}
				}
			}
		}

		// this instance is singular
		public static IJobLogger Get() { return theLogger; }


		/// <summary>
		/// Settings must load before the logger is built, since the loggers it creates read them
		/// through ShouldLog.
		/// </summary>
		static JobLogger() {
			GetLoggingConfiguration();
			theLogger = GetConfiguredLogger();
		}
		
		protected JobLogger() { }
		
		protected int MinPriority { get { return minPriority; } }
		protected MessageLoggingLevel LogLevel { get { return logLevel; } }
		
		/// <summary>
		/// Only None disables logging; the other levels are not compared here. With MinPriority 20,
		/// a message of priority 20 passes and one of 19 does not.
		/// </summary>
		protected virtual bool ShouldLog(JobMessage msg) {
			// the numeric message priority must be in the enabled level and greater or equal to the min priority
			return logLevel != MessageLoggingLevel.None && minPriority <= msg.Priority;
		}
	}
}
