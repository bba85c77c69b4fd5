/*
 * Runs the WinForms message loop on an STA thread with AppForm as its main window.
 */
using System;
using System.Windows.Forms;

namespace eLibrary
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new AppForm());
        }
    }
}
