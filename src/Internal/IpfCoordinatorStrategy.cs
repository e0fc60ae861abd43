/*
 * Uploads and then deletes the feedback archives in each subdirectory of the configured logging
 * directory, unless test mode is enabled. The constructor assembles the config, file helper and
 * uploader, and Run walks the directories and hands each one to the uploader.
 */
using NationalInstruments.UDC.Core;
using NationalInstruments.UDC.Core.Configuration;
using NationalInstruments.UDC.Core.Helpers;
using NationalInstruments.UDC.Core.Logging;
using NationalInstruments.UDC.Core.Uploading;

namespace NationalInstruments.UDC.Ipf.Internal
{
    internal sealed class IpfCoordinatorStrategy : ICoordinatorStrategy
    {
        private const UdcApplicationType ApplicationType = UdcApplicationType.IntegratedPerformanceFeedback;

        private readonly IFileHelper fileHelper;
        private readonly IDirectoryUploader directoryUploader;

        public static string GlobalMutexName { get; } = "41017AB5-02D2-41e4-A6C4-E7555197B5B6";

        /// <summary>
        /// Builds a config for the IPF application type and passes no uploader, so the internal
        /// constructor creates a DirectoryUploader from that same config.
        /// </summary>
        public IpfCoordinatorStrategy()
            : this(new Config(ApplicationType), new FileHelper())
        {
        }

        internal IpfCoordinatorStrategy(IConfig config, IFileHelper fileHelper, IDirectoryUploader directoryUploader = null)
        {
            // Replaces an omitted uploader with a default one before storing it, so the field is
            // never null.
            directoryUploader = directoryUploader ?? new DirectoryUploader(config);
            Config = config;
            this.fileHelper = fileHelper;
            this.directoryUploader = directoryUploader;
        }

        UdcApplicationType ICoordinatorStrategy.ApplicationType => ApplicationType;

        string ICoordinatorStrategy.GlobalMutexName => GlobalMutexName;

        /// <inheritdoc />
        public string Name => "IpfCoordinator";

        /// <inheritdoc />
        public bool ShouldLogSession => false;

        /// <inheritdoc />
        public IConfig Config { get; }

        /// <inheritdoc />
        public ExitCode Run(ILogger udcLogger)
        {
            var loggingDirectory = Config.GetLoggingDirectory();
            foreach (var directory in fileHelper.EnumerateDirectories(loggingDirectory))
            {
                // Only perform archive uploads if the test mode is not enabled.
                if (Config.GetTestMode() != TestMode.Enabled)
                {
                    // Test mode is re-read for each directory, and the directory's own name, taken
                    // from its path, is passed along with it.
                    directoryUploader.UploadAndDeleteArchivesInDirectory(
                        directory,
                        Config.UploadServer,
                        fileHelper.DirectoryNameFromPath(directory),
                        Config.GetMaxFeedbackSize());
                }
            }

            // Success is returned whatever the uploads did, including when there are no
            // subdirectories.
            return ExitCode.Success;
        }
    }
}
