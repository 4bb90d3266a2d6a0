/*
 * Checks JobMessage in process: defaults left by the shorter constructors, clamping of priority
 * into 0-99, and FriendlySourceName at the enum's edges.
 */
using System.Diagnostics;
using Xunit;

namespace CYRIVO.Runtime.Logging.Tests {
	public class JobMessageTests {
		[Fact]
		public void ShorterConstructorsLeaveTextsEmptyAndPriorityZero() {
			JobMessage msg = new JobMessage("Startup", 1, TraceEventType.Start, JobMessageSource.Application);

			Assert.Equal(0, msg.Priority);
			Assert.Equal("", msg.Message);
			Assert.Equal("", msg.Cause);
			Assert.Equal("", msg.Recovery);
			Assert.Null(msg.ExtendedProperties);
		}

		[Theory]
		[InlineData(150, 99)]
		[InlineData(-5, 0)]
		public void PriorityIsClampedTo0To99(int given, int kept) {
			Assert.Equal(kept, new JobMessage("Import", 2, TraceEventType.Error, JobMessageSource.DataGate, given).Priority);
		}

		[Theory]
		[InlineData(JobMessageSource.LastEnumValue, "Unknown")]
		[InlineData((JobMessageSource)42, "42")]
		public void FriendlySourceNameCoversTheEdgesOfTheEnum(JobMessageSource src, string name) {
			Assert.Equal(name, JobMessage.FriendlySourceName(src));
		}
	}
}
