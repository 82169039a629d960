using System;
using System.Windows.Forms;

namespace CatDataCollector
{
    static class Program
    {
        /// <summary>
        /// Starts the data collector. CatManager's view button starts it with no arguments after
        /// writing the selection it shows.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CatDataForm());
        }
    }
}
