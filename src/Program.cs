/*
 * Shows a password dialog after loading the stored password, and opens the main window only if
 * that dialog succeeds.
 */
using System;
using System.Windows.Forms;

namespace AUP_Console
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm.LoadPassword();
            PasswordForm pf = new PasswordForm();
            // Any result but OK, such as closing the dialog, exits without running the main
            // window.
            if (pf.ShowDialog() != DialogResult.OK)
                return;

            Application.Run(new MainForm());
        }
    }
}
