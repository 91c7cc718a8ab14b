// The ERP shell that loads the module cannot be had: this host does its part and no more. It sets
// the shell's globals from its own .config and, as the shell does for a menu key, creates the
// module's CLS_MenuOptions (internal, so through reflection) and calls PerformOption.
using System;
using System.Configuration;
using System.Windows.Forms;
using NASA.CONSOFT.WinForms;
using NASA.PROCNASA;

namespace MenuHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Uso: MenuHost.exe <clave de menú>   (CHK, COA, COB, COC, COD, COE)");
                return 1;
            }

            GLOBAL.CONFIG.SystemConnectionString = ConfigurationManager.AppSettings["SystemConnectionString"];
            GLOBAL.gUsuario.Login = ConfigurationManager.AppSettings["Login"];
            GLOBAL.gUsuario.Password = ConfigurationManager.AppSettings["Password"];

            Application.EnableVisualStyles();
            Type menuOptions = Type.GetType("CorreosOutLook.CLS_MenuOptions, CorreosOutLook", true);
            ((BaseMenuOptions)Activator.CreateInstance(menuOptions, args[0])).PerformOption();
            return 0;
        }
    }
}
