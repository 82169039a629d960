namespace CatLanguage
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Starts the language editor. An argument "Level1.Level2" preselects the two filters; an
    /// argument without '.' is not passed on, since the form reads both parts.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            string[] formArgs = args.Length > 0 && args[0].Contains(".") ? args : new string[0];
            Application.Run(new global::LanguageForm.LanguageForm(formArgs));
        }
    }
}
