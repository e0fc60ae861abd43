/*
 * Uploads each top-level .zip archive within the size cap by HTTP PUT to server/name/file, and
 * deletes it only after a successful response.
 */
using NationalInstruments.UDC.Core.Configuration;

namespace NationalInstruments.UDC.Core.Uploading
{
    public interface IDirectoryUploader
    {
        void UploadAndDeleteArchivesInDirectory(string directory, string uploadServer, string name, long maxFeedbackSize);
    }

    public sealed class DirectoryUploader : IDirectoryUploader
    {
        private static readonly HttpClient Client = new HttpClient();

        public DirectoryUploader(IConfig config)
        {
        }

        public void UploadAndDeleteArchivesInDirectory(string directory, string uploadServer, string name, long maxFeedbackSize)
        {
            foreach (var archive in Directory.GetFiles(directory, "*.zip"))
            {
                // Archives larger than maxFeedbackSize are skipped and left on disk; an archive
                // exactly at the cap is uploaded.
                if (new FileInfo(archive).Length <= maxFeedbackSize)
                {
                    var request = new HttpRequestMessage(HttpMethod.Put, $"{uploadServer}/{name}/{Path.GetFileName(archive)}")
                    {
                        Content = new ByteArrayContent(File.ReadAllBytes(archive))
                    };
                    // EnsureSuccessStatusCode throws on a non-2xx status, so this file is not
                    // deleted and the remaining archives are not processed.
                    Client.Send(request).EnsureSuccessStatusCode();
                    File.Delete(archive);
                }
            }
        }
    }
}
