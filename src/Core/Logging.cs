/*
 * Logger writes each message as one line to standard error.
 */
namespace NationalInstruments.UDC.Core.Logging
{
    public interface ILogger
    {
        void Log(string message);
    }

    public sealed class Logger : ILogger
    {
        public void Log(string message) => Console.Error.WriteLine(message);
    }
}
