using System;
using System.Windows.Forms;

namespace CatManager
{
    /// <summary>
    /// Starts CatManager: the splash screen, then the main window.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            SplashScreen.SplashScreen.ShowSplashScreen();
            Application.Run(new CatForm());
        }
    }
}
