/*
 * Runs the licensing clean-up against a real data folder and a running process, then checks the
 * result and every status line. The expected lines assume no service with the component name is
 * installed on the test machine.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using dorlavex_cleanup;
using Xunit;

namespace Alrinor.Tests
{
    public class CleanupTests
    {
        /// <summary>
        /// Collects the status lines in the order they are reported, so the test can compare the
        /// whole sequence.
        /// </summary>
        private class StatusLines : IUpdateStatus
        {
            public readonly List<string> Lines = new List<string>();
            public void UpdateStatus(string status) { Lines.Add(status); }
        }

        [Fact]
        public void CleanupRemovesServiceProcessesAndFolder()
        {
            string folder = LicensingCleanup.DataFolder;
            Directory.CreateDirectory(Path.Combine(folder, "keys"));
            File.WriteAllText(Path.Combine(folder, "licence.dat"), "x");
            File.WriteAllText(Path.Combine(folder, "keys", "key.bin"), "y");

            // Starts the program whose path SleepProgram.Create returns, with the argument "60".
            // Run() must end it, because the test then requires it to exit within 5000 ms.
            using (Process process = Process.Start(SleepProgram.Create("Dorlavex"), "60"))
            {
                var status = new StatusLines();
                new LicensingCleanup(status).Run();

                Assert.False(Directory.Exists(folder));
                Assert.True(process.WaitForExit(5000));
                Assert.Equal(new[] { "Removing service 'Dorlavex'...", "Service 'Dorlavex' not found.", "Ending running 'Dorlavex' processes...",
                    "Deleting folder '" + folder + "'...", "Folder '" + folder + "' deleted." }, status.Lines);

                // A second run on the same collector finds the folder already gone and reports
                // "not found" as its last line, so repeated runs are harmless.
                new LicensingCleanup(status).Run();
                Assert.Equal("Folder '" + folder + "' not found.", status.Lines.Last());
            }
        }
    }
}
