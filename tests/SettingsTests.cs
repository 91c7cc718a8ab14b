/*
 * These tests drive the settings form xIOC100010 over a dsConfiguration as a user would, then read
 * the saved file back through the same GetConfigs and GetEmailConfig calls the monitor uses.
 * Modales is needed because a modal dialog blocks the call that opens it: its WinForms timer ticks
 * inside that dialog's message loop, records and closes message boxes, and passes any other modal
 * form to Dialogo. Fill focuses each editor before setting its text, and Click presses a named
 * Button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CorreosOutLook.Classes;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class SettingsTests
    {
        // Atiende las ventanas modales desde un temporizador: guarda y cierra los mensajes, y pasa los demás diálogos a Dialogo
        sealed class Modales : IDisposable
        {
            /// <summary>
            /// This is the WinForms Timer, so ticks run on the UI thread, including while a modal
            /// dialog's loop is running.
            /// </summary>
            readonly Timer timer = new Timer { Interval = 50 };
            /// <summary>
            /// HashSet.Add returns false for a form already seen, so a dialog still open on a later
            /// tick is not handled twice.
            /// </summary>
            readonly HashSet<Form> vistas = new HashSet<Form>();
            public readonly List<String> Mensajes = new List<String>();
            public Action<Form> Dialogo;

            public Modales()
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && vistas.Add(f)).ToList())
                        if (f.GetType().Name != "MessageBoxForm") Dialogo(f);
                        else
                        {
                            // Mono dibuja el mensaje de su MessageBoxForm desde este campo
                            Mensajes.Add((String)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                            f.Close();
                        }
                };
                timer.Start();
            }

            public void Dispose() => timer.Dispose();
        }

        /// <summary>
        /// Single throws if the name is missing or appears twice in the control tree.
        /// </summary>
        static Control Find(Form f, String name) => f.Controls.Find(name, true).Single();

        static void Fill(Form f, params String[] nameValue)
        {
            // nameValue holds pairs of control name and text.
            for (int i = 0; i < nameValue.Length; i += 2)
            {
                // Como el usuario: el enlace a datos toma el texto al salir del editor
                Control c = Find(f, nameValue[i]);
                c.Focus();
                c.Text = nameValue[i + 1];
            }
        }

        /// <summary>
        /// The cast throws if the named control is not a Button.
        /// </summary>
        static void Click(Form f, String name) => ((Button)Find(f, name)).PerformClick();

        [Fact]
        public void Aceptar_GuardaLoQueLeeElMonitor()
        {
            Environment.CurrentDirectory = TestDatabase.NewFolder();
            var ds = new dsConfiguration();
            using (var modales = new Modales())
            using (var frm = new xIOC100010 { ds = ds })
            {
                // Show is called before the table is edited, and the form's own configuration row
                // is index 0, so the row added next comes second and the outputs read back as
                // "out", "out2".
                frm.Show();
                ds.Configuration.Rows.Add(null, "otra@empresa.mx", "in2", "def2", "out2");
                ds.Configuration[0]["IdFTP"] = "SITIO";
                // The companies are tied to the first configuration through its Id, and the FTP
                // site through IdFTP "SITIO".
                int id = ds.Configuration[0].Id;
                ds.Companies.Rows.Add(id, "AAA010101AAA", true, 10);
                ds.Companies.Rows.Add(id, "BBB010101BBB", false, 20);
                ds.FTPS.Rows.Add("SITIO", "127.0.0.1", "usr", "pwd", 2121, false);
                ds.Carpetas.Rows.Add("SITIO", "DEFAULT", "facturas");
                ds.Carpetas.Rows.Add("SITIO", "AAA010101AAA", "aaa");
                // Después de tocar la tabla: sus avisos de cambio vuelven a llenar los editores desde la fila
                Fill(frm, "textEditEmail", "compras@empresa.mx", "InputDirectorybuttonEdit", "in", "DefaultDirectorybuttonEdit", "def", "OutputDirectorybuttonEdit", "out");
                // Dialogo is set before the email button is clicked, because that button opens the
                // dialog modally and only the timer can fill and accept it.
                modales.Dialogo = f =>
                {
                    Fill(f, "ServertextEdit", "smtp.local", "PorttextEdit", "25", "SendertextEdit", "io@empresa.mx", "PasswordtextEdit", "secreto",
                        "ReceiverstextEdit", "jefe@empresa.mx", "ScheduledTimetextEdit", "8:30");
                    Click(f, "AcceptsimpleButton");
                };
                Click(frm, "EmailConfigSimpleButton");
                Click(frm, "AcceptsimpleButton");
                // Saving shows exactly one message box: the confirmation.
                Assert.Equal(new[] { "Configuración guardada correctamente" }, modales.Mensajes);
            }

            var leido = new dsConfiguration();
            leido.ReadXml(Properties.Resources.ConfigFileName);
            var cfg = CLS_GeneralFunctions.GetConfigs(leido);
            Assert.Equal(new[] { "out", "out2" }, cfg.Select(c => c.OrganizerConfig.OutputDirectory));
            Assert.Equal(new[] { "AAA010101AAA 10 True", "BBB010101BBB 20 False" }, cfg[0].ValidatorConfig.Companies.Select(c => $"{c.Rfc} {c.ProjectId} {c.SendByFtp}"));
            var ftp = cfg[0].FtpConfig;
            Assert.Equal("127.0.0.1 2121 usr pwd", $"{ftp.Connection.HostName} {ftp.Connection.Port} {ftp.Connection.UserName} {ftp.Connection.Password}");
            Assert.Equal(new[] { "DEFAULT facturas", "AAA010101AAA aaa" }, ftp.Folders.Select(c => $"{c.FolderKey} {c.FolderName}"));
            var mail = CLS_GeneralFunctions.GetEmailConfig(leido);
            // "8:30" typed in the editor is read back as a time and formatted 08:30.
            Assert.Equal("smtp.local 25 io@empresa.mx secreto jefe@empresa.mx 08:30", $"{mail.Server} {mail.Port} {mail.Sender} {mail.Password} {mail.Receivers} {mail.ScheduledTime:HH:mm}");
            // The mail password is read back correctly but never appears as plain text in the
            // saved file.
            Assert.DoesNotContain("secreto", File.ReadAllText(Properties.Resources.ConfigFileName));
        }

        [Fact]
        public void Aceptar_SinEmailAvisaYNoGuarda()
        {
            Environment.CurrentDirectory = TestDatabase.NewFolder();
            using (var modales = new Modales())
            using (var frm = new xIOC100010 { ds = new dsConfiguration() })
            {
                frm.Show();
                // With no Email filled in, Accept only shows the warning and writes no
                // configuration file.
                Click(frm, "AcceptsimpleButton");
                Assert.Equal(new[] { "Debe especificar el Email que le pertenece esta configuración." }, modales.Mensajes);
            }
            Assert.False(File.Exists(Properties.Resources.ConfigFileName));
        }

        [Fact]
        public void CancelarElDialogoDeCarpetaConservaElDirectorio()
        {
            Environment.CurrentDirectory = TestDatabase.NewFolder();
            using (var frm = new xIOC100010 { ds = new dsConfiguration() })
            {
                frm.Show();
                // For each editor with a folder button, a fresh Modales closes the picker dialog
                // at once, which acts as Cancel.
                foreach (String editor in new[] { "InputDirectorybuttonEdit", "DefaDirValidaNetbuttonEdit", "buttonEditWinrar" })
                    using (new Modales { Dialogo = f => f.Close() })
                    {
                        Fill(frm, editor, "/datos");
                        // The editor's embedded Button opens the folder picker; after Cancel the
                        // text typed before must remain.
                        Find(frm, editor).Controls.OfType<Button>().Single().PerformClick();
                        Assert.Equal("/datos", Find(frm, editor).Text);
                    }
            }
        }
    }
}
