using System.Diagnostics.CodeAnalysis;
using NationalInstruments.UDC.Core;
using NationalInstruments.UDC.Ipf.Internal;

namespace NationalInstruments.UDC.Ipf
{
    /// <summary>
    /// This class runs the UDC IPF Coordinator, which uploads the feedback
    /// archives from the logging directory to the upload server.
    /// </summary>
    public static class IpfConsoleRunner
    {
        /// <summary>
        /// The main entry point.
        /// </summary>
        /// <returns>Exitcode of the UDC IPF Coordinator.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Main is entry point. It will not be called implicitly.")]
        public static int Main()
        {
            // The strategy supplies the work and settings, while ExecutionCoordinator drives the
            // run and produces the result whose numeric value becomes the process exit code.
            var strategy = new IpfCoordinatorStrategy();
            var exitCode = new ExecutionCoordinator(strategy).Run();
            // The cast passes the ExitCode value straight to the operating system, so its numbers
            // are what callers see.
            return (int)exitCode;
        }
    }
}
