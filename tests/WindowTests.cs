/*
 * Runs the two automatic windows, xIOP110010 and xIOP120010, against a configuration file written
 * into a fresh current directory. The file holds one account with its download folder, an output
 * folder and one company RFC. Each test seeds input files, shows a window with IsAutomatic set and
 * requires it to close on its own. It then checks the files that were written or moved.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CorreosOutLook.Forms;
using MimeKit;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class WindowTests
    {
        const String Acc = "compras@empresa.mx", Rfc = "BBB010101BBB";
        static readonly byte[] Cfdi = Encoding.UTF8.GetBytes(TestDatabase.Cfdi("4.0", "AAA010101AAA", Rfc, "U1"));

        String tmp, down, output;

        // Configuración guardada en el directorio actual: la cuenta, su descarga, la salida y la compañía
        public WindowTests()
        {
            TestDatabase.Create();
            // Changing the current directory makes the relative config file name below resolve
            // inside this test's own folder.
            tmp = Environment.CurrentDirectory = TestDatabase.NewFolder();
            down = Path.Combine(tmp, "down");
            output = Path.Combine(tmp, "out");
            var ds = new dsConfiguration();
            ds.Configuration.Rows.Add(null, Acc, down, null, output);
            // The company row is linked to the account through the Id of the first Configuration
            // row.
            ds.Companies.Rows.Add(ds.Configuration[0].Id, Rfc);
            ds.WriteXml("CorreosOutLookConfig.xml");
        }

        // La ventana automática debe cerrarse sola; si no, se desecha al minuto
        static void ShowAutomatic(Form form)
        {
            bool closed = true;
            using (var timer = new System.Windows.Forms.Timer { Interval = 60000, Enabled = true })
            {
                // If a minute passes, disposing the form ends ShowDialog, and closed turns false
                // so the test fails instead of hanging.
                timer.Tick += (s, e) => { closed = false; form.Dispose(); };
                using (form) form.ShowDialog();
            }
            Assert.True(closed, "La ventana no se cerró sola");
        }

        [Fact]
        public void COB_DescargaAdjuntosYSeCierra()
        {
            var body = new BodyBuilder { TextBody = "." };
            body.Attachments.Add("F.xml", Cfdi);
            var msg = new MimeMessage { Subject = "Factura", Body = body.ToMessageBody() };
            msg.From.Add(MailboxAddress.Parse("prov@a.mx"));
            String store = Path.Combine(tmp, "store"), inbox = Path.Combine(store, Acc, "Inbox");
            Directory.CreateDirectory(inbox);
            msg.WriteTo(Path.Combine(inbox, "1.eml"));
            // The message is saved as store/account/Inbox/1.eml, and the store root is published
            // through OUTLOOK_STORE.
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", store);

            ShowAutomatic(new xIOP110010 { IsAutomatic = true });

            // The expected name puts the sender address, wrapped in double parentheses, ahead of
            // the attachment name.
            Assert.True(File.Exists(Path.Combine(down, Acc, "((prov@a.mx))_F.xml")));
        }

        [Fact]
        public void COC_OrganizaPorRfcYSeCierra()
        {
            Directory.CreateDirectory(Path.Combine(down, Acc));
            File.WriteAllBytes(Path.Combine(down, Acc, "F.xml"), Cfdi);

            ShowAutomatic(new xIOP120010 { IsAutomatic = true });

            Assert.True(File.Exists(Path.Combine(output, Rfc, "F.xml")));
            // The invoice must be moved to the RFC folder, not copied, so it is gone from the
            // download folder.
            Assert.False(File.Exists(Path.Combine(down, Acc, "F.xml")));
        }
    }
}
