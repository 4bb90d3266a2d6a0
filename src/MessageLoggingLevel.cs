/*
 * Levels numbered from 0; None turns logging off in JobLogger.ShouldLog.
 */
namespace CYRIVO.Runtime.Logging {
	public enum MessageLoggingLevel {
        None = 0,
        LevelOne,
        LevelTwo,
        LevelThree,
        LevelFour	// default
	}
}
