/*
 * Runs the library end to end once: it points the working directory at the program's folder and
 * loads the component definitions. It then sets a current principal, checks two permissions, saves
 * and rereads a preference, and writes an audit entry, printing each result.
 */
using System;
using System.IO;
using Intuit.Spc.Foundations.Component.Access;
using Intuit.Spc.Foundations.Component.AuditLog;
using Intuit.Spc.Foundations.Component.Factory;
using Intuit.Spc.Foundations.Component.Preferences;
using Intuit.Spc.Foundations.ComponentSpecific.AuditLog;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Intuit.Spc.Foundations.Portability.Io;
using Intuit.Spc.Foundations.Portability.Security;

namespace SpcfExample
{
    /// <summary>
    /// Loads the component definitions, checks two permissions, keeps a user preference and
    /// writes an audit entry. The configuration store works in the program's own folder.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Relative names such as components.xml and audit.log resolve against the working
            // directory, so it is set before either is used.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            SpcfComponentFactory.GetInstance(SpcfFile.CreateFile("components.xml"));

            SpcfList<SpcfRole> roles = SpcfArrayList<object>.CreateInstance<SpcfRole>();
            roles.Add(new SpcfRole("clerk"));
            // Permission checks and audit entries act for SpcfPrincipal.Current, so it is set
            // before them.
            SpcfPrincipal.Current = new SpcfPrincipal("ann", "Ann", roles, new SpcfRealm("shop"));

            Console.WriteLine("ViewOrders granted: " + SpcfAuthorizationManager.CheckPermission(new SpcfPermission("ViewOrders")));
            Console.WriteLine("IssueRefunds granted: " + SpcfAuthorizationManager.CheckPermission(new SpcfPermission("IssueRefunds")));

            // The provider must be set before any preferences are created or read below.
            SpcfPreferencesManager.Provider = SpcfPreferencesProvider.GetProvider<SpcfCmsPreferencesProvider>("PreferencesProvider");
            SpcfPreferences preferences = SpcfPreferencesManager.CreateUserPreferences("display");
            preferences.Add("theme", "dark");
            // The set is saved before the read-back, which looks it up again by its name.
            preferences.Save();
            Console.WriteLine("Saved preference theme, read back: " + SpcfPreferencesManager.GetUserPreferences("display").GetValueString("theme"));

            SpcfFile auditFile = SpcfFile.CreateFile("audit.log");
            // The logger is configured before Instance is used, so the entry goes to audit.log.
            SpcfAuditLogger.Configure(new SpcfAuditLogDestination(auditFile));
            SpcfUniqueId entry = SpcfAuditLogger.Instance.AuditLog("Ann changed the theme");
            Console.WriteLine("Audit entry " + entry.StandardFormatString + " written to " + auditFile.Path);
        }
    }
}
