/*
 * Holds fixed application metadata; Settings uses these values for the file path, the default
 * file's header, its version line and its update channel.
 */
namespace ShutdowNer
{
    class Info
    {
        public Info()
        {
        }

        internal static string ApplicationName { get; } = "ShutdowNer";
        internal static string ApplicationVersion { get; } = "1.4.0";
        internal static string CurrentRelease = "final";
        /// <summary>
        /// Static initializers run in textual order, so the two values above are already set; the
        /// result is "1.4.0 (final)" and does not change if CurrentRelease is reassigned later.
        /// </summary>
        internal static string ExactVersion { get; } = ApplicationVersion + " (" + CurrentRelease + ")";
        internal static string Release { get; } = "15";
        internal static string BuildDate { get; } = "10. Juli 2021 - 08:21 Uhr";
        internal static long BuildString { get; } = 202107100821;
    }
}
