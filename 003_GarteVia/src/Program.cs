/*
 * Entry point: runs the shared Form1 as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace GarteVia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Form1 is created here on first call, so later getInstance calls return this same
            // window.
            Application.Run(Form1.getInstance());
        }
    }
}
