using System;
using System.Diagnostics;
using System.IO;
using LiteDB;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using PalidinResources.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Palidin.Tests
{
    /// <summary>
    /// One scratch machine per test run: working folder, Mono registry and command log in a temp
    /// folder; the stand-ins started by stubs/setup.sh. A test lays down what an installer and an
    /// activation leave (registry values, PALIDIN.licx, the licence record) and begins behind the checks.
    /// Windows paths are names in the working folder, so MONO_IOMAP must be unset.
    /// </summary>
    public static class Machine
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "palidin-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string Repo;
        public static readonly string Data;

        static Machine()
        {
            Repo = Bin;
            while (!File.Exists(Path.Combine(Repo, "stubs", "setup.sh"))) Repo = Path.GetDirectoryName(Repo.TrimEnd('/', '\\'));
            Data = Environment.GetEnvironmentVariable("PALIDIN_STUB_DATA") ?? Path.Combine(Repo, "stubs", "run", "data");
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("PALIDIN_WINLOG", Path.Combine(Root, "winlog.txt"));
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Repo, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.CurrentDirectory = Root;
        }

        /// <summary>Lays a link where a reader looks at a file another step writes under another name.</summary>
        public static void Link(string target, string link)
        {
            Process.Start(new ProcessStartInfo("ln", $"-sf \"{target}\" \"{link}\"") { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>Registry values of the unit; each key is closed at once, so Mono writes and rereads its file.</summary>
        public static void Set(string name, string value)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\SolteTo\PALIDIN")) key.SetValue(name, value);
        }

        public static string Get(string name)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\SolteTo\PALIDIN")) return (string)key.GetValue(name);
        }

        /// <summary>A unit the API knows, its key (and tenant) in the registry and PALIDIN.licx beside the programs.</summary>
        public static Guid Unit(string engine = "ACUANT", bool tenantInRegistry = true, bool remoteSupport = true)
        {
            Guid unit = Guid.NewGuid(), tenant = UnitTenant = Guid.NewGuid();
            Stand("units/" + unit + ".json", $"{{\"UnitId\":\"{unit}\",\"UnitName\":\"{Environment.MachineName}\",\"TenantId\":\"{tenant}\",\"Engine\":\"{engine}\",\"RemoteSupport\":{remoteSupport.ToString().ToLower()}}}");
            Stand("tenants/" + tenant + ".json", $"{{\"TenantId\":\"{tenant}\",\"ZipPassword\":\"pw-{tenant:N}\"}}");
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\SolteTo\PALIDIN"))
            {
                key.SetValue("PALIDINUnitKey", unit.ToString());
                key.SetValue("TenantId", tenantInRegistry ? tenant.ToString() : "");
                key.DeleteValue("DOCENGINE", false);
            }
            File.Delete(new ConnectionString(PalidinMiddleWare.DB.DataAccess.DbName).Filename);
            File.WriteAllText(Path.Combine(Bin, "PALIDIN.licx"), $"{{\"TenantId\":\"{tenant}\",\"Edition\":\"Enterprise\",\"EnterpriseEndpoint\":\"https://api.example\"}}");
            return unit;
        }

        /// <summary>The tenant the API holds for the last unit.</summary>
        public static Guid UnitTenant;

        /// <summary>The licence record an activation leaves in the history database.</summary>
        public static void Record(Guid unit, DateTime expiration, bool? autoUpdates = true, string version = "2.4.0")
        {
            using (var db = new LiteDatabase(PalidinMiddleWare.DB.DataAccess.DbName))
            {
                db.GetCollection<ExpierationDate>("license_expiration").Insert(new ExpierationDate { UnitId = unit, ExpirationDateValue = expiration, AutoUpdatesEnabled = autoUpdates, PalidinVersion = version });
            }
        }

        /// <summary>Writes a file into the stand-in server's data folder.</summary>
        public static void Stand(string path, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Data, path)));
            File.WriteAllText(Path.Combine(Data, path), content);
        }

        /// <summary>Changes the update server's offer in place, keeping what other tests put there.</summary>
        public static void Server(Action<JObject> change)
        {
            string file = Path.Combine(Data, "server.json");
            var server = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            change(server);
            Stand("server.json", server.ToString());
        }

        public static string WinLog() => File.Exists(Path.Combine(Root, "winlog.txt")) ? File.ReadAllText(Path.Combine(Root, "winlog.txt")) : "";

        /// <summary>Runs a program from the build under Mono in the scratch machine; its output, bounded in time.</summary>
        public static string Run(string exe, string args = "")
        {
            File.Delete(Path.Combine(Root, "winlog.txt"));
            var psi = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, exe)}\" {args}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = Root };
            using (var p = Process.Start(psi))
            {
                var output = p.StandardOutput.ReadToEndAsync();
                var err = p.StandardError.ReadToEndAsync();
                if (!p.WaitForExit(120000)) p.Kill();
                return output.Result + err.Result;
            }
        }
    }
}
