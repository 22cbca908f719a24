// STAND-IN for the Windows directory services (System.DirectoryServices.AccountManagement and the
// domain lookup of System.DirectoryServices.ActiveDirectory), which Mono does not have or implement.
// Not the real library: only the members DaldaLor's admin check calls. This machine is in no domain;
// a local user is looked up in /etc/passwd and /etc/group, and root or a member of the sudo, wheel or
// admin group belongs to the built-in Administrators group.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;

namespace System.DirectoryServices.ActiveDirectory
{
    public class ActiveDirectoryObjectNotFoundException : Exception
    {
        public ActiveDirectoryObjectNotFoundException(string message) : base(message) { }
    }

    public class Domain
    {
        public static Domain GetComputerDomain()
        {
            throw new ActiveDirectoryObjectNotFoundException("The computer is not joined to a domain.");
        }
    }
}

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType { Machine, Domain }

    public class PrincipalServerDownException : Exception
    {
        public PrincipalServerDownException(string message) : base(message) { }
    }

    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType)
        {
            if (contextType == ContextType.Domain)
            {
                throw new PrincipalServerDownException("The server could not be contacted.");
            }
        }

        public void Dispose() { }
    }

    public class Principal
    {
        public SecurityIdentifier Sid { get; internal set; }
    }

    public class UserPrincipal : Principal
    {
        private bool _admin;

        /// <summary>The local user of that name, or null when there is none.</summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            var user = File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).FirstOrDefault(f => f[0] == identityValue);
            if (user == null)
            {
                return null;
            }
            var groups = File.ReadAllLines("/etc/group").Select(l => l.Split(':'))
                .Where(g => g[2] == user[3] || g[3].Split(',').Contains(identityValue)).Select(g => g[0]);
            return new UserPrincipal
            {
                Sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                _admin = user[2] == "0" || groups.Any(g => g == "sudo" || g == "wheel" || g == "admin")
            };
        }

        public IEnumerable<Principal> GetAuthorizationGroups()
        {
            var groups = new List<Principal> { new Principal { Sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null) } };
            if (_admin)
            {
                groups.Add(new Principal { Sid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null) });
            }
            return groups;
        }
    }
}
