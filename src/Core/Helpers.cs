/*
 * Puts directory listing and last-path-segment extraction behind IFileHelper so callers can
 * substitute them; FileHelper delegates straight to System.IO.
 */
namespace NationalInstruments.UDC.Core.Helpers
{
    public interface IFileHelper
    {
        IEnumerable<string> EnumerateDirectories(string path);

        string DirectoryNameFromPath(string path);
    }

    public sealed class FileHelper : IFileHelper
    {
        public IEnumerable<string> EnumerateDirectories(string path) => Directory.EnumerateDirectories(path);

        public string DirectoryNameFromPath(string path) => Path.GetFileName(path);
    }
}
