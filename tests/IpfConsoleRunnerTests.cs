/*
 * Checks a full run against a local HttpListener, using a 5-byte archive and a 20-byte archive
 * with a 10-byte cap, while the handler starts a second run during the first.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

namespace NationalInstruments.UDC.Ipf.Tests
{
    public class IpfConsoleRunnerTests
    {
        [Theory]
        [InlineData(200, "Disabled", 0, "/folder/small.zip", false)]
        [InlineData(200, "Enabled", 0, null, true)]
        [InlineData(500, "Disabled", 1, "/folder/small.zip", true)]
        public void MainUploadsArchivesUnderTheCap(int status, string testMode, int exitCode, string request, bool smallKept)
        {
            var root = Directory.CreateTempSubdirectory().FullName;
            var folder = Directory.CreateDirectory(Path.Combine(root, "folder")).FullName;
            File.WriteAllBytes(Path.Combine(folder, "small.zip"), new byte[5]);
            File.WriteAllBytes(Path.Combine(folder, "big.zip"), new byte[20]);
            Environment.SetEnvironmentVariable("UDC_UPLOAD_SERVER", "http://127.0.0.1:5391");
            Environment.SetEnvironmentVariable("UDC_LOGGING_DIRECTORY", root);
            Environment.SetEnvironmentVariable("UDC_TEST_MODE", testMode);
            Environment.SetEnvironmentVariable("UDC_MAX_FEEDBACK_SIZE", "10");
            using var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:5391/");
            listener.Start();
            string path = null;
            var secondStart = -1;
            // The handler runs while the first Main is still waiting on its PUT, so the nested
            // Main is expected to return 2, AlreadyRunning.
            listener.GetContextAsync().ContinueWith(context =>
            {
                path = context.Result.Request.Url.AbsolutePath;
                secondStart = IpfConsoleRunner.Main();
                context.Result.Response.StatusCode = status;
                context.Result.Response.Close();
            });

            // With status 500 the failed PUT should give exit code 1 and keep small.zip; in test
            // mode no request arrives, so path and secondStart keep their initial values.
            Assert.Equal(exitCode, IpfConsoleRunner.Main());
            Assert.Equal(request, path);
            Assert.Equal(request == null ? -1 : 2, secondStart);
            Assert.Equal(smallKept, File.Exists(Path.Combine(folder, "small.zip")));
            // big.zip exceeds the 10-byte cap in every case, so it is never uploaded or deleted.
            Assert.True(File.Exists(Path.Combine(folder, "big.zip")));
            Directory.Delete(root, true);
        }
    }
}
