/*
 * Starts the desktop application and decides whether it runs interactively or as a console job
 * runner: any command-line argument selects console mode unless one of the arguments is
 * /noConsole. Main takes a process-wide mutex and sets up WinForms and DevExpress defaults,
 * exception handlers and the UI culture. It fills a Unity container with the logger, message
 * service, user settings and application config, then tries to build a database connection from
 * the command line or a stored profile. A loop opens the connection dialog whenever no connection
 * exists, checks the database version, security and license, runs the Bootstrapper, and then
 * either runs jobs and returns or shows the main shell, coming back for a new connection after the
 * shell returns unless the application is exiting. Static fields carry shared state: Logger feeds
 * the exception handlers, and ts_evt holds the connection and security object that VerifyLicense
 * later reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.ExceptionReporting;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Common;
using Jalbeno.Core.Forms.Connection;
using Jalbeno.Core.Jobs;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.CommandLineParser;
using Jalbeno.Framework.CommandLineParser.Arguments;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Localization;
using Jalbeno.Framework.Forms.Win32;
using Jalbeno.Framework.Logging.Unity;
using Jalbeno.Framework.Tools;
using Jalbeno.Properties;
using Common.Logging;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Taskbar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraSplashScreen;
using Newtonsoft.Json;
using Jalbeno.Update.Core;
using Unity;
using Unity.Lifetime;
using WpfCultureManager = Jalbeno.Framework.Wpf.Localization.CultureManager;

namespace Jalbeno
{
    /// <summary>
    /// Entry point and start-up helpers; every member is static because the exception handlers and
    /// splash helpers are reached from event callbacks and from other code.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Assigned only once the Unity container has resolved ILog, so HandleUnhandledException
        /// uses a null check and simply skips logging for exceptions raised before that point.
        /// </summary>
        private static ILog Logger;

        private static SingleGlobalInstance SingleInstance;

        [STAThread]
        private static void Main(string[] args)
        {
            // The AppTaskbarAssistant mode is handled before the single-instance mutex is taken,
            // so it runs and exits even while a normal instance holds the mutex.
            if (args.Length > 0)
            {
                if (args[0] == "AppTaskbarAssistant")
                {
                    var taskbarAssistant = new TaskbarAssistant();
                    Environment.Exit(0);
                }
            }

            // The mutex is kept in a static field and held for the whole process lifetime; a
            // second copy exits here after waiting up to the given timeout.
            SingleInstance = new SingleGlobalInstance(@"Global\{113bf4f2-84fe-48e4-9162-5e72699d3d7e}", 5);
            if (!SingleInstance.HasHandle)
            {
                Environment.Exit(0);
            }

            // Both calls must run before the first form or control is created, including the
            // splash screen shown a few lines later.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var appIcon = ImageResources.ApplicationIcon;
            // Created lazily at most once in the connection loop and then reused on later passes.
            Icon usersIcon = null;

            // Starting icon for all forms; every pass of the connection loop sets it again
            // depending on ts_evt.Intern.
            FormTools.DefaultIcon = appIcon;

            //default look and feel
            InitializeDevExpressDefaultLookAndFeel();

            DesignUtilities.InDesignMode = false;
            Aspose.Cells.CellsHelper.DPI = 96;

            // Any argument at all, for example "/profile Test", switches to console mode, which
            // means no splash screen, no update check and jobs instead of the main window; an
            // added /noConsole keeps the interactive mode.
            var consoleMode = args.Length > 0;
            if (args.Any(argument => argument.EqualsIC("/noConsole")))
            {
                consoleMode = false;
            }

            // Applies only in interactive mode, because console mode never checks for updates
            // anyway.
            var noUpdateCheck = args.Any(argument => argument.EqualsIC("/noUpdateCheck"));

            if (!consoleMode)
            {
                ShowSplashScreen();
            }

            // Deletes the temporary export files when the message loop ends.
            Application.ApplicationExit += Application_ApplicationExit;

            // Added so we can handle exceptions.
            Application.ThreadException += ApplicationThreadException;

            // CatchException routes UI-thread exceptions to the ThreadException handler instead of
            // ending the process; WinForms requires this setting to be made before any window
            // exists.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Add the event handler for handling non-UI thread exceptions to the event. 
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            // Mirrors every change of the WinForms UI culture into the WPF culture manager and
            // into the default UI culture of threads created afterwards.
            CultureManager.ApplicationUICultureChanged += culture =>
            {
                WpfCultureManager.UICulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
            };

            CultureManager.SynchronizeThreadCulture = false;
            WpfCultureManager.SynchronizeThreadCulture = false;

            //Initiate License
            AsposeTools.LoadLicense();

            // The log extension is added before anything is resolved, so that resolving ILog below
            // already goes through it.
            var unityContainer = new UnityContainer();
            unityContainer.AddNewExtension<LogExtension>();
            // A container-controlled lifetime makes the message service a single shared instance
            // for the container's lifetime.
            unityContainer.RegisterType<IMessageService, WinFormsMessageService>(new ContainerControlledLifetimeManager());
            var logger = unityContainer.Resolve<ILog>();
            // Copied into the static field so that the exception handlers can log from here on.
            Logger = logger;
            var messageService = unityContainer.Resolve<IMessageService>();

            //Initiate Settings
            var userSettings = LoadUserSettings(logger);
            // Registered as a single instance, so components resolved later (such as the
            // connection dialog) work on the same object that the connection loop saves to disk.
            unityContainer.RegisterInstance(userSettings, new ContainerControlledLifetimeManager());
            // Runs right after loading because the preferred UI language comes from the user
            // settings.
            SetApplicationUICulture(userSettings, logger);

            //Initiate Config
            var applicationConfig = LoadAppplicationConfig(logger);
            // The same config file is read twice: this instance, loaded silently and registered in
            // the container, holds the connection profiles and is saved after the dialog, while
            // appConfig, loaded with user-visible warnings, supplies the update settings.
            unityContainer.RegisterInstance(applicationConfig, new ContainerControlledLifetimeManager());

            //Initiate AppConfig
            var appConfig = LoadApplicationConfig(messageService, consoleMode);

            //Autoupdate
            if (!consoleMode)
            {
                if (!noUpdateCheck)
                {
                    // The updater gets more detailed logging only when the application logger has
                    // info or debug output enabled.
                    CheckForUpdate(appConfig, messageService, logger.IsDebugEnabled || logger.IsInfoEnabled);
                }
            }

            //Prepare Database Connection
            var connectionInfo = new ConnectionInfo();
            bool connectionInfoLoaded = false;
            // Holding Shift while the program starts in interactive mode skips the command line
            // and stored profiles, so the connection dialog opens right away.
            bool skipProfile = Jalbeno.Framework.Forms.Win32.KeyState.IsKeyPushedDown(Keys.ShiftKey);
            if (consoleMode || !skipProfile)
            {
                connectionInfoLoaded = GetConnectionInfo(args, applicationConfig, userSettings, ref connectionInfo);
            }

            //Initiate Database
            TsDBA dataBaseAccess = null;
            // An automatic connection is attempted only when server and database are known and
            // either integrated security is used or a password came from the command line; a
            // profile that only supplies a SQL user name therefore leads to the dialog.
            if (connectionInfoLoaded && !string.IsNullOrEmpty(connectionInfo.ServerName) && !string.IsNullOrEmpty(connectionInfo.DatabaseName))
            {
                if (connectionInfo.UseIntegratedSecurity || !string.IsNullOrEmpty(connectionInfo.Password))
                {
                    try
                    {
                        LogConnectionInfoData(connectionInfo, logger);
                        dataBaseAccess = new TsDBA(connectionInfo);
                    }
                    catch (Exception exception)
                    {
                        // On failure dataBaseAccess stays null, so the loop below asks for a
                        // connection interactively or ends the program in console mode.
                        logger.Error(m => m("Herstellen der Datenbankverbindung fehlgeschlagen."), exception);
                    }
                }
            }

            // Each pass handles one database session; leaving it with break or return ends Main
            // and therefore the process.
            while (true)
            {
                //Connect if database connection is not available
                if (dataBaseAccess == null)
                {
                    // Console mode has no dialog to fall back on, so a missing connection ends the
                    // program.
                    if (consoleMode)
                    {
                        logger.Debug(m => m("Programm ist im Konsolenmodus und es besteht keine Datenbankverbindung. Programm wird beendet."));
                        return;
                    }

                    // The dialog is resolved freshly and disposed on each pass, so no state
                    // carries over between attempts apart from connectionInfo.
                    using (var dialog = unityContainer.Resolve<ConnectionDialog>())
                    {
                        ((Form)dialog).Shown += (sender, eventArgs) =>
                        {
                            ((Form)sender).Activate();
                            CloseSplashScreen();
                        };

                        dialog.EnableDatabaseLookUp = Jalbeno.Properties.Settings.Default.EnableDatabaseLookUp;
                        // Quick connections are used when the setting allows it or when a
                        // quick-connections file already exists from an earlier run.
                        var useQuickConnections = Jalbeno.Properties.Settings.Default.EnableQuickConnections || File.Exists(UserSettings.QuickConnectionsSettingsFile);
                        if (useQuickConnections)
                        {
                            dialog.QuickConnections = LoadQuickConnections();
                        }

                        // The dialog updates connectionInfo and dataBaseAccess through ref
                        // parameters; on OK the connection is the one chosen by the user.
                        var result = dialog.ShowDialog(null, ref connectionInfo, ref dataBaseAccess);
                        // Cancelling the dialog leaves the loop and ends the program.
                        if (result != DialogResult.OK)
                        {
                            break;
                        }

                        if (useQuickConnections)
                        {
                            // The name has the form "server -> database", for example "SQL01 ->
                            // Sales"; GetConnectionProfile treats a selected name containing "->"
                            // as such an entry.
                            var quickConnection = new QuickConnectionProfile
                            {
                                Name = connectionInfo.ServerName + " -> " + connectionInfo.DatabaseName,
                                DatabaseServer = connectionInfo.ServerName,
                                DatabaseName = connectionInfo.DatabaseName
                            };
                            SaveQuickConnections(dialog.QuickConnections, quickConnection, Jalbeno.Properties.Settings.Default.MaxCountQuickConnections);
                        }
                        // A failed save only logs the error, because the connection already works.
                        try
                        {
                            //save the user settings file
                            userSettings.SaveToFile(UserSettings.DefaultSettingsFile);
                        }
                        catch (Exception exception)
                        {
                            logger.Error(m => m("Speichern der Benutzereinstellungen fehlgeschlagen."), exception);
                        }

                        // Access-denied errors, thrown directly or wrapped as an inner exception,
                        // are skipped without logging; any other failure is logged and start-up
                        // continues.
                        try
                        {
                            //save app config
                            applicationConfig.SaveToFile(ApplicationConfig.DefaultConfigFile);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            //ignore UnauthorizedAccessException
                        }
                        catch (Exception exception) when (exception.InnerException is UnauthorizedAccessException)
                        {
                            //ignore UnauthorizedAccessException
                        }
                        catch (Exception exception)
                        {
                            logger.Error(m => m("Speichern der Anwendungskonfiguration fehlgeschlagen."), exception);
                        }
                    }
                }

                // The splash screen covers the loading work that follows the dialog or the
                // automatic connection.
                if (!consoleMode)
                {
                    ShowSplashScreen();
                }
                dataBaseAccess.LogLastLogin(appConfig.Update.EnableAutoUpdate, appConfig.Update.UpdateUrl);
                // Static connection used by other code, including the user-license query in
                // VerifyLicense, so it must be set before the checks below.
                ts_evt.aktConnection = dataBaseAccess;

                // Sessions with ts_evt.Intern set get the Users image as window icon, otherwise
                // the normal application icon is restored for this pass.
                if (ts_evt.Intern)
                {
                    if (usersIcon == null)
                    {
                        var usersImage = ImageResources.Users;
                        usersIcon = Icon.FromHandle(usersImage.GetHicon());
                    }
                    FormTools.DefaultIcon = usersIcon;
                }
                else
                {
                    FormTools.DefaultIcon = appIcon;
                }

                //check database version
                if (!CheckDBVersion(consoleMode, logger, messageService))
                {
                    break;
                }

                //initialize security
                try
                {
                    // Must be created before VerifyLicense, which asks it for the SecurityAdmin
                    // role.
                    ts_evt.Security = new ts_Security();
                }
                catch (UserInactiveException e)
                {
                    CloseSplashScreen();
                    MessageBox.Show(e.Message, Resources.Program_Main_UserInactive_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    logger.Debug(m => m("Inaktiver User versucht sich anzumelden", e.User.FullUserName));
                    break;
                }

                // A failed license check returns from Main directly instead of breaking, which
                // also ends the process.
                if (!VerifyLicense(messageService, logger, consoleMode))
                {
                    logger.Debug(m => m("Lizenzprüfung fehlgeschlagen. Programm wird beendet."));
                    return;
                }

                // The Bootstrapper is run again with the same container on every pass, after
                // connection, security and license are in place.
                var bootStrapper = new Bootstrapper(unityContainer);
                bootStrapper.Run();
                ts_evt.InitializeCurrency();

                if (consoleMode)
                {
                    logger.Debug(m => m("Jobs werden ausgeführt."));
                    // Jobs get the raw command-line arguments and the program ends after them
                    // without showing any window.
                    var jobRunner = Dependency.Resolve<IJobRunnerService>();
                    jobRunner.RunJobs(args);
                    return;
                }
                else
                {
                    var licenseManager = Dependency.Resolve<ILicenseManager>();
                    // Only the modules of products licensed to the current user are initialized.
                    ts_evt.InitializeModules(licenseManager.GetUserLicensedProducts());
                    var shell = Dependency.Resolve<IShell>();
                    // The splash screen stays up until the main window is shown, then the main
                    // window is activated.
                    shell.MainWindowShown += (sender, eventArgs) =>
                    {
                        ((Form)shell.MainWindow).Activate();
                        CloseSplashScreen();
                    };
                    shell.ShowMainWindow();

                    // Clearing the connection makes the next pass open the connection dialog
                    // again, so the user can switch databases after the main window returns.
                    dataBaseAccess = null;

                    // Exiting from within the shell ends the loop instead of asking for a new
                    // connection.
                    if (shell.IsApplicationExiting)
                    {
                        break;
                    }

                    // Added so we can handle exceptions.
                    Application.ThreadException += ApplicationThreadException;
                }
            }
        }

        /// <summary>
        /// Returns false when the database version is not compatible, after logging the message
        /// and, outside console mode, showing it in an error dialog.
        /// </summary>
        private static bool CheckDBVersion(bool consoleMode, ILog logger, IMessageService messageService)
        {
            string message;
            bool result = ts_DataVersion.CheckCompatibleDatabaseVersion(out message);
            if (result == false)
            {
                logger.Error(m => m(Resources.Program_CheckDBVersion_LogErrorText, message));
                if (consoleMode == false)
                {
                    messageService.ShowError(message, Resources.Program_CheckDBVersion_ErrorDialogCaption);
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a most-recently-used list: entries with the same server and database (compared
        /// case-sensitively) are removed, the new one goes to the front and the list is cut to
        /// maxCount when maxCount is positive. Example: [B/db2, A/db1, C/db3] with A/db1 added and
        /// maxCount 2 becomes [A/db1, B/db2].
        /// </summary>
        private static void SaveQuickConnections([CanBeNull] List<QuickConnectionProfile> quickConnections, QuickConnectionProfile quickConnection, int maxCount)
        {
            // A missing list, for example when no file existed, starts an empty one.
            if (quickConnections == null)
            {
                quickConnections = new List<QuickConnectionProfile>(1);
            }

            // Iterating backwards keeps the indices of unvisited entries valid while removing.
            for (var i = quickConnections.Count - 1; i >= 0; i--)
            {
                if (string.Equals(quickConnections[i].DatabaseServer, quickConnection.DatabaseServer) && string.Equals(quickConnections[i].DatabaseName, quickConnection.DatabaseName))
                {
                    quickConnections.RemoveAt(i);
                }
            }

            quickConnections.Insert(0, quickConnection);

            // A maxCount of zero or below means no limit.
            if (maxCount > 0 && quickConnections.Count > maxCount)
            {
                quickConnections = quickConnections.Take(maxCount).ToList();
            }

            // A failed write leaves the previous file in place and does not interrupt start-up.
            try
            {
                File.WriteAllText(UserSettings.QuickConnectionsSettingsFile, JsonConvert.SerializeObject(quickConnections, Formatting.Indented));
            }
            catch
            {
                //ignored
            }
        }

        /// <summary>
        /// Returns null when the file is missing, cannot be read or does not contain a valid JSON
        /// list.
        /// </summary>
        [CanBeNull]
        private static List<QuickConnectionProfile> LoadQuickConnections()
        {
            try
            {
                if (File.Exists(UserSettings.QuickConnectionsSettingsFile))
                {
                    return JsonConvert.DeserializeObject<List<QuickConnectionProfile>>(File.ReadAllText(UserSettings.QuickConnectionsSettingsFile));
                }
            }
            catch
            {
                //ignored
            }

            return null;
        }

        /// <summary>
        /// Writes the connection target only when debug logging is on; the password is not among
        /// the logged values.
        /// </summary>
        private static void LogConnectionInfoData(ConnectionInfo connectionInfo, ILog logger)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug(m => m("Database {0}", connectionInfo.DatabaseName));
                logger.Debug(m => m("User {0}", connectionInfo.UserName));
                logger.Debug(m => m("Profile {0}", connectionInfo.ConnectionProfileName));
                logger.Debug(m => m("Server {0}", connectionInfo.ServerName));
                logger.Debug(m => m("SSPI {0}", connectionInfo.UseIntegratedSecurity));
            }
        }

        /// <summary>
        /// Picks the UI culture from an ordered list of candidates (the user setting, the current
        /// application UI culture, English, German) limited to the cultures installed next to the
        /// executable plus German. Because German is both a candidate and always allowed, the
        /// search always finds a culture.
        /// </summary>
        private static void SetApplicationUICulture(UserSettings userSettings, ILog logger)
        {
            var de = new CultureInfo("de");
            var en = new CultureInfo("en");
            var fromUserSettings = GetCultureFromUserSettings(userSettings, logger);
            var fromAppUICulture = CultureManager.ApplicationUICulture;
            CultureInfo[] culturesToCheck = { fromUserSettings, fromAppUICulture, en, de };

            var installedCultures = ts_Tools.GetInstalledCultures(Application.StartupPath);
            // German is added to the allowed set even when no German resources are installed, and
            // Distinct drops it if it was already found.
            var culturesToCheckAgainst = installedCultures.Concat(new[] { de }).Distinct();
            var bestMatchingCulture = FindBestMatchingCulture(culturesToCheckAgainst, culturesToCheck);
            CultureManager.ApplicationUICulture = bestMatchingCulture;
        }

        /// <summary>
        /// Returns the first candidate, in the given order, that matches the lookup set exactly or
        /// through its neutral culture, or null when none does.
        /// </summary>
        private static CultureInfo FindBestMatchingCulture(IEnumerable<CultureInfo> culturesToCheckAgainst, IEnumerable<CultureInfo> culturesToCheck)
        {
            var culturesLookup = new HashSet<CultureInfo>(culturesToCheckAgainst);
            foreach (var culture in culturesToCheck)
            {
                var match = GetBestMatchingCulture(culturesLookup, culture);
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the setting is empty or names an unknown culture; the failure is
        /// logged and the candidate is then skipped.
        /// </summary>
        private static CultureInfo GetCultureFromUserSettings(UserSettings userSettings, ILog logger)
        {
            if (!string.IsNullOrEmpty(userSettings.UICulture))
            {
                try
                {
                    return new CultureInfo(userSettings.UICulture);
                }
                catch (Exception exception)
                {
                    logger.Error(m => m($"Laden der UI-Language '{userSettings.UICulture}' fehlgeschlagen."), exception);
                }
            }

            return null;
        }

        /// <summary>
        /// Null candidates, such as a missing user setting, yield null; otherwise the exact culture
        /// is preferred, then the culture that GetNeutralCulture gives for it.
        /// </summary>
        private static CultureInfo GetBestMatchingCulture(HashSet<CultureInfo> culturesLookup, CultureInfo culture)
        {
            if (culture == null)
            {
                return null;
            }

            if (culturesLookup.Contains(culture))
            {
                return culture;
            }

            var neutralCulture = culture.GetNeutralCulture();
            if (culturesLookup.Contains(neutralCulture))
            {
                return neutralCulture;
            }
            return null;
        }

        /// <summary>
        /// Checks the signed license stored in the global settings against the embedded public key
        /// and then counts the user licenses in the database against it. If no license is stored,
        /// only a SecurityAdmin in interactive mode is offered an import. When usage exceeds the
        /// license, a SecurityAdmin is warned but allowed in, while everyone else, and every
        /// console run, is refused.
        /// </summary>
        private static bool VerifyLicense(IMessageService messageService, ILog log, bool noUi)
        {
            // Needs ts_evt.Security, so this must run after the security object is created.
            var isAdmin = ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin");

            string xmlKey;
            // The public key is read as XML from a resource embedded in the assembly that contains
            // LicenseManager.
            using (var stream = typeof(LicenseManager).Assembly.GetManifestResourceStream("Jalbeno.Core.License.PublicKey"))
            {
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    xmlKey = reader.ReadToEnd();
                }
            }

            var provider = new RSACryptoServiceProvider();
            provider.FromXmlString(xmlKey);

            //read data from database
            var licenseData = ts_DataSetting_C.GetGlobalSetting<string>("Application", "License", null);
            LicenseData license;
            if (licenseData == null)
            {
                // In console mode, or for a user without the admin role, a missing license ends
                // start-up; a message is shown only in interactive mode.
                if (!isAdmin || noUi)
                {
                    if (!noUi)
                    {
                        CloseSplashScreen();
                        messageService.ShowError(Resources.Program_LicenseMissing);
                    }
                    return false;
                }
                else //Wenn null und Admin -> import license
                {
                    CloseSplashScreen();
                    // Anything but Yes, including closing the question, ends start-up without an
                    // import.
                    var importResult = messageService.AskYesNoQuestion(Resources.Program_LicenseMissingAdmin);
                    if (importResult != MessageServiceResult.Yes)
                    {
                        return false;
                    }
                    else
                    {
                        if (!ImportLicense(messageService, provider, out license, log))
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                //validate license
                if (!LicenseUtilities.VerifyLicenseData(licenseData, provider))
                {
                    if (!noUi)
                    {
                        CloseSplashScreen();
                        messageService.ShowError(Resources.Program_VerifyLicenseFailed);
                    }
                    return false;
                }

                try
                {
                    license = LicenseUtilities.GetLicenseDataFromString(licenseData, provider);
                }
                catch (Exception e)
                {
                    log.Error(m => m("Load LicenseData failed."), e);
                    if (!noUi)
                    {
                        CloseSplashScreen();
                        messageService.ShowError(Resources.Program_LoadLicenseDataFailed);
                    }

                    return false;
                }
            }

            //Load UserLicenses
            ts_DataUserLicense_C userLicenses;
            try
            {
                // Reads the user-license rows through the static connection set in Main; a SQL
                // error ends start-up.
                userLicenses = new ts_DataUserLicense_C(ts_evt.aktConnection, false);
            }
            catch (SqlException e)
            {
                log.Error(m => m("Query UserLicenses failed."), e);
                if (!noUi)
                {
                    CloseSplashScreen();
                    messageService.ShowError(Resources.Program_QueryUserLicensesFailed);
                }
                return false;
            }

            if (!VerifyLicenseUsage(license, userLicenses))
            {
                // Console runs cannot ask anyone, so an over-used license always ends them.
                if (noUi)
                {
                    return false;
                }

                if (!isAdmin)
                {
                    CloseSplashScreen();
                    messageService.ShowError(Resources.Program_LicenseViolation);
                    return false;
                }
                else
                {
                    // Admins see the violation message but may still start, for example to
                    // reassign licenses.
                    CloseSplashScreen();
                    messageService.ShowError(Resources.Program_LicenseViolationAdmin);
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as one product uses more licenses than granted. User licenses are
        /// grouped by product; products not in the license, house licenses and licenses past their
        /// expiration day are skipped. Example: three Limited rows for a product with
        /// ViewLicenseCount 2 give false.
        /// </summary>
        private static bool VerifyLicenseUsage(LicenseData license, IEnumerable<ts_DataUserLicense> userLicenses)
        {
            var linq = userLicenses.GroupBy(ul => ul.Product);
            var productLicensesLookup = license.ProductLicenses.ToDictionary(d => d.Product);
            foreach (var grouping in linq)
            {
                if (productLicensesLookup.TryGetValue(grouping.Key, out var productLicence))
                {
                    if (productLicence.IsHouseLicense)
                    {
                        continue;
                    }
                    if (productLicence.ExpirationDate != null)
                    {
                        // Only the date part counts, so a license is still checked on its
                        // expiration day and skipped from the day after.
                        if (DateTime.Today > productLicence.ExpirationDate.Value.Date)
                        {
                            //license is expired for this product: skip.
                            continue;
                        }
                    }

                    // Limited user licenses are counted against ViewLicenseCount and Unlimited
                    // ones against FullLicenseCount.
                    var countLic1 = grouping.Count(ul => ul.LicenseType == JalbenoLicenseType.LicenseType_Limited);
                    var countLic2 = grouping.Count(ul => ul.LicenseType == JalbenoLicenseType.LicenseType_Unlimited);

                    if (countLic1 > productLicence.ViewLicenseCount || countLic2 > productLicence.FullLicenseCount)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lets the user pick a license file; cancelling returns false with a null license.
        /// </summary>
        private static bool ImportLicense(IMessageService messageService, RSACryptoServiceProvider provider, out LicenseData license, ILog log)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = Resources.Program_ImportLicenseFileFilter
            };

            DialogResult result = openFileDialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                license = null;
                return false;
            }

            return ImportLicense(openFileDialog.FileName, provider, messageService, out license, log);
        }

        /// <summary>
        /// Verifies the signature of the file content, parses it and only then stores the raw
        /// string as the global setting, so an invalid file never replaces the database entry.
        /// </summary>
        private static bool ImportLicense(string file, RSACryptoServiceProvider provider, IMessageService messageService, out LicenseData license, ILog log)
        {
            license = null;
            var licenseString = File.ReadAllText(file);
            var valid = LicenseUtilities.VerifyLicenseData(licenseString, provider);
            if (!valid)
            {
                messageService.ShowError(Resources.Program_LicenseValidationFailed);
                return false;
            }

            try
            {
                license = LicenseUtilities.GetLicenseDataFromString(licenseString, provider);
            }
            catch (Exception exception)
            {
                log.Error(m => m("Read LicenseData from file failed."), exception);
                messageService.ShowError(Resources.Program_LicenseLoadingFailed);
                return false;
            }

            ts_DataSetting_C.SetGlobalSetting<string>("Application", "License", licenseString);
            messageService.ShowInformation(Resources.Program_ImportLicenseSuccessful);
            return true;
        }

        /// <summary>
        /// Fills connectionInfo from the command line first; server and database given there win
        /// outright. Otherwise the profile named on the command line or in the user settings
        /// supplies server and database, and credentials come from the saved per-profile setting or
        /// from the profile itself. Returns false when no profile applies.
        /// </summary>
        private static bool GetConnectionInfo(string[] applicationArguments, ApplicationConfig applicationConfig, UserSettings userSettings, ref ConnectionInfo connectionInfo)
        {
            ParseArgumentsForUserAndPassword(ref connectionInfo, applicationArguments);
            if (!string.IsNullOrEmpty(connectionInfo.ServerName) && !string.IsNullOrEmpty(connectionInfo.DatabaseName))
            {
                return true;
            }

            var cmdLineProfileName = connectionInfo.ConnectionProfileName;
            var userSettingsProfileName = userSettings.SelectedSetting;
            var connectionProfile = GetConnectionProfile(applicationConfig.ConnectionProfiles, cmdLineProfileName, userSettingsProfileName);
            if (connectionProfile == null)
            {
                return false;
            }

            connectionInfo.DatabaseName = connectionProfile.DatabaseName;
            connectionInfo.ServerName = connectionProfile.DatabaseServer;
            //check if connectioninfo has user and pass from commandline or integrated security
            if (string.IsNullOrEmpty(connectionInfo.UserName) && !connectionInfo.UseIntegratedSecurity)
            {
                if (userSettings.ConnectionSettings.TryGetValue(connectionProfile.Name, out var connectionSetting))
                {
                    if (connectionSetting.UseIntegratedSecurity)
                    {
                        connectionInfo.UseIntegratedSecurity = true;
                    }
                    else
                    {
                        // Only the user name is stored per profile, so without a password from the
                        // command line Main will show the connection dialog.
                        connectionInfo.UserName = connectionSetting.SqlUsername;
                    }
                }
                else
                {
                    // Without a saved setting for this profile, the profile's own
                    // integrated-security flag decides.
                    connectionInfo.UseIntegratedSecurity = connectionProfile.UseIntegratedSecurity;
                }
            }
            return true;
        }

        /// <summary>
        /// This method returns the first connection profile in the list of connection profiles where the name matches cmdLineProfileName or userSettingsProfileName.
        /// If no such connection profile can be found, null is returned.
        /// The search order for the profile names is: 
        /// 1. cmdLineProfileName (the profile name that was passed in as a command line argument)
        /// 2. userSettingsProfileName (the profile name that was loaded from the user settings file)
        /// 
        /// If no profile matches and the user settings profile name contains "->", the first profile in the profile list is returned.
        /// </summary>
        /// <param name="connectionProfiles">The list of connection profiles.</param>
        /// <param name="cmdLineProfileName">The profile name that was passed in as a command line argument.</param>
        /// <param name="userSettingsProfileName">The profile name that was loaded from the user settings file.</param>
        /// <returns>The first connection profile in the list of connection profiles where the name matches cmdLineProfileName or userSettingsProfileName or null.</returns>
        [CanBeNull]
        private static ConnectionProfile GetConnectionProfile(List<ConnectionProfile> connectionProfiles, string cmdLineProfileName, string userSettingsProfileName)
        {
            var profilesNames = new[] { cmdLineProfileName, userSettingsProfileName };
            foreach (var profileName in profilesNames)
            {
                // Empty names are skipped, so a missing command-line profile falls through to the
                // one from the user settings.
                if (!string.IsNullOrEmpty(profileName))
                {
                    var connectionProfile = connectionProfiles.FirstOrDefault(p => p.Name.EqualsIC(profileName));
                    if (connectionProfile != null)
                    {
                        return connectionProfile;
                    }
                }
            }

            // A name containing "->" is a quick-connection name, which falls back to the first
            // configured profile.
            if (userSettingsProfileName != null && userSettingsProfileName.Contains("->"))
            {
                return connectionProfiles.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Copies user name, password, server/database or profile, and the sspi switch from the
        /// command line into connectionInfo. Unknown arguments such as /noConsole are ignored, and
        /// a parse error leaves connectionInfo unchanged, because values are copied only after
        /// parsing has succeeded.
        /// </summary>
        private static void ParseArgumentsForUserAndPassword(ref ConnectionInfo connectionInfo, string[] applicationArguments)
        {
            // create a new command line parser
            var commandLineParser = new CommandLineParser
            {
                AcceptEqualSignSyntaxForValueArguments = true,
                AcceptHyphen = true,
                AcceptSlash = true,
                AllowShortSwitchGrouping = false,
                IgnoreCase = true,
                IgnoreUnknownArguments = true
            };

            var usernameArgument = new ValueArgument<string>('u', "username");
            var passwordArgument = new ValueArgument<string>('p', "password");
            var profileArgument = new ValueArgument<string>(' ', "profile");
            var serverArgument = new ValueArgument<string>(' ', "server");
            var databaseArgument = new ValueArgument<string>(' ', "database");
            var sspiArgument = new SwitchArgument(' ', "sspi", false);

            commandLineParser.Arguments.Add(usernameArgument);
            commandLineParser.Arguments.Add(passwordArgument);
            commandLineParser.Arguments.Add(profileArgument);
            commandLineParser.Arguments.Add(sspiArgument);
            commandLineParser.Arguments.Add(serverArgument);
            commandLineParser.Arguments.Add(databaseArgument);

            // parse the command line
            try
            {
                commandLineParser.ParseCommandLine(applicationArguments);

                // which arguments did we find ?
                if (usernameArgument.Parsed)
                {
                    connectionInfo.UserName = usernameArgument.Value;
                }
                if (passwordArgument.Parsed)
                {
                    connectionInfo.Password = passwordArgument.Value;
                }
                // Server and database count only together; then the profile name is set to
                // "QuickConnection" and any profile argument is ignored. Example: "/server=SQL01
                // /database=Sales" sets both, while "/server=SQL01" alone sets neither.
                if (serverArgument.Parsed && databaseArgument.Parsed)
                {
                    connectionInfo.ConnectionProfileName = "QuickConnection";
                    connectionInfo.DatabaseName = databaseArgument.Value;
                    connectionInfo.ServerName = serverArgument.Value;
                }
                else if (profileArgument.Parsed)
                {
                    connectionInfo.ConnectionProfileName = profileArgument.Value;
                }

                if (sspiArgument.Parsed && sspiArgument.Value)
                {
                    connectionInfo.UseIntegratedSecurity = true;
                }
            }
            catch (Exception)
            {
                // we encountered a parsing error, don't do anything special
            }
        }

        /// <summary>
        /// Any read or parse error, including a missing file, is logged and replaced by a default
        /// config, so callers always get an instance.
        /// </summary>
        private static ApplicationConfig LoadAppplicationConfig(ILog log)
        {
            try
            {
                var applicationConfig = ApplicationConfig.LoadFromFile(ApplicationConfig.DefaultConfigFile);
                return applicationConfig;
            }
            catch (Exception exception)
            {
                log.Error(m => m("Lesen der lokalen Anwendungskonfiguration fehlgeschlagen."), exception);
            }

            return new ApplicationConfig();
        }

        /// <summary>
        /// Prefers the current settings file and falls back to the old one; settings read from the
        /// old file are written to DefaultSettingsFile when the connection loop saves them. A load
        /// error is logged and defaults are used.
        /// </summary>
        private static UserSettings LoadUserSettings(ILog log)
        {
            string filename = null;
            if (File.Exists(UserSettings.DefaultSettingsFile))
            {
                filename = UserSettings.DefaultSettingsFile;
            }
            else if (File.Exists(UserSettings.DefaultOldSettingsFile))
            {
                filename = UserSettings.DefaultOldSettingsFile;
            }

            if (!string.IsNullOrEmpty(filename))
            {
                try
                {
                    var userSettings = UserSettings.LoadFromFile(filename);
                    return userSettings;
                }
                catch (Exception exception)
                {
                    log.Error(m => m("Lesen der lokalen Benutzereinstellungen fehlgeschlagen."), exception);
                }
            }

            return new UserSettings();
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            DeleteTempFiles();
        }

        /// <summary>
        /// Sets process-wide DevExpress defaults, so it runs before any DevExpress form, including
        /// the splash screen, is created.
        /// </summary>
        private static void InitializeDevExpressDefaultLookAndFeel()
        {
            //default look and feel single application instance
            var skinsAndFeel = UserLookAndFeel.Default;
            skinsAndFeel.Style = LookAndFeelStyle.Skin;
            skinsAndFeel.SkinName = "UltraFlat";

            //default itemtimer delay on editvaluechanged
            RepositoryItem.EditValueChangedFiringDelay = 1000;

            AppearanceObject.DefaultFont = Control.DefaultFont;
            // Popup forms switch to remoting compatibility only inside a terminal-server session.
            SimplePopupBaseForm.ForceRemotingCompatibilityMode = SystemInformation.TerminalServerSession;
            WindowsFormsSettings.SmartMouseWheelProcessing = true;
            // Tooltips stay visible for 10 seconds.
            ToolTipController.DefaultController.AutoPopDelay = 10000;

            JalbenoLocalizers.Inject();
        }

        /// <summary>
        /// Deletes the files directly inside the jalbeno folder in the temp path; subfolders are
        /// left alone and files that cannot be deleted, for example because they are still open,
        /// are skipped.
        /// </summary>
        private static void DeleteTempFiles()
        {
            string directory = Path.Combine(Path.GetTempPath(), "jalbeno");
            if (Directory.Exists(directory))
            {
                string[] files = Directory.GetFiles(directory);
                foreach (var file in files)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                        //ignore
                    }
                }
            }
        }

        /// <summary>
        /// An exception that terminates the runtime cannot be continued, so the user is offered
        /// only OK.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleUnhandledException((Exception)e.ExceptionObject, !e.IsTerminating);
        }

        /// <summary>
        /// Wraps the exception with a user-facing text, logs it when the logger exists and shows
        /// the exception dialog. Unless the user chose to continue, the process exits; because the
        /// exit is in the finally block, a failure while logging or showing the dialog also ends
        /// the process.
        /// </summary>
        private static void HandleUnhandledException(Exception exception, bool canContinue)
        {
            CloseSplashScreen();
            bool showContinue = false;
            var wrappedException = new ApplicationException(Resources.Program_UnhandledExceptionText, exception);
            try
            {
                Logger?.Error(m => m("Unhandled Exception"), wrappedException);

                showContinue = ShowExceptionBox(wrappedException, canContinue);
            }
            catch
            {
                //ignore
            }
            finally
            {
                if (!showContinue)
                {
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// Shows Yes/No only when the error can be continued and reports true only when Yes was
        /// chosen; with OK only it always returns false.
        /// </summary>
        private static bool ShowExceptionBox(Exception exception, bool canContinue)
        {
            var dialog = new ExceptionMessageDialog();
            dialog.Text = Resources.ExceptionBox_Caption;
            dialog.Icon = ImageResources.ApplicationIcon;
            dialog.Buttons = canContinue ? ExceptionMessageBoxButtons.YesNo : ExceptionMessageBoxButtons.OK;
            dialog.RootException = exception;
            dialog.MessageLevel = 2;
            dialog.ShowDialog();

            return canContinue && (dialog.CustomDialogResult == ExceptionMessageDialogResult.Yes);
        }

        /// <summary>
        /// Exceptions on the UI thread are always offered the option to continue.
        /// </summary>
        private static void ApplicationThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnhandledException(e.Exception, true);
        }

        /// <summary>
        /// Shows a warning when the config file is missing and an error when it cannot be loaded,
        /// closing the splash screen for the message and reopening it afterwards; in both cases,
        /// and in console mode without any message, a default config is returned.
        /// </summary>
        private static ApplicationConfig LoadApplicationConfig(IMessageService messageService, bool consoleMode)
        {
            ApplicationConfig appConfig = null;
            if (!File.Exists(ApplicationConfig.DefaultConfigFile))
            {
                if (!consoleMode)
                {
                    CloseSplashScreen();
                    messageService.ShowWarning(Resources.Program_ApllicationConfigFileNotFound);
                    ShowSplashScreen();
                }
            }
            else
            {
                try
                {
                    appConfig = ApplicationConfig.LoadFromFile(ApplicationConfig.DefaultConfigFile);
                }
                catch (Exception e)
                {
                    if (!consoleMode)
                    {
                        CloseSplashScreen();
                        messageService.ShowError(string.Format(Resources.Program_LoadingApplicationConfigFileFailed, e.Message));
                        ShowSplashScreen();
                    }
                }
            }

            return appConfig ?? new ApplicationConfig();
        }

        /// <summary>
        /// Does nothing when auto-update is disabled. Otherwise the splash screen is closed while
        /// the updater runs, any updater error is shown to the user, and the splash screen is shown
        /// again.
        /// </summary>
        private static void CheckForUpdate(ApplicationConfig config, IMessageService messageService, bool logLevelInfoOrDebug)
        {
            if (!config.Update.EnableAutoUpdate)
            {
                return;
            }

            CloseSplashScreen();
            try
            {
                var updateControllerConfig = new UpdateControllerConfig
                {
                    UpdateUrl = config.Update.UpdateUrl
                };

                var controller = UpdateController.Create(updateControllerConfig);
                // Passes UseAssemblyVersion to the updater and raises its log level only when the
                // application logger has info or debug output enabled.
                controller.UseAssemblyVersion = true;
                if (logLevelInfoOrDebug)
                {
                    controller.LogLevel = 2;
                }
                controller.DoUpdate();
            }
            catch (Exception e)
            {
                messageService.ShowError(string.Format(Jalbeno.Core.Forms.Properties.Resources.Program_DoUpdateFailed, e.Message));
            }
            ShowSplashScreen();
        }

        /// <summary>
        /// Called at start-up, after the connection dialog and again after each temporary close
        /// around a message or the update check.
        /// </summary>
        public static void ShowSplashScreen()
        {
            SplashScreenManager.ShowForm(null, typeof(SplashForm), false, false, false, ParentFormState.Locked);
        }

        /// <summary>
        /// Public so that code outside this class can take the splash screen down before it shows
        /// its own windows.
        /// </summary>
        public static void CloseSplashScreen()
        {
            SplashScreenManager.CloseForm(false);
        }
    }
}
