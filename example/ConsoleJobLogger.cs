using System;
using CYRIVO.Runtime.Logging;

namespace Example {
	/// <summary>
	/// The example's provider: named in App.config, created by JobLogger through its public
	/// parameterless constructor, and prints one line for each message it receives.
	/// </summary>
	public class ConsoleJobLogger : IJobLogger {
		public void Add(JobMessage entry) {
			Console.WriteLine("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", entry.Class, entry.ID, entry.Type,
				entry.SourceAsString, entry.Priority, entry.Message, entry.Cause, entry.Recovery);
		}
	}
}
