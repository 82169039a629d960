using System;
using System.IO;
using System.Windows.Forms;
using LorbeBex.KMLOptionsForm;

namespace LorbeBexExample
{
    /// <summary>
    /// Example of the LorbeBex library: opens the KML export options dialog, which loads the
    /// saved options and saves them on OK.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The dialog reads its icon list from the data folder; the library ships one beside
            // its assembly.
            string dataFolder = string.Empty;
            LorbeBex.CatRegistry.CatRegistry.Instance.GetDataFolder(ref dataFolder);
            string iconList = dataFolder + LorbeBex.CatRegistry.CatRegistry.KML_ICON_DIR;
            if (!File.Exists(iconList))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "KmlIcons.xml"), iconList);
            }

            Application.EnableVisualStyles();
            Application.Run(new KMLOptionsForm());
        }
    }
}
