/*
 * Runs the built example as a child process and checks the shared logger end to end. Each run
 * writes its own config file into a temporary directory and compares what the console provider
 * printed. Run writes an App.config-style file and a runtime config pointing at it, then starts
 * the example with dotnet exec and returns its printed lines. Ids reduces those lines to their
 * message ids. The cases then assert which of messages 1-5 passed the configured filters and
 * providers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace CYRIVO.Runtime.Logging.Tests {
	/// <summary>
	/// JobLogger reads its configuration once per process, so each case runs the built example
	/// in a process of its own. The example writes messages 1-5 at priorities 0, 20, 50, 150
	/// (kept as 99) and 0; the last one goes through WriteToLog to its own provider.
	/// </summary>
	public class JobLoggerTests {
		const string ProvidersSection = "CYRIVO.Runtime.Logging.JobLogger.Providers";
		const string SettingsSection = "CYRIVO.Runtime.Logging.JobLogger.Settings";
		const string ConsoleProvider = "Example.ConsoleJobLogger, Example";
		const string MissingProvider = "Example.Missing, Example";

		static string Add(string key, string value) {
			return string.Format("<add key=\"{0}\" value=\"{1}\" />", key, value);
		}

		/// <summary>
		/// Runs the example with the given section contents (null leaves a section out), or with
		/// its shipped App.config when both are null; returns the lines its providers printed.
		/// </summary>
		static string[] Run(string providers, string settings) {
			string exampleDll = Path.Combine(AppContext.BaseDirectory, "Example.dll");
			// Each run gets a fresh directory, so config files written for one case never reach
			// another case's process; it is removed in the finally block even when an assertion
			// fails.
			DirectoryInfo dir = Directory.CreateTempSubdirectory();
			try {
				ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
				start.ArgumentList.Add("exec");
				if (providers != null || settings != null) {
					// Null contents are filtered out here, so passing only settings yields a
					// config that declares and fills just the settings section; both loops below
					// use this same sequence, keeping declarations and contents matched.
					var sections = new[] { (name: ProvidersSection, entries: providers), (name: SettingsSection, entries: settings) }
						.Where(s => s.entries != null);
					string config = Path.Combine(dir.FullName, "Example.dll.config");
					// NameValueSectionHandler makes each section a list of add key/value entries,
					// the form the Add helper produces.
					File.WriteAllText(config, "<configuration><configSections>"
						+ string.Concat(sections.Select(s => "<section name=\"" + s.name + "\" type=\"System.Configuration.NameValueSectionHandler\" />"))
						+ "</configSections>"
						+ string.Concat(sections.Select(s => "<" + s.name + ">" + s.entries + "</" + s.name + ">"))
						+ "</configuration>");

					// APP_CONFIG_FILE points ConfigurationManager at the config written here
					JsonNode runtimeConfig = JsonNode.Parse(File.ReadAllText(Path.ChangeExtension(exampleDll, ".runtimeconfig.json")));
					// The example's own runtime config is copied rather than rebuilt so its
					// framework settings still apply; only this property is added.
					runtimeConfig["runtimeOptions"]["configProperties"]["APP_CONFIG_FILE"] = config;
					string runtimeConfigFile = Path.Combine(dir.FullName, "Example.runtimeconfig.json");
					File.WriteAllText(runtimeConfigFile, runtimeConfig.ToJsonString());
					start.ArgumentList.Add("--runtimeconfig");
					start.ArgumentList.Add(runtimeConfigFile);
				}
				// The application path has to come after the --runtimeconfig option, since dotnet
				// exec takes its options before the app.
				start.ArgumentList.Add(exampleDll);

				using (Process example = Process.Start(start)) {
					// Output is read to the end before waiting, so the child cannot stall on a
					// full stdout pipe.
					string output = example.StandardOutput.ReadToEnd();
					example.WaitForExit();
					Assert.Equal(0, example.ExitCode);
					// TrimEntries strips the carriage return of Windows line endings and
					// RemoveEmptyEntries drops the empty piece after the final newline.
					return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
				}
			} finally {
				dir.Delete(true);
			}
		}

		// the ids of the messages printed, in order
		static string Ids(string providers, string settings) {
			// Field 1 is entry.ID in the provider's format, so "Import|2|Warning|..." contributes
			// "2".
			return string.Join(" ", Run(providers, settings).Select(line => line.Split('|')[1]));
		}

		[Fact]
		public void ShippedConfigPassesMinPriorityAndAbove() {
			// Message 1 at priority 0 is missing while 5 at priority 0 appears, because only Write
			// is filtered. Message 3 has no recovery text, leaving a trailing empty field. Sources
			// print as friendly names, not enum names.
			Assert.Equal(new[] {
				"Import|2|Warning|DataGate|20|Input file is empty|The export wrote no rows|Run the export again",
				"Import|3|Error|Visual RPG Runtime|50|Row rejected|Invalid date|",
				"Shutdown|4|Critical|Monarch Framework|99|Job aborted|Disk full|Free space and restart the job",
				"Audit|5|Verbose|Job Logging|0|Handed over directly||",
			}, Run(null, null));
		}

		[Fact]
		public void ProviderUnderTwoKeysReceivesEachPassingMessageTwice() {
			// The two keys give two provider entries, so messages 2-4 print twice; 5 prints once
			// because WriteToLog ignores the configured providers.
			Assert.Equal("2 2 3 3 4 4 5", Ids(Add("one", ConsoleProvider) + Add("two", ConsoleProvider), Add("MinPriority", "20")));
		}

		[Fact]
		public void LogLevelNoneLetsNothingThroughWrite() {
			Assert.Equal("5", Ids(Add("console", ConsoleProvider), Add("LogLevel", "0")));
		}

		[Theory]
		[InlineData("MinPriority", "100")]
		[InlineData("MinPriority", "twenty")]
		[InlineData("LogLevel", "7")]
		public void InvalidSettingsFallBackToPassingEveryMessage(string key, string value) {
			// An out-of-range MinPriority, a non-number and an unknown LogLevel all give the same
			// result as no filter: every message, including 1 at priority 0.
			Assert.Equal("1 2 3 4 5", Ids(Add("console", ConsoleProvider), Add(key, value)));
		}

		[Fact]
		public void UnusableProviderEntriesAreSkipped() {
			// An unresolvable type, one that is not an IJobLogger and one without a parameterless
			// constructor precede a working entry, which must still receive messages.
			string providers = Add("missing", MissingProvider)
				+ Add("notALogger", "System.Object")
				+ Add("noDefaultConstructor", "System.String")
				+ Add("console", ConsoleProvider);
			Assert.Equal("2 3 4 5", Ids(providers, Add("MinPriority", "20")));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void WithoutUsableProviderWriteDropsEveryMessage(bool providersSection) {
			Assert.Equal("5", Ids(providersSection ? Add("missing", MissingProvider) : null, Add("MinPriority", "0")));
		}
	}
}
