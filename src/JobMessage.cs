/*
 * Holds one job log event: its class, id, trace type, source, priority, text fields and optional
 * extra properties. Each shorter constructor passes null or priority 0 down the chain to the
 * nine-argument one, which clamps priority into 0–99. Missing strings are stored as null and read
 * back as empty strings through NonNullValue. Write sends the message to the shared logger
 * returned by JobLogger.Get, while WriteToLog sends it to a given logger, which does its own
 * filtering.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace CYRIVO.Runtime.Logging {
	public class JobMessage {
		string cls;
		int id;
		JobMessageSource src;
		TraceEventType type;
		int priority;
		string message, cause, recovery;
		IDictionary<string, object> relatedInfo;

		// loggable message priority is in the inclusive range [0-99]
		public int Priority { get { return priority; } }		

		public string Message { get { return NonNullValue(message); } }
		public string Cause { get { return NonNullValue(cause); } }
		public string Recovery { get { return NonNullValue(recovery); } }
		/// <summary>
		/// Null when a shorter constructor was used; unlike the string properties, it is not
		/// replaced by an empty value.
		/// </summary>
		public IDictionary<string, object> ExtendedProperties { get { return relatedInfo; } }
		public string Class { get { return NonNullValue(cls); } }
		public JobMessageSource Source { get { return src; } }
		public string SourceAsString { get { return FriendlySourceName(src); } }
		public int ID { get { return this.id; } }
		public TraceEventType Type { get { return this.type; } }

		/// <summary>
		/// Maps each known source to a display name, treating LastEnumValue like Unknown; any other
		/// integer cast to the enum falls back to ToString, so (JobMessageSource)42 gives "42".
		/// </summary>
		public static string FriendlySourceName(JobMessageSource src) {
            switch (src) {
			case JobMessageSource.Application:
				return "Application";
			case JobMessageSource.AvrRuntime:
				return "Visual RPG Runtime";
			case JobMessageSource.DataGate:
				return "DataGate";
			case JobMessageSource.LoggingFramework:
				return "Job Logging";
			case JobMessageSource.MonarchFramework:
				return "Monarch Framework";
			case JobMessageSource.LastEnumValue:
			case JobMessageSource.Unknown:
				return "Unknown";
			default:
				return src.ToString();
			}
		}

		static string NonNullValue(string inVal) {
			return (inVal == null) ? string.Empty : inVal;
		}

		/// <summary>
		/// Goes through the shared logger, so whether anything is recorded depends on configuration
		/// and this message's priority.
		/// </summary>
		public void Write() { WriteToLog(JobLogger.Get()); }
		public void WriteToLog(IJobLogger log) { log.Add(this); }

		// message plus cause, recovery and extended properties
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source, int priority, string msg, string causeMsg, string recoveryMsg, IDictionary<string, object> info) {
			this.cls		= msgClass;
			this.id			= id;
			this.type		= type;
			this.src		= source;
			// Stored as given, then clamped below, so 150 becomes 99 and -5 becomes 0.
			this.priority	= priority;
			this.message	= msg;
			this.cause		= causeMsg;
			this.recovery	= recoveryMsg;
			this.relatedInfo = info;

			// priority is in the inclusive range [0-99]
			if (this.priority > 99) this.priority = 99;
			else
			if (this.priority < 0) this.priority = 0;
		}

		// message plus explanation and recovery actions
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source, int priority, string msg, string causeMsg, string recoveryMsg)
		 : this(msgClass, id, type, source, priority, msg, causeMsg, recoveryMsg, null) { }

		// message plus cause but no recovery
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source, int priority, string msg, string causeMsg)
		 : this(msgClass, id, type, source, priority, msg, causeMsg, null) { }

		// message only
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source, int priority, string msg)
		 : this(msgClass, id, type, source, priority, msg, null) {}

		// event only
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source, int priority)
		 : this(msgClass, id, type, source, priority, null) {}

		// event with default priority
		public JobMessage(string msgClass, int id, TraceEventType type, JobMessageSource source)
		 : this(msgClass, id, type, source, 0) { }

	}
}
