using System;
using System.Windows.Forms;

namespace Arma2BetaList
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Load settings first: the MainForm constructor and its Load handler read them.
            Settings.Instance.LoadSettings();
            Application.Run(new MainForm());
        }
    }
}
