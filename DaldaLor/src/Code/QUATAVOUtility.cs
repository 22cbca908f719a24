/*
 * Static helpers for a WinForms client: address formatting, directory ACL repair, admin and
 * portal-role checks, a cutoff-date calculation, a check-digit locator, a tenant lookup over REST,
 * and reads and writes of unit settings under one HKLM key. The Set* registry methods store the
 * unit GUID, the upper-cased engine name, the engine licence key and the tenant GUID.
 * GetZENVILIXUnitKey, GetDocEngine, GetDocEngineKey and GetTenantID read those values back.
 * ActivateLicense chains these: it reads the engine name, picks an activator path and launches it
 * through cmd with the stored key. RegisterUnit reads the tenant GUID, asks EngineService for the
 * edition and writes both to the tenant file, while the portal-role state is static and shared by
 * every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Authentication;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using System.DirectoryServices.AccountManagement;
using System.Text.Json;
using NLog;
using RestSharp;
using System.Net;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.DirectoryServices.ActiveDirectory;
using DaldaLor.Code;
using DaldaLor.Code.Enterprise;
using DaldaLor.Code.DataAccess;
using DaldaLor.Utils;
using DaldaLor.Code.Enums;

namespace DaldaLor.Code;

public static class QUATAVOUtility
{
    /// <summary>
    /// Builds a multi-line address: addr1 starts the text, addr2 and city each start a new line,
    /// and state, zip and country follow on the city line after a space. Null or empty parts are
    /// skipped together with their separator, so ("A", "", "C", "S", "Z", null) gives "A", a line
    /// break, then "C S Z". addr1 is appended even when empty, so an empty addr1 with a city leaves
    /// a leading line break.
    /// </summary>
    public static string FormatAddressWithNewLines(string addr1, string addr2, string city, string state, string zip, string country)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(addr1);
        AddField(sb, addr2, true);
        AddField(sb, city, true);
        AddField(sb, state, false);
        AddField(sb, zip, false);
        AddField(sb, country, false);
        return sb.ToString();
    }

    /// <summary>
    /// Appends val with its separator (Environment.NewLine when newLine is true, otherwise one
    /// space) only when val has text; a whitespace-only value still counts as text and is appended.
    /// </summary>
    private static void AddField(StringBuilder sb, string val, bool newLine)
    {
        if (!String.IsNullOrEmpty(val))
        {
            if (newLine) { sb.AppendLine(); }
            else { sb.Append(" "); }
            sb.Append(val);
        }
    }

    /// <summary>
    /// True when any explicit or inherited rule on the directory grants exactly FullControl to an
    /// account whose translated NTAccount name contains "Users" (a case-sensitive substring, e.g.
    /// BUILTIN\Users). A rule with a narrower right such as Modify does not count. A missing
    /// directory makes GetAccessControl throw to the caller.
    /// </summary>
    private static bool UsersCanWrite(string destinationDirectory)
    {
        if (
            Directory.GetAccessControl(destinationDirectory)
                .GetAccessRules(true, true, typeof(NTAccount))
                .OfType<FileSystemAccessRule>()
                .Any(r =>
                    r.FileSystemRights == FileSystemRights.FullControl && r.IdentityReference.Value.Contains("Users")
                )
        )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ensures the Users group has full control of destinationDirectory and of everything created
    /// inside it. Returns true when it already had that or the rules were written, and false when
    /// either rule could not be applied. Exceptions from reading or writing the ACL, such as a
    /// missing directory or no right to change permissions, propagate to the caller.
    /// </summary>
    public static bool SetAcl(string destinationDirectory)
    {
        Logger logger = LogManager.GetLogger("file");
        // Returns before touching the ACL when the check already passes, so repeated calls write
        // at most once.
        if (UsersCanWrite(destinationDirectory))
        {
            return true;
        }

        //if doesnt have permissions then add them
        logger.Info("Users cannot write.");
        logger.Info("FIXING - Users cannot write.");
        //Build the directory security
        FileSystemRights AccessRights = (FileSystemRights)0;
        AccessRights = FileSystemRights.FullControl;

        //alternative use S-1-5-11 if bottom method fails
        var sid = new SecurityIdentifier("S-1-5-32-545");  //S-1-5-32-545 is for users

        // First rule covers the directory itself only, since it has no inheritance flags. Set
        // replaces any existing Allow rules for the same SID with this one rather than adding
        // beside them.
        FileSystemAccessRule accessRule = new FileSystemAccessRule(
            sid,
            AccessRights,
            InheritanceFlags.None,
            PropagationFlags.NoPropagateInherit,
            AccessControlType.Allow
        );
        //We need the directoryinfo object
        DirectoryInfo dInfo = new DirectoryInfo(destinationDirectory);


        //Get a DirectorySecurity object that represents the current security settings
        DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.Access);

        //Add the specified access rule to the folder
        bool IsSet = false;
        // Both ModifyAccessRule calls change only the in-memory dSecurity; nothing reaches disk
        // until SetAccessControl, so an early false return leaves the directory unchanged.
        dSecurity.ModifyAccessRule(AccessControlModification.Set, accessRule, out IsSet);
        if (!IsSet)
        {
            return false;
        }

        //Make sure that inheritance settings are there.
        //Users-[Full] on created files and folders - so all files and folders created will have the same permissions
        InheritanceFlags inherFlags = InheritanceFlags.ObjectInherit;
        inherFlags = InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit;
        // The second rule is InheritOnly with object and container inheritance: it does not apply
        // to the directory itself but to every file and subfolder beneath it. Add merges it with
        // the rule set above instead of replacing it, so together they cover the directory and its
        // contents.
        accessRule = new FileSystemAccessRule(
            sid,
            AccessRights,
            inherFlags,
            PropagationFlags.InheritOnly,
            AccessControlType.Allow
        );
        IsSet = false;
        dSecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out IsSet);
        if (!IsSet)
        {
            return false;
        }

        //Set the folder security
        dInfo.SetAccessControl(dSecurity);

        logger.Info("FIXED - Users cannot write.");
        return true;
    }
    /// <summary>
    /// Elevated Admin required
    /// </summary>
    public static bool IsCurrentUserElevatedAdmin { get { return CurrentIsUserAdmin(true); } }
    /// <summary>
    /// Found in admin group.  May not be enough to perform all tasks
    /// </summary>
    public static bool IsCurrentUserAdmin { get { return CurrentIsUserAdmin(false); } }
    /// <summary>
    /// Set only through SetCurrentUser; null until that runs.
    /// </summary>
    public static string CurrentUserID { get; private set; }
    /// <summary>
    /// Role names for the signed-in portal user; starts empty so IsCurrentUserPortalAdmin is false
    /// before SetCurrentUser runs.
    /// </summary>
    private static List<string> CurrentUserRoles = new();
    /// <summary>
    /// Exact, case-sensitive match against three role names; any one of them is enough.
    /// </summary>
    public static bool IsCurrentUserPortalAdmin
    {
        get
        {
            return CurrentUserRoles.Any(x => x == "Administrator"
            || x == "UV-Admin"
            || x == "UV-SuperAdmin");
        }
    }

    /// <summary>
    /// checkCurrentRole true asks the Windows token, which under UAC reports Administrator only for
    /// an elevated process. False looks the account up in the directory and checks its group
    /// memberships, which do not depend on elevation. That is why the elevated property passes true
    /// and the plain one passes false. Failures getting the identity are logged and rethrown, while
    /// the directory path returns false on its own errors.
    /// </summary>
    private static bool CurrentIsUserAdmin(bool checkCurrentRole = true)
    {
        Logger logger = LogManager.GetLogger("file");
        bool is_admin = false;
        try
        {
            using var identity = WindowsIdentity.GetCurrent();
            if (checkCurrentRole)
            {
                logger.Trace("_IsCurrentUserAdmin - checkCurrentRole - " + identity.Name);
                WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
                is_admin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            else
            {
                logger.Trace("_IsCurrentUserAdmin - IsAdministratorNoCache - " + identity.Name);
                is_admin = IsAdministratorNoCache(identity.Name);
            }
        }
        catch (System.Security.SecurityException ex)
        {
            logger.Error(ex, "_IsCurrentUserAdmin - Security Exception - Bad Permissions or other windows error");
            throw;
        }
        catch (Exception ex2)
        {
            logger.Error(ex2, "_IsCurrentUserAdmin - Other error identifying principal");
            throw;
        }
        logger.Trace($"IsCurrentUserAdmin - {is_admin}");
        return is_admin;
    }

    /// <summary>
    /// Picks a principal context, then searches the user's groups for an administrators SID.
    /// Returns false when the user is not found or any lookup fails.
    /// </summary>
    private static bool IsAdministratorNoCache(string username)
    {
        Logger logger = LogManager.GetLogger("file");
        PrincipalContext ctx = new PrincipalContext(ContextType.Machine);
        try
        {
            // Throws ActiveDirectoryObjectNotFoundException when the machine is not domain-joined,
            // which keeps the local machine context set above. When joined, the domain context is
            // used, falling back to the machine when no domain controller answers.
            Domain.GetComputerDomain();
            try
            {
                ctx = new PrincipalContext(ContextType.Domain);
            }
            catch (PrincipalServerDownException pse)
            {
                logger.Trace(pse, "IsAdministratorNoCache - can't access domain, check local machine instead");
                ctx = new PrincipalContext(ContextType.Machine);
            }
        }
        catch (ActiveDirectoryObjectNotFoundException adone)
        {
            logger.Trace(adone, "IsAdministratorNoCache - not in a domain, check local machine instead");
        }
        catch (AuthenticationException ae)
        {
            logger.Trace(ae, "IsAdministratorNoCache - unknown error with credentials");
        }
        try
        {
            // username is the DOMAIN\name form from WindowsIdentity. GetAuthorizationGroups
            // expands nested membership, so admin rights gained through a nested group also count.
            UserPrincipal up = UserPrincipal.FindByIdentity(ctx, username);
            if (up != null)
            {
                // Any one of four well-known SIDs is enough: builtin Administrators, Domain
                // Admins, the Administrator account or Enterprise Admins.
                return up.GetAuthorizationGroups().Any(principal => principal.Sid.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid) || principal.Sid.IsWellKnown(WellKnownSidType.AccountDomainAdminsSid) || principal.Sid.IsWellKnown(WellKnownSidType.AccountAdministratorSid) || principal.Sid.IsWellKnown(WellKnownSidType.AccountEnterpriseAdminsSid));
            }
            ctx.Dispose();
        }
        catch (Exception ex)
        {
            logger.Trace(ex, "IsAdministratorNoCache - exception finding principle or groups");
        }
        // Reached when the user was not found or a lookup threw; a found user outside every admin
        // group returns from the Any above instead.
        logger.Warn("IsAdministratorNoCache - failed all checks, assuming false");

        return false;
    }

    /// <summary>
    /// Moves from the current local time by length units, and a negative length moves back, so
    /// (Months, -3) gives three months ago. (Weeks, 2) gives now plus 14 days. AddMonths and
    /// AddYears clamp to the end of a shorter month, so the 31st plus one month in a 30-day month
    /// lands on the 30th. A range value not in the switch returns now unchanged.
    /// </summary>
    public static DateTime CalcCutoffDate(EnumRangeType range, int length)
    {
        var memberSinceDate = DateTime.Now;
        DateTime cutoffDate = memberSinceDate;
        switch (range)
        {
            case EnumRangeType.Days:
                cutoffDate = memberSinceDate.AddDays(length);
                break;
            case EnumRangeType.Weeks:
                cutoffDate = memberSinceDate.AddDays(7 * length);
                break;
            case EnumRangeType.Months:
                cutoffDate = memberSinceDate.AddMonths(length);
                break;
            case EnumRangeType.Years:
                cutoffDate = memberSinceDate.AddYears(length);
                break;
        }
        return cutoffDate;
    }

    /// <summary>
    /// Get the ZENVILIX Registration key for this enrolled unit
    /// </summary>
    public static Guid GetZENVILIXUnitKey()
    {
        Logger logger = LogManager.GetLogger("file");
        Guid unitId = Guid.Empty;
        try
        {
            // RegistryView.Default follows the process bitness, so a 32-bit process reads the
            // redirected 32-bit view of HKLM.
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                {
                    if (rk != null)
                    {
                        // A missing value leaves Guid.Empty as the result without error. A value
                        // that is not a string (so as gives null) or is not a GUID throws.
                        object keyObj = rk.GetValue(KeyStrings.ENTERPRISE_REGISTRY_KEY_NAME);
                        if (keyObj != null)
                        {
                            if (!Guid.TryParse(keyObj as string, out unitId))
                            {
                                throw new EnterpriseValidationException("Unit ID not valid " + keyObj.ToString());
                            }
                        }
                    }
                    else
                    {
                        logger.Error("Registry key is NULL in GetZENVILIXUnitKey");
                        throw new EnterpriseValidationException("Registration key not found " + KeyStrings.ENTERPRISE_REGISTRY_KEY);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // This catch also receives the EnterpriseValidationExceptions thrown above, so every
            // failure reaches the caller wrapped once more, with the original as InnerException.
            logger.Error(ex, "Error in GetZENVILIXUnitKey : " + ex.Message);
            throw new EnterpriseValidationException("Unable to open registry key", ex);
        }
        return unitId;
    }
    /// <summary>
    /// Returns the stored engine name, which SetZENVILIXEngineKey writes in upper case. A missing
    /// value makes ToString throw a NullReferenceException. That, like every other failure here, is
    /// rethrown wrapped as EnterpriseValidationException.
    /// </summary>
    public static string GetDocEngine()
    {
        Logger logger = LogManager.GetLogger("file");
        string docEngine = "";
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                {
                    if (rk != null)
                    {
                        docEngine = rk.GetValue(KeyStrings.DOC_ENGINE).ToString();
                        // An existing but empty value is treated like a missing one.
                        if (string.IsNullOrEmpty(docEngine))
                        {
                            throw new EnterpriseValidationException("DOC ENGINE not found " + docEngine);
                        }
                    }
                    else
                    {
                        logger.Error("DOCENGINE could not be found in registery");
                        throw new EnterpriseValidationException("Document Engine not found " + KeyStrings.DOC_ENGINE);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error in GetDocEngine : " + ex.Message);
            throw new EnterpriseValidationException("Unable to open registry key", ex);
        }
        return docEngine;
    }
    /// <summary>
    /// Never throws. A missing key, a missing value (the NullReferenceException from ToString) and
    /// an empty value all end in the catch and return an empty string, so callers test the result
    /// with Guid.TryParse as RegisterUnit does.
    /// </summary>
    public static string GetTenantID()
    {
        Logger logger = LogManager.GetLogger("file");
        string tenantId = "";
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                {
                    if (rk != null)
                    {
                        tenantId = rk.GetValue(KeyStrings.TENANT_ID).ToString();
                        if (string.IsNullOrEmpty(tenantId))
                        {
                            throw new EnterpriseValidationException("Tenant ID not found " + tenantId);
                        }
                    }
                    else
                    {
                        logger.Error("Tenant ID could not be found in registery");
                        throw new EnterpriseValidationException("Tenant ID not found " + KeyStrings.DOC_ENGINE);
                    }
                }
            }
        }
        catch (Exception)
        {
            return tenantId;
        }
        return tenantId;
    }
    /// <summary>
    /// Derives the unit edition from the registry tenant GUID and saves both into the tenant
    /// details file. A missing or unparsable tenant GUID ends the method silently. A null edition
    /// result shows a message box and writes nothing, true maps to the enterprise edition constant
    /// and false to the base one.
    /// </summary>
    public static void RegisterUnit()
    {
        Logger logger = LogManager.GetLogger("file");
        try
        {
            if (Guid.TryParse(GetTenantID(), out Guid tenantId))
            {
                EngineService engineService = new EngineService("");
                bool? isEnterprise = engineService.CheckUnitEdition(tenantId);
                if (isEnterprise == null)
                {
                    MessageBox.Show("There was an error validating the unit.", "Invalid unit", MessageBoxButtons.OK);
                }
                else
                {
                    var edition = (isEnterprise == true ? KeyStrings.ENTERPRISE_EDITION : KeyStrings.BASE_EDITION);
                    var TenantDeets = TenantDetailsManager.GetPALIDINTenantDetails();
                    TenantDeets.TenantId = tenantId;
                    TenantDeets.Edition = edition;
                    // A write returning false falls through and the method ends without notice. A
                    // write that throws is logged, the logs are uploaded with the global unit id
                    // and machine name, and the error is not rethrown.
                    try
                    {
                        if (TenantDetailsManager.WriteTenantFile(TenantDeets))
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex, "Error Registering TenantID");
                        LogsHelper.UploadLogs(LicenseSettings.GlobalUnitId, Environment.MachineName);
                    }
                }

            }

        }
        catch (Exception ex)
        {
            // Errors outside that inner try, such as from the edition check or from loading tenant
            // details, are logged and rethrown.
            logger.Error(ex, "Error Registering TenantID");
            throw;
        }

    }
    /// <summary>
    /// Reads the engine name and launches that engine's licence activator through cmd with the
    /// stored engine key. The launch is not awaited, so true on the first branch means the
    /// activator was started, not that activation finished. An unmatched engine name returns false.
    /// A failed registry read is logged, Application.Exit is requested and false is returned,
    /// because Exit does not stop this method.
    /// </summary>
    public static bool ActivateLicense()
    {
        Logger logger = LogManager.GetLogger("file");

        try
        {
            logger.Info("Activating engine");
            // The comparison is case-sensitive against the upper-case enum name, which is the same
            // form SetZENVILIXEngineKey stores.
            if (GetDocEngine() == enumEngines.ACUANT.ToString().ToUpper())
            {
                // cmd /c strips the first and last quote when the command starts with one, so the
                // whole line is wrapped in an extra pair; that keeps the quoted path, which
                // contains spaces, and the quoted key intact.
                ExecuteCommand("\"\"C:\\Program Files\\Acuant\\AssureID\\bin\\AssureTec.AssureID.LicenseActivator.exe\" /a " +
                QuoteArgument(GetDocEngineKey()) + " /silent \"");
                return true;
            }
            else if (GetDocEngine() == enumEngines.VERIDOCS.ToString().ToUpper())
            {
                // Uses the first install path when its executable exists, otherwise the second
                // path as is.
                if (File.Exists("C:\\Program Files (x86)\\Document Engine\\LicenseManagement.exe"))
                {
                    ExecuteCommand(
                    "\"\"C:\\Program Files (x86)\\Document Engine\\LicenseManagement.exe\" /s /url https://listmanager.example/Licensing/ /a " +
                    QuoteArgument(GetDocEngineKey()) + "\"");
                }
                else
                {
                    ExecuteCommand(
                    "\"\"C:\\Program Files (x86)\\Veridocs\\TrueAuthentication\\Licensing\\LicenseManagement.exe\" /s /url https://listmanager.example/Licensing/ /a " +
                    QuoteArgument(GetDocEngineKey()) + "\"");
                }
                return false;
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error in ActivateLicense : " + ex.Message);
            Application.Exit();

        }

        return false;
    }
    /// <summary>
    /// Runs command through cmd /c and returns as soon as the process starts; it neither waits for
    /// exit nor reads an exit code, so callers learn nothing about success. Quoting inside command
    /// is the caller's job.
    /// </summary>
    public static void ExecuteCommand(string command)
    {
        Process process = new Process();
        var startInfo = new ProcessStartInfo();
        startInfo.FileName = "cmd.exe";
        startInfo.Arguments = "/c " + command;
        process.StartInfo = startInfo;
        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
        process.Start();
    }

    /// <summary>
    /// Passes command to powershell -Command inside one pair of double quotes and returns right
    /// after the process starts, without waiting.
    /// </summary>
    public static void ExecuteCommandPs(string command)
    {
        ProcessStartInfo psi = new ProcessStartInfo();
        psi.FileName = "powershell.exe";
        psi.Arguments = "-Command " + "\"" + command + "\"";
        psi.UseShellExecute = false;
        psi.RedirectStandardOutput = true;
        Process process = new Process() { StartInfo = psi };
        process.Start();
    }

    /// <summary>
    /// Removes every double quote from value and wraps the rest in quotes, so a key cannot end the
    /// quoted argument early: ab"c becomes "abc", and null becomes the empty argument "".
    /// </summary>
    private static string QuoteArgument(string value)
    {
        return "\"" + (value ?? "").Replace("\"", "") + "\"";
    }

    /// <summary>
    /// Returns the stored engine licence key. A missing value gives an empty string, and a
    /// non-string value or any exception gives null, the latter after a message box. A missing
    /// enterprise key gives the fixed engine-name fallback instead of a key.
    /// </summary>
    public static string GetDocEngineKey()
    {
        Logger logger = LogManager.GetLogger("file");
        string docEgineKey = "";
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, false))
                {
                    if (rk != null)
                    {
                        object engineKeyObj = rk.GetValue(KeyStrings.DOC_ENGINE_KEY);
                        if (engineKeyObj != null)
                        {
                            docEgineKey = engineKeyObj as string;
                        }
                    }
                    else
                    {
                        logger.Error("Registry key is NULL in DocEngineKey");
                        return "ACUANT";// defaults to Acuant if there is no key.
                    }
                }
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "Error in DocEngineKey : " + ex.Message);
            MessageBox.Show("There was a problem reasing the engine key, please contact support.", "Engine key", MessageBoxButtons.OK);
            return null;
        }
        return docEgineKey;
    }

    /// <summary>
    /// Stores the list reference itself, so later changes the caller makes to it are seen by
    /// IsCurrentUserPortalAdmin; a null list makes that property throw.
    /// </summary>
    public static void SetCurrentUser(List<string> roles, string id)
    {
        CurrentUserID = id;
        CurrentUserRoles = roles;
    }
    public static void SetZENVILIXUnitKey(Guid unitId)
    {
        Logger logger = LogManager.GetLogger("file");
        logger.Info($"Setting Unit ID {unitId}");
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true))
                {
                    if (rk != null)
                    {
                        // Written in the default hyphenated GUID form, which GetZENVILIXUnitKey
                        // parses back. The key is opened for writing and must already exist; it is
                        // not created. Writing under HKLM normally needs an elevated process.
                        // Every failure, including the missing-key exception below, is rethrown as
                        // EnterpriseValidationAccessException.
                        rk.SetValue(KeyStrings.ENTERPRISE_REGISTRY_KEY_NAME, unitId.ToString());
                    }
                    else
                    {
                        throw new EnterpriseValidationException("Registration key not found" + KeyStrings.ENTERPRISE_REGISTRY_KEY);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "SetZENVILIXUnitKey - Unable to write to registry.");
            throw new EnterpriseValidationAccessException("Unable to write registry key", ex);
        }
    }

    /// <summary>
    /// Set the document engine for this enrolled unit
    /// </summary>
    /// <param name="engine">Document engine</param>
    public static void SetZENVILIXEngineKey(enumEngines engine)
    {
        Logger logger = LogManager.GetLogger("file");
        logger.Info("[SetZENVILIXEngineKey] Setting Doc Engine Key " + engine.ToString());

        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true))
                {
                    if (rk != null)
                    {
                        // Upper-cases the enum name so it matches the upper-case comparisons in
                        // ActivateLicense.
                        rk.SetValue(KeyStrings.DOC_ENGINE, engine.ToString().ToUpper());
                    }
                    else
                    {
                        throw new EnterpriseValidationException("Registration key not found" + KeyStrings.ENTERPRISE_REGISTRY_KEY);
                    }
                }
            }
        }
        catch (EnterpriseValidationException evex)
        {
            // A missing key's exception is rethrown unchanged; other failures, such as denied
            // access, become EnterpriseValidationAccessException below.
            logger.Error(evex, "[SetZENVILIXEngineKey]  - " + evex.Message);
            throw;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "[SetZENVILIXEngineKey]  - Unable to write to registry.");
            throw new EnterpriseValidationAccessException("[SetZENVILIXEngineKey] Unable to write registry key", ex);
        }
    }
    /// <summary>
    /// Set the document engine licence key for this enrolled unit
    /// </summary>
    /// <param name="docEgineKey">Document engine key</param>
    public static void SetZENVILIXEngineKeyValue(string docEgineKey)
    {
        Logger logger = LogManager.GetLogger("file");
        logger.Info("[SetZENVILIXEngineKeyValue] Setting Doc Engine Key");

        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true))
                {
                    if (rk != null)
                    {
                        // The key is stored as given; a null docEgineKey throws
                        // NullReferenceException here, which the general catch wraps as
                        // EnterpriseValidationAccessException.
                        rk.SetValue(KeyStrings.DOC_ENGINE_KEY, docEgineKey.ToString());
                    }
                    else
                    {
                        throw new EnterpriseValidationException("Registration key not found" + KeyStrings.ENTERPRISE_REGISTRY_KEY);
                    }
                }
            }
        }
        catch (EnterpriseValidationException evex)
        {
            logger.Error(evex, "[SetZENVILIXEngineKeyValue]  - " + evex.Message);
            throw;
        }
        catch (Exception ex)
        {
            logger.Error(ex, "[SetZENVILIXEngineKeyValue]  - Unable to write to registry.");
            throw new EnterpriseValidationAccessException("[SetZENVILIXEngineKeyValue] Unable to write registry key", ex);
        }
    }
    /// <summary>
    /// Set the tenant id for this enrolled unit
    /// </summary>
    /// <param name="tenantId">Tenant ID</param>
    public static void SetTenantIdRegistry(Guid tenantId)
    {
        Logger logger = LogManager.GetLogger("file");
        logger.Info($"[SetTenantIdRegistry] Setting tenantId on registry {tenantId}");
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                using (RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true))
                {
                    if (rk != null)
                    {
                        // Stored as a hyphenated GUID string, the form GetTenantID returns and
                        // RegisterUnit parses.
                        rk.SetValue(KeyStrings.TENANT_ID, tenantId.ToString());
                    }
                    else
                    {
                        throw new Exception("Registration key not found");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Unlike the other setters this one never throws: a missing key or denied write is
            // only logged at Info level, so callers cannot tell that the value was not saved.
            logger.Info("[SetTenantIdRegistry] [UnitName: " + Environment.MachineName + "] - Unable to write tenant id to registry: " + ex.Message);
        }
    }

    /// <summary>
    /// Get the ZENVILIX Registration key used to tell which doc engine to use. null if unset
    /// </summary>
    public static enumEngines? GetZENVILIXEngineKey()
    {
        Logger logger = LogManager.GetLogger("file");
        try
        {
            using (RegistryKey lmKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                RegistryKey rk = lmKey.OpenSubKey(KeyStrings.ENTERPRISE_REGISTRY_KEY, true);
                if (rk == null)
                {
                    return null;
                }
                else
                {
                    // A missing value returns null. The stored object is unboxed straight to the
                    // enum, so a string value throws InvalidCastException, which the catch logs
                    // and rethrows.
                    return (enumEngines?)rk.GetValue(KeyStrings.ENTERPRISE_REGISTRY_ENGINE_KEY_NAME);
                }
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "GetZENVILIXEngineKey - " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Takes characters 9 to 17 of the upper-cased string and appends a Luhn-style check digit; for
    /// a hyphenated GUID these characters are its second and third groups with the hyphen between
    /// them. For "12345678-9ABC-DEF0-..." the stem is "9ABC-DEF0" and the per-character values
    /// below are 9,2,2,6,9,8,5,3,0. Their sum is 44, so the result is "9ABC-DEF0-6". A string
    /// shorter than 18 characters makes Substring throw.
    /// </summary>
    public static string GenerateDocumentLocator(string baseGuid)
    {
        string locatorStem = baseGuid.ToString().ToUpper().Substring(9, 9);
        int sum = 0;
        char[] locatorChar = locatorStem.ToUpper().ToCharArray();
        string stemKey = "ABCDEFGHIJKLMNOPQRSTUVWXYZ*@#";

        for (int i = 0; i < locatorChar.Length; i++)
        {
            int keyInt;
            if (!int.TryParse(locatorChar[i].ToString(), out keyInt))
            {
                // Letters map to their stemKey index plus 10, so A is 10 and C is 12. A character
                // missing from stemKey gets IndexOf -1 and so counts as 9, which is what the
                // hyphen contributes.
                keyInt = stemKey.IndexOf(locatorChar[i]) + 10;
            }
            // Values at odd positions are doubled, so C at position 3 becomes 24.
            if (i % 2 != 0)
            {
                keyInt = keyInt * 2;
            }
            // Adds the tens and units digits: 24 becomes 2 + 4 = 6.
            keyInt = keyInt % 10 + keyInt / 10;
            sum = sum + keyInt;
        }
        // The digit that lifts the sum to a multiple of 10; the outer % 10 turns a sum already
        // ending in 0 into 0 instead of 10. A sum of 44 gives 6.
        int lastValue = (10 - (sum % 10)) % 10;

        return string.Format("{0}-{1}", locatorStem, lastValue);
    }

    /// <summary>
    /// Asks the middleware for the tenant matching a doc-engine licence key and returns its
    /// TenantId. Guid.Empty covers every non-match: transport failure, no content (no tenant),
    /// conflict (several tenants) and any other status. Only exceptions escape, each first stored
    /// in Program.MigrationException.
    /// </summary>
    public static Guid GetRalvaZaCustomerByDocEngineKey(string licenseKey, string engine)
    {
        Logger logger = LogManager.GetLogger("file");
        try
        {
            RestResponse<Customer> response = FFDataAPIService.SendFFAPIRequest<Customer>
                (new RestRequest(  $"{KeyStrings.MIDDLEWAREROUTE}/api/units/customer/{licenseKey}/{engine}"));
            if (response.ResponseStatus != ResponseStatus.Completed)
            {
                logger.Error("[GetRalvaZaCustomerByDocEngineKey] Cannot access RalvaZa API in GetRalvaZaCustomerByAcuantKey: " + response.ErrorMessage);
                return Guid.Empty;
            }
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // A 200 without a deserialized body leaves Data null and throws here, which goes
                // through the catch below.
                return response.Data.TenantId;
            }
            else if (response.StatusCode == HttpStatusCode.NoContent)
            {
                logger.Error("[GetRalvaZaCustomerByDocEngineKey] - no tenant match for key - Document Engine: " + engine);
                return Guid.Empty;
            }
            else if (response.StatusCode == HttpStatusCode.Conflict)
            {
                logger.Error("[GetRalvaZaCustomerByDocEngineKey] - multiple tenant matches for key  - Document Engine: " + engine);
                return Guid.Empty;
            }
            else
            {
                logger.Error("[GetRalvaZaCustomerByAcuantKey] failed " + response.StatusDescription + " - " + response.Content);
                return Guid.Empty;
            }
        }
        catch (Exception ex)
        {
            logger.Error(ex, "[ERROR] [GetRalvaZaCustomerByAcuantKey] Error during GetRalvaZaCustomerByAcuantKey " + ex.Message);
            Program.MigrationException = ex;
            throw;
        }
    }

    /// <summary>
    /// Gives the label a transparent background inside the rounded shape.
    /// </summary>
    public static void Deco_TransRounded(RadLabel label, RoundRectShape shape)
    {
        label.BackColor = System.Drawing.Color.Transparent;
        label.RootElement.ShapeType = shape;
    }

    /// <summary>
    /// These are fixed-document RgbColor values rather than System.Drawing colors, so they suit
    /// content built with that document model, not WinForms controls.
    /// </summary>
    public static Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor Color_FAILED = new Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor(204, 0, 0);
    public static Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor Color_ATTENTION = new Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor(129, 186, 90);
    public static Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor Color_SUCCESS = new Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor(30, 190, 30);
    public static Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor Color_UNKNOWN = new Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor(240, 150, 0);
    public static Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor Color_BlueATTENTION = new Telerik.Windows.Documents.Fixed.Model.ColorSpaces.RgbColor(7, 160, 225);
}
