/*
 * Reads upload, logging, test-mode and size settings from environment variables afresh on each
 * call; Config supplies defaults where a variable is unset.
 */
namespace NationalInstruments.UDC.Core.Configuration
{
    public enum TestMode
    {
        Disabled,
        Enabled
    }

    public interface IConfig
    {
        string UploadServer { get; }

        string GetLoggingDirectory();

        TestMode GetTestMode();

        long GetMaxFeedbackSize();
    }

    public sealed class Config : IConfig
    {
        private readonly UdcApplicationType applicationType;

        public Config(UdcApplicationType applicationType)
        {
            this.applicationType = applicationType;
        }

        public string UploadServer => Environment.GetEnvironmentVariable("UDC_UPLOAD_SERVER");

        /// <summary>
        /// When the variable is unset, the enum name is appended directly to the temp path with no
        /// separator added.
        /// </summary>
        public string GetLoggingDirectory() => Environment.GetEnvironmentVariable("UDC_LOGGING_DIRECTORY") ?? Path.GetTempPath() + applicationType;

        /// <summary>
        /// Only the exact, case-sensitive value Enabled turns test mode on.
        /// </summary>
        public TestMode GetTestMode() => Environment.GetEnvironmentVariable("UDC_TEST_MODE") == "Enabled" ? TestMode.Enabled : TestMode.Disabled;

        /// <summary>
        /// The default is 10 × 1024 × 1024 bytes; a non-numeric value makes long.Parse throw.
        /// </summary>
        public long GetMaxFeedbackSize() => long.Parse(Environment.GetEnvironmentVariable("UDC_MAX_FEEDBACK_SIZE") ?? "10485760");
    }
}
