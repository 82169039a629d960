/*
 * Builds a plain-text diagnostic report and writes it to the exception log. The report holds
 * localized headings followed by a management query value, the OS version, the OS bitness, the
 * current UI culture name, and one product/major/minor line for the entry assembly and for each
 * version XML file found under the data folder. Exceptions in Run are caught and logged in place
 * of the report. GetManagementInfo logs its own failures and returns an empty string, so the rest
 * of the report can still be built.
 */
using System;
using System.Linq;
using LorbeBex.ExceptionLog;
using LorbeBex.Utilities;
using LorbeBex.LanguageData;
using LorbeBex.AssemblyManager;
using System.Reflection;
using LorbeBex.CommonData;
using LorbeBex.CatRegistry;
using System.Collections.Generic;
using App;

namespace CatManager.Diagnostic
{
    public class Diagnostic
    {
        public Diagnostic()
        {

        }
        public static void Run()
        {
            try
            {
                string report = string.Empty;
                // Each section is a localized tag looked up by name, then its value, then a
                // newline, appended by repeated string.Concat.
                report = string.Concat(
                    LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75620), StringTable.GetString(75661)),
                    System.Environment.NewLine);
                report = string.Concat(new string[] {report,
                    LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75696), StringTable.GetString(75757)),
                    GetManagementInfo(), StringTable.GetString(65130), System.Environment.OSVersion.ToString(),
                    StringTable.GetString(65133), System.Environment.NewLine});

                // Starts at 32 and becomes 64 only when Is64BitOperatingSystem returns true.
                int bitness = 32;
                if (LorbeBex.Utilities.Utilities.Is64BitOperatingSystem())
                {
                    bitness = 64;
                }

                report = string.Concat(report,
                    LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75792), StringTable.GetString(75839)),
                    bitness.ToString(), System.Environment.NewLine);
                report = string.Concat(report,
                    LorbeBex.LanguageData.LanguageData.Instance.GetTagFromName(
                    StringTable.GetString(75860), StringTable.GetString(75903)),
                    System.Globalization.CultureInfo.CurrentUICulture.Name, System.Environment.NewLine);

                string dataFolder = string.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
                IEnumerable<string> versionFiles = LorbeBex.AssemblyManager.VersionXmlFinder.EnumerateVersionXmlFiles(dataFolder, true);
                // The entry assembly's version comes first, followed by one entry per version
                // file.
                IEnumerable<LorbeBex.CommonData.SoftwareVersion> versions = new[] { new LorbeBex.CommonData.SoftwareVersion(Assembly.GetEntryAssembly()) }
                    .Concat(versionFiles.Select(versionFile =>
                    new LorbeBex.CommonData.SoftwareVersion(versionFile)));
                // Select is deferred, so each file's SoftwareVersion is built inside this loop. If
                // one constructor throws, the catch below logs the error and the partial report is
                // never written.
                foreach (LorbeBex.CommonData.SoftwareVersion version in versions)
                {
                    report = string.Concat(
                        new object[] { report, version.Product, StringTable.GetString(4972), version.Major,
                    StringTable.GetString(75918), version.Minor, System.Environment.NewLine });
                }

                // The report is written only after every section has been built without an
                // exception.
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(report);
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(StringTable.GetString(75921), ex);
            }
        }
        private static string GetManagementInfo()
        {
            string result;
            try
            {
                // The query text comes from the string table. Only the first result object is
                // read, and only the one property named by another string table entry.
                System.Management.ManagementObjectSearcher categoryFileList = new System.Management.ManagementObjectSearcher(
                    StringTable.GetString(75950));
                string value = string.Empty;
                using (System.Management.ManagementObjectCollection.ManagementObjectEnumerator enumerator = categoryFileList.Get().GetEnumerator())
                {
                    // With no results, value stays empty, so the report gets an empty entry rather
                    // than an error.
                    if (enumerator.MoveNext())
                    {
                        System.Management.ManagementObject managementObject = (System.Management.ManagementObject)enumerator.Current;
                        // A null property value makes ToString throw. The catch below then logs
                        // the error and returns an empty string.
                        value = managementObject[
                        StringTable.GetString(76033)].ToString();
                    }
                }
                result = value;
            }
            catch (Exception ex)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write(StringTable.GetString(76048), ex);
                result = string.Empty;

            }
            return result;
        }
    }
}
