/*
 * Starts the built program as its own Mono process under a virtual display, in a fresh temporary
 * folder. The folder holds copies of the test binaries, a licence file with the chosen edition and
 * Mono's file-based registry with the chosen values. The run is killed after a set number of
 * seconds. The tests then read its logs, its home folder and the licence record to tell where
 * start-up stopped: at activation, in the main window with an engine, on the licence check, or
 * before the main window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DaldaLor.Code.DataAccess;
using Xunit;

namespace DaldaLor.Tests
{
    /// <summary>
    /// DaldaLor started as a user starts it: DaldaLor.exe (Program.Main) under Mono, in a folder of
    /// its own with its own registry, as the installer leaves them; the run is stopped after a while
    /// and read back from its log files, folders and history database.
    /// </summary>
    [Collection("DaldaLor")]
    public class StartTests
    {
        /// <summary>
        /// Runs the program for the given time with this edition in PALIDIN.licx and these registry
        /// values; returns its log and whether it was still running (waiting on a window) when stopped.
        /// </summary>
        static (string log, bool running) Start(string dir, int seconds, string edition, params (string name, string value)[] registry)
        {
            Directory.CreateDirectory(dir);
            // Files whose names begin with C: are Windows paths the program wrote; on this
            // platform each lands as one file name in the working folder, so they are left out of
            // the copy to keep earlier logs and data out of the new run.
            foreach (var f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => !Path.GetFileName(f).StartsWith("C:")))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
            File.WriteAllText(Path.Combine(dir, "PALIDIN.licx"), "{\"Edition\":\"" + edition + "\",\"EnterpriseEndpoint\":\"https://api.example\"}");
            // The program runs with dir as its working folder, so this Windows path resolves to a
            // file inside dir and exists, empty, for the program.
            File.WriteAllText(Path.Combine(dir, @"C:\Program Files\Acuant\AssureID\library\DocumentLibrary.ats"), "");
            // Mono's registry keeps each key as a folder of lowercase names under the path given
            // in MONO_REGISTRY_PATH, with the key's values in values.xml; each tuple becomes one
            // string value.
            var key = Path.Combine(dir, "reg", "LocalMachine", "software", "solteto", "palidin");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"), "<values>" + string.Concat(registry.Select(v =>
                $"<value name=\"{v.name}\" type=\"string\">{v.value}</value>")) + "</values>");
            // xvfb-run -a gives the program a display on a free server number, timeout sends
            // SIGKILL after the given seconds, and HOME points into dir so whatever the program
            // writes to its home folder can be checked there.
            var p = Process.Start(new ProcessStartInfo("bash", $"-c \"xvfb-run -a timeout -s KILL {seconds} mono DaldaLor.exe > out.txt 2>&1\"")
            {
                WorkingDirectory = dir, UseShellExecute = false,
                EnvironmentVariables = { ["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg"), ["HOME"] = Path.Combine(dir, "home") }
            });
            p.WaitForExit();
            // 124 is the status timeout gives for a command it had to stop, and 137 is 128 plus
            // SIGKILL's 9; either one means the program was still up at the deadline rather than
            // having exited.
            var running = p.ExitCode == 124 || p.ExitCode == 137;
            // Logs are joined in Trace, Info, Error order with missing files skipped, so the
            // result is empty if the program wrote none.
            return (string.Concat(new[] { "Trace", "Info", "Error" }.Select(l => Path.Combine(dir, $@"C:\ProgramData\PALIDIN\logs\{l}.txt")).Where(File.Exists).Select(File.ReadAllText)), running);
        }

        /// <summary>
        /// A new folder per run, so no registry, log or home output carries over between tests.
        /// </summary>
        static string NewDir() => Path.Combine(Path.GetTempPath(), "palidin-start-" + Guid.NewGuid());

        [Fact]
        public void NewMachine_OpensActivationBeforeTheMainWindow()
        {
            var dir = NewDir();
            var (log, running) = Start(dir, 25, "Base");
            Assert.True(running);
            Assert.DoesNotContain("Doc Engine found", log);
            Assert.False(Directory.Exists(Path.Combine(dir, "home", "Palidin")));
        }

        [Fact]
        public void ActivatedUnit_StartsItsRegisteredEngine_AndRunsTheShownSteps()
        {
            var dir = NewDir();
            var unit = Guid.NewGuid();
            var (log, running) = Start(dir, 45, "Base", ("PALIDINUnitKey", unit.ToString()), ("TenantId", Guid.NewGuid().ToString()), ("DOCENGINE", "ACUANT"));
            Assert.True(running);
            Assert.Contains("[InitializeDocEngine] - Doc Engine found: ACUANT.", log);
            Assert.True(Directory.Exists(Path.Combine(dir, "home", @"Palidin\Samples")));
            // The licence record is read back in the test process; only a match with the new unit
            // id shows this run wrote it.
            var record = new LocalDataAccess().GetLicenseExpiration();
            Assert.Equal(unit, record.UnitId);
            Assert.True(record.ExpirationDateValue < DateTime.Today); // the scanner stand-in's licence has expired
        }

        [Fact]
        public void EnterpriseUnitWithNoTenantInItsLicenceFile_EndsOnTheLicenceCheck()
        {
            var dir = NewDir();
            var unit = Guid.NewGuid();
            var (log, _) = Start(dir, 30, "Enterprise", ("PALIDINUnitKey", unit.ToString()), ("TenantId", Guid.NewGuid().ToString()), ("DOCENGINE", "ACUANT"));
            Assert.Contains("[MainForm2_Load] Unit registration failed: Unit Subscription Validation failed", log);
            Assert.NotEqual(unit, new LocalDataAccess().GetLicenseExpiration().UnitId);
        }

        [Fact]
        public void EngineNameERRORFromTheApi_EndsTheProgramBeforeTheMainWindow()
        {
            var dir = NewDir();
            var unit = Guid.NewGuid();
            var units = Path.Combine(Environment.GetEnvironmentVariable("PALIDIN_STUB_DATA"), "units");
            Directory.CreateDirectory(units);
            // This unit file makes the API answer ERROR as the engine for the new unit, while the
            // registry names a different engine.
            File.WriteAllText(Path.Combine(units, unit + ".json"), "{\"UnitId\":\"" + unit + "\",\"Engine\":\"ERROR\"}");
            var (log, _) = Start(dir, 25, "Base", ("PALIDINUnitKey", unit.ToString()), ("TenantId", Guid.NewGuid().ToString()), ("DOCENGINE", "ENGINE"));
            Assert.Contains("[InitializeDocEngine] - Doc Engine found: ERROR.", log);
            Assert.DoesNotContain("Defaulted to Sentinel", log);
            // No home folder at all shows the program ended before it wrote anything there.
            Assert.False(Directory.Exists(Path.Combine(dir, "home")));
        }
    }
}
