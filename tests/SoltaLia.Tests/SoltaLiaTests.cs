/*
 * Runs SoltaLia through stubs/start.sh in a fresh home folder and checks the files and exit code
 * it leaves behind. StartedProgram seeds that folder's app subfolder, starts the script and
 * presses Return on each DorreTra message box until the script exits. UpdateRun is a class
 * fixture, so the single update run it starts is shared by both UpdateTests facts. SoltaLiaTests
 * starts its own runs, and it also calls the private CheckForExtractFile through reflection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

//stubs/start.sh serves on fixed ports and builds the program: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProjectSoltaLia.Tests
{
    //SoltaLia.exe run as its application runs it, through stubs/start.sh, pressing OK on each message box
    public class StartedProgram
    {
        /// <summary>
        /// With a base directory such as tests/SoltaLia.Tests/bin/Debug/net6.0/, the five ".."
        /// steps lead back to the folder that holds stubs.
        /// </summary>
        static readonly string Root = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "/../../../../..");

        //CopyRenameFile splits paths on "_": these hold none, wherever the project is cloned
        public readonly string Home = "/tmp/SoltaLiaTest" + Guid.NewGuid().ToString("N");
        public readonly int ExitCode;

        /// <summary>
        /// Each file named in filesInProgramFolder holds its own name as text, so its bytes are
        /// easy to tell apart from any real executable.
        /// </summary>
        public StartedProgram(string argument, params string[] filesInProgramFolder)
        {
            Directory.CreateDirectory(Home + "/app");
            foreach (string name in filesInProgramFolder)
                File.WriteAllText(Home + "/app/" + name, name);

            ProcessStartInfo info = new ProcessStartInfo("bash", Root + "/stubs/start.sh " + argument) { UseShellExecute = false };
            info.EnvironmentVariables["SOLTALIA_HOME"] = Home;
            using (Process start = Process.Start(info))
            {
                // Polls once a second for at most 120 seconds; each second, every visible window
                // titled exactly DorreTra gets a Return key, so a message box can't keep the
                // script waiting.
                for (int second = 0; second < 120 && !start.WaitForExit(1000); second++)
                    foreach (string box in Run("xdotool", "search --onlyvisible --name ^DorreTra$").Split('\n'))
                        if (box != "")
                            Run("xdotool", "key --window " + box + " Return");
                // Read only after the loop, because a process's exit code is available only once
                // the process has exited.
                ExitCode = start.ExitCode;
            }
        }

        static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Standard output is read to the end before waiting, so a full output pipe can't
                // block the child while this side waits for it.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }

    public class UpdateRun : StartedProgram
    {
        /// <summary>
        /// Uses the same dd-MMM-yyyy form as the backup names, so a backup made by the run can be
        /// matched by its date.
        /// </summary>
        public static readonly string Today = DateTime.Now.ToString("dd-MMM-yyyy");
        public static readonly string OldBackup = "DorreTra_OV_01-Jan-2020_10-00-00.exe";
        /// <summary>
        /// A backup from today seeded at 01-00-00, next to one from 2020, lets the run show which
        /// backups it deletes and which it keeps.
        /// </summary>
        public static readonly string TodaysBackup = "DorreTra_OV_" + Today + "_01-00-00.exe";

        public UpdateRun() : base("DorreTra.zip", OldBackup, TodaysBackup) { }
    }

    public class SoltaLiaTests
    {
        [Fact]
        public void StartWithNoFileExitsCleanly()
        {
            Assert.Equal(0, new StartedProgram("").ExitCode);
        }

        [Fact]
        public void UnsupportedFileKeepsTheInstalledApplication()
        {
            StartedProgram run = new StartedProgram("notes.txt");
            Assert.Equal(File.ReadAllBytes(run.Home + "/old/DorreTra.exe"), File.ReadAllBytes(run.Home + "/app/DorreTra.exe"));
        }

        [Fact]
        public void ExtractRefusesMissingFilesAndOtherFormats()
        {
            MethodInfo checkForExtractFile = typeof(SoltaLia).GetMethod("CheckForExtractFile", BindingFlags.NonPublic | BindingFlags.Instance);
            string notes = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(notes, "not an archive");
            using (SoltaLia form = new SoltaLia())
            {
                // An existing file with an extension other than .zip gives the format message.
                Assert.Equal("File format not supported.", checkForExtractFile.Invoke(form, new object[] { notes }));
                // A missing .zip gives the not-found message rather than the format one.
                Assert.Equal("File not Found.", checkForExtractFile.Invoke(form, new object[] { notes + ".zip" }));
            }
        }
    }

    public class UpdateTests : IClassFixture<UpdateRun>
    {
        readonly UpdateRun update;

        public UpdateTests(UpdateRun update)
        {
            this.update = update;
        }

        [Fact]
        public void UpdateFetchesBacksUpInstallsAndRestartsTheApplication()
        {
            string app = update.Home + "/app/";
            Assert.Equal(0, update.ExitCode);
            Assert.Equal(File.ReadAllBytes(update.Home + "/ftp/NewVersion/DorreTra.zip"), File.ReadAllBytes(app + "DorreTra.zip"));
            string[] backups = Directory.GetFiles(app, "DorreTra_OV_" + UpdateRun.Today + "_*.exe");
            // Skips the seeded backup, so the file found is the one that this run made.
            string backup = Array.Find(backups, path => Path.GetFileName(path) != UpdateRun.TodaysBackup);
            Assert.Equal(File.ReadAllBytes(update.Home + "/old/DorreTra.exe"), File.ReadAllBytes(backup));
            Assert.Equal(File.ReadAllBytes(update.Home + "/new/DorreTra.exe"), File.ReadAllBytes(app + "DorreTra.exe"));

            // Waits up to 20 × 0.5 s = 10 s, because the restarted application can write
            // started.txt after start.sh has exited.
            for (int wait = 0; wait < 20 && !File.Exists(app + "started.txt"); wait++)
                Thread.Sleep(500);
            Assert.StartsWith("DorreTra.exe (updated) started", File.ReadAllText(app + "started.txt"));
        }

        [Fact]
        public void UpdateDeletesOnlyBackupsFromBeforeToday()
        {
            Assert.False(File.Exists(update.Home + "/app/" + UpdateRun.OldBackup));
            Assert.True(File.Exists(update.Home + "/app/" + UpdateRun.TodaysBackup));
        }
    }
}
