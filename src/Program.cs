/*
 * Runs the Windows Forms app with one MainForm, but only if Util.checkPrevInstance reports no
 * other instance; otherwise it shows an alert and Main returns without opening a window.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using PrinoVex.Gadgets;
using log4net;
namespace PrinoVex.MailMigration
{
    static class Program
    {
        /// <summary>
        /// The start-point of the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            if (Util.checkPrevInstance())
            {
                Util.ShowAlert(MessageClass.strAppTitle, "An instance of the application is already running. Please close the previous instance and re-launch the application.", Choice.OK);              
            }
            else
            {
                // Both settings must be applied before Application.Run creates the first form.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
        }

    }

}
