using System;
using System.IO;
using System.Windows.Forms;

namespace CatManager
{
    /// <summary>
    /// Starts CatManager: the data files, the splash screen, then the main window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            InstallDataFiles();
            SplashScreen.SplashScreen.ShowSplashScreen();
            SplashScreen.SplashScreen.WaitForSplashScreen();
            Application.Run(new CatForm());
        }

        /// <summary>
        /// Copies each file shipped in the program's Data folder (the language store, the version
        /// files) into the data folder, where it is missing.
        /// </summary>
        public static void InstallDataFiles()
        {
            try
            {
                string dataFolder = String.Empty;
                LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
                foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(dataFolder, file.Substring(shipped.Length + 1));
                    if (!File.Exists(target))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.Copy(file, target);
                    }
                }
            }
            catch (Exception theException)
            {
                LorbeBex.ExceptionLog.ExceptionLog.Instance.Write("Installing data files", theException);
            }
        }
    }
}
