/*
 * Keeps the suite's settings as named string values under one key of the current user's registry,
 * reached through a single shared instance. Every getter goes through GetValue, which reads via
 * ReadStoredValue under a lock, falls back to a per-setting default and returns whether the value
 * was stored. Every setter goes through SetValue, which creates the key when needed and writes and
 * flushes under the same lock. The folder getters also create the folder, and the typed date and
 * depth getters turn the stored tag into a format.
 */
using System;
using System.IO;
using Microsoft.Win32;
using LorbeBex.CommonData;

namespace LorbeBex.CatRegistry
{
    #region Documentation Tags
    /// <summary>
    /// The suite's settings, kept as string values under one registry key of the current user
    /// (under Mono the registry is a folder of files in the home folder). Every getter sets its
    /// value to a usable default when the value is absent; every setter stores the text as given.
    /// </summary>
    #endregion
    public partial class CatRegistry
    {
        /// <summary>
        /// Relative to the current user hive; SetValue's CreateSubKey makes the whole path on the
        /// first write, and until then every read finds no key and gets null.
        /// </summary>
        private const string KEY_PATH = "Software\\LorbeBex\\Cat";

        /// <summary>
        /// Value names inside the key; the message pad names are built by appending a kind and a
        /// colour channel to MESSAGE_PAD, e.g. MessagePadWarningRed.
        /// </summary>
        private const string DATA_FOLDER = "DataFolder";
        private const string LOG_FOLDER = "LogFolder";
        private const string DATE_FORMAT = "DateFormat";
        private const string DEPTH_FORMAT = "DepthFormat";
        private const string TIME_ZONE = "TimeZone";
        private const string SIGN_IN_ON_STARTUP = "SignInOnStartup";
        private const string SESSION_IDENTIFY = "SessionIdentify";
        private const string USERNAME = "Username";
        private const string PASSWORD = "Password";
        private const string OPERATOR_NAME = "OperatorName";
        private const string OPERATOR_TITLE = "OperatorTitle";
        private const string OPERATOR_ID = "OperatorID";
        private const string MESSAGE_PAD = "MessagePad";

        private static readonly object instanceLock = new object();
        /// <summary>
        /// Volatile, so a thread that sees a non-null instance outside the lock also sees it fully
        /// constructed.
        /// </summary>
        private static volatile CatRegistry instance;
        /// <summary>
        /// Serialises reads and writes of the one instance inside this process; other programs of
        /// the suite are not held off by it.
        /// </summary>
        private readonly object registryLock = new object();

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private CatRegistry()
        {
        }

