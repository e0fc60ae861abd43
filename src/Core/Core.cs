/*
 * Runs one strategy at a time per machine: ExecutionCoordinator takes a named global mutex, hands
 * a stderr Logger to the strategy, and turns its result or any exception into an exit code.
 */
using NationalInstruments.UDC.Core.Logging;

namespace NationalInstruments.UDC.Core
{
    public enum UdcApplicationType
    {
        IntegratedPerformanceFeedback
    }

    public enum ExitCode
    {
        Success = 0,
        Failure = 1,
        AlreadyRunning = 2
    }

    public interface ICoordinatorStrategy
    {
        UdcApplicationType ApplicationType { get; }

        string GlobalMutexName { get; }

        string Name { get; }

        ExitCode Run(ILogger udcLogger);
    }

    public sealed class ExecutionCoordinator
    {
        private readonly ICoordinatorStrategy strategy;

        public ExecutionCoordinator(ICoordinatorStrategy strategy)
        {
            this.strategy = strategy;
        }

        public ExitCode Run()
        {
            var logger = new Logger();
            using var mutex = new Mutex(false, @"Global\" + strategy.GlobalMutexName);
            // A zero timeout tests the mutex without waiting, so a second instance returns
            // AlreadyRunning at once.
            if (!mutex.WaitOne(0))
            {
                return ExitCode.AlreadyRunning;
            }

            try
            {
                return strategy.Run(logger);
            }
            catch (Exception exception)
            {
                // Any exception from the strategy is logged by its message only and reported as
                // Failure.
                logger.Log($"{strategy.Name} failed: {exception.Message}");
                return ExitCode.Failure;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }
    }
}