        public static CatRegistry Instance
        {
            get
            {
                // Checked once without the lock so later calls skip locking, and again inside it
                // so two first callers cannot both construct an instance.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new CatRegistry();
                        }
                    }
                }
                return instance;
            }
        }

        #region Storage

        // Reads a stored value without logging, so ExceptionLog can use it for its own folder.
        internal static string ReadStoredValue(string name)
        {
            try
            {
                // OpenSubKey returns null when the key has never been written, and that is read as
                // an absent value.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KEY_PATH))
                {
                    // The as cast turns a value of another registry type into null, the same as
                    // absent.
                    return (key == null) ? null : key.GetValue(name) as string;
                }
            }
            catch (Exception)
            {
                // Any read failure is reported as absent, so the caller falls back to its default.
                return null;
            }
        }

        /// <summary>
        /// Example: WarningRed never set gives value "218" and false; once it is set to "200", it
        /// gives "200" and true.
        /// </summary>
        private bool GetValue(string name, string defaultValue, ref string value)
        {
            string stored;
            lock (registryLock)
            {
                stored = ReadStoredValue(name);
            }
            // Even a null default leaves value non-null, so callers such as EnsureFolder can use
            // it directly.
            value = stored ?? defaultValue ?? string.Empty;
            return stored != null;
        }

        /// <summary>
        /// Returns false instead of throwing; the failure goes to the exception log.
        /// </summary>
        private bool SetValue(string name, string value)
        {
            try
            {
                lock (registryLock)
                {
                    // CreateSubKey opens the key with write access when it exists and creates the
                    // whole path when it does not.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KEY_PATH))
                    {
                        // Null is stored as an empty string, which a later read returns as a
                        // stored value rather than the default.
                        key.SetValue(name, value ?? string.Empty);
                        // Saved at once, so the other programs of the suite read the new value.
                        key.Flush();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("CatRegistry.SetValue " + name, ex);
                return false;
            }
        }

        #endregion

        #region Folders

        /// <summary>
        /// Builds home/LorbeBex/name, e.g. /home/user/LorbeBex/Data, using the temp folder as home
        /// when the profile path is empty.
        /// </summary>
        internal static string DefaultFolder(string name)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            if (string.IsNullOrEmpty(home))
            {
                home = Path.GetTempPath();
            }
            return Path.Combine(Path.Combine(home, "LorbeBex"), name);
        }

        // The folder is created when missing; a trailing separator is dropped.
        internal static string EnsureFolder(string folder)
        {
            folder = folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            try
            {
                // Does nothing when the folder exists; a failure is ignored, so the returned path
                // may not exist.
                Directory.CreateDirectory(folder);
            }
            catch (Exception)
            {
            }
            return folder;
        }

        /// <summary>
        /// The result says whether the path was stored; folder is set and creation is attempted
        /// either way.
        /// </summary>
        public bool GetDataFolder(ref string folder)
        {
            bool ret = GetValue(DATA_FOLDER, DefaultFolder("Data"), ref folder);
            folder = EnsureFolder(folder);
            return ret;
        }

        public bool GetLogFolder(ref string folder)
        {
            bool ret = GetValue(LOG_FOLDER, DefaultFolder("Logs"), ref folder);
            folder = EnsureFolder(folder);
            return ret;
        }

        #endregion

        #region Date and depth format

        /// <summary>
        /// Drops the stored flag: an absent tag reads as dd/MM/yy, and an unknown tag also maps to
        /// EnglishDDMMYY in Date.GetFormat.
        /// </summary>
        public DateFormat GetDateFormat()
        {
            string tag = string.Empty;
            GetDateFormat(ref tag);
            return Date.GetFormat(tag);
        }

        public bool GetDateFormat(ref string value)
        {
            return GetValue(DATE_FORMAT, Date.EnglishDDMMYY, ref value);
        }

        public bool SetDateFormat(string tag)
        {
            return SetValue(DATE_FORMAT, tag);
        }

        public DepthFormat GetDepthFormat()
        {
            string tag = string.Empty;
            GetDepthFormat(ref tag);
            return Depth.GetFormat(tag);
        }

        public bool GetDepthFormat(ref string tag)
        {
            return GetValue(DEPTH_FORMAT, Depth.Default, ref tag);
        }

        public bool SetDepthFormat(string tag)
        {
            return SetValue(DEPTH_FORMAT, tag);
        }

        #endregion

        #region Time zone

        // The display name of the first listed zone with the local base offset: under Mono
        // TimeZoneInfo.Local.DisplayName is not always among the listed names.
        private static string DefaultTimeZone()
        {
            try
            {
                TimeZoneInfo local = TimeZoneInfo.Local;
                foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
                {
                    // BaseUtcOffset ignores daylight saving, so the first listed zone with the
                    // same standard offset wins even if its rules differ from the local ones.
                    if (zone.BaseUtcOffset == local.BaseUtcOffset)
                    {
                        return zone.DisplayName;
                    }
                }
                // Reached only when no listed zone has the local base offset.
                return local.DisplayName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads directly rather than through GetValue, so the zone search runs only when nothing
        /// is stored; true means a stored name was used.
        /// </summary>
        public bool GetTimeZone(ref string displayName)
        {
            string stored = ReadStoredValue(TIME_ZONE);
            displayName = stored ?? DefaultTimeZone();
            return stored != null;
        }

        public bool SetTimeZone(string displayName)
        {
            return SetValue(TIME_ZONE, displayName);
        }

        #endregion

        #region Message pad colours

        /// <summary>
        /// Each kind has three channel values kept as decimal text; the defaults give information
        /// 0,128,0, warning 218,165,32 and error 255,0,0.
        /// </summary>
        public bool GetMessagePadInformationColourRed(ref string value) { return GetValue(MESSAGE_PAD + "InformationRed", "0", ref value); }
        public bool GetMessagePadInformationColourGreen(ref string value) { return GetValue(MESSAGE_PAD + "InformationGreen", "128", ref value); }
        public bool GetMessagePadInformationColourBlue(ref string value) { return GetValue(MESSAGE_PAD + "InformationBlue", "0", ref value); }
        public bool GetMessagePadWarningColourRed(ref string value) { return GetValue(MESSAGE_PAD + "WarningRed", "218", ref value); }
        public bool GetMessagePadWarningColourGreen(ref string value) { return GetValue(MESSAGE_PAD + "WarningGreen", "165", ref value); }
        public bool GetMessagePadWarningColourBlue(ref string value) { return GetValue(MESSAGE_PAD + "WarningBlue", "32", ref value); }
        public bool GetMessagePadErrorColourRed(ref string value) { return GetValue(MESSAGE_PAD + "ErrorRed", "255", ref value); }
        public bool GetMessagePadErrorColourGreen(ref string value) { return GetValue(MESSAGE_PAD + "ErrorGreen", "0", ref value); }
        public bool GetMessagePadErrorColourBlue(ref string value) { return GetValue(MESSAGE_PAD + "ErrorBlue", "0", ref value); }

        /// <summary>
        /// Stored as given, with no check of range or number, so a getter can later return any
        /// text.
        /// </summary>
        public bool SetMessagePadInformationColourRed(string value) { return SetValue(MESSAGE_PAD + "InformationRed", value); }
        public bool SetMessagePadInformationColourGreen(string value) { return SetValue(MESSAGE_PAD + "InformationGreen", value); }
        public bool SetMessagePadInformationColourBlue(string value) { return SetValue(MESSAGE_PAD + "InformationBlue", value); }
        public bool SetMessagePadWarningColourRed(string value) { return SetValue(MESSAGE_PAD + "WarningRed", value); }
        public bool SetMessagePadWarningColourGreen(string value) { return SetValue(MESSAGE_PAD + "WarningGreen", value); }
        public bool SetMessagePadWarningColourBlue(string value) { return SetValue(MESSAGE_PAD + "WarningBlue", value); }
        public bool SetMessagePadErrorColourRed(string value) { return SetValue(MESSAGE_PAD + "ErrorRed", value); }
        public bool SetMessagePadErrorColourGreen(string value) { return SetValue(MESSAGE_PAD + "ErrorGreen", value); }
        public bool SetMessagePadErrorColourBlue(string value) { return SetValue(MESSAGE_PAD + "ErrorBlue", value); }

        #endregion

        #region Sign-in and account

        /// <summary>
        /// Flags are kept as text: the default is Boolean.FalseString, and whatever a setter passed
        /// comes back unchanged, so callers parse it.
        /// </summary>
        public bool GetSignInOnStartup(ref string value) { return GetValue(SIGN_IN_ON_STARTUP, Boolean.FalseString, ref value); }
        public bool SetSignInOnStartup(string value) { return SetValue(SIGN_IN_ON_STARTUP, value); }
        public bool GetSessionIdentify(ref string value) { return GetValue(SESSION_IDENTIFY, Boolean.FalseString, ref value); }
        public bool SetSessionIdentify(string value) { return SetValue(SESSION_IDENTIFY, value); }
        public bool GetUsername(ref string value) { return GetValue(USERNAME, string.Empty, ref value); }
        public bool SetUsername(string value) { return SetValue(USERNAME, value); }
        public bool GetPassword(ref string value) { return GetValue(PASSWORD, string.Empty, ref value); }
        public bool SetPassword(string value) { return SetValue(PASSWORD, value); }

        #endregion

        #region Validation operator

        /// <summary>
        /// All three default to an empty string, so an absent value and an emptied one read the
        /// same apart from the returned flag.
        /// </summary>
        public bool GetOperatorName(ref string value) { return GetValue(OPERATOR_NAME, string.Empty, ref value); }
        public bool SetOperatorName(string value) { return SetValue(OPERATOR_NAME, value); }
        public bool GetOperatorTitle(ref string value) { return GetValue(OPERATOR_TITLE, string.Empty, ref value); }
        public bool SetOperatorTitle(string value) { return SetValue(OPERATOR_TITLE, value); }
        public bool GetOperatorID(ref string value) { return GetValue(OPERATOR_ID, string.Empty, ref value); }
        public bool SetOperatorID(string value) { return SetValue(OPERATOR_ID, value); }

        #endregion
    }
}
