/*
 * These tests cover the monitor. One checks the status mail against an in-process SMTP sink, and
 * the other runs the main form xIOP100010 over one mail, from the local store to the FTP server.
 * SmtpSink listens on loopback port 0, so the OS picks a free port. It answers just enough SMTP on
 * a background thread and loads each DATA block as a MimeMessage. The form test reads, sets and
 * invokes private members of xIOP100010 by reflection, and stops the form from a WinForms timer
 * that ticks inside ShowDialog's message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CorreosOutLook.Forms;
using DevExpress.XtraBars;
using InvoiceOrganizerCore.BusinessLayer;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using MimeKit;
using NASA.PROCNASA;
using NASA.PROCNASA.DataAccess;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class MonitorTests
    {
        /// <summary>
        /// An SMTP sink on 127.0.0.1 that keeps each mail it receives.
        /// </summary>
        sealed class SmtpSink : IDisposable
        {
            /// <summary>
            /// Port 0 lets the OS choose; the Port property reads the real port once Start has run.
            /// </summary>
            readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<MimeMessage> Mails = new List<MimeMessage>();
            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            public SmtpSink()
            {
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        // Clients are served one at a time. The loop ends when Dispose stops the
                        // listener, which makes AcceptTcpClient throw, and the catch below ends
                        // the thread quietly.
                        while (true)
                            using (TcpClient client = listener.AcceptTcpClient())
                            using (var reader = new StreamReader(client.GetStream()))
                            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                            {
                                writer.WriteLine("220 sink");
                                // Every command other than DATA and QUIT gets "250 OK", so
                                // greeting, sender and recipient commands are all accepted without
                                // checks.
                                for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
                                {
                                    if (!line.StartsWith("DATA")) { writer.WriteLine("250 OK"); continue; }
                                    writer.WriteLine("354 go on");
                                    var data = new MemoryStream();
                                    // Lines up to the lone "." form the message. Each is written
                                    // back with CRLF so MimeKit can parse the headers and body.
                                    for (string d; (d = reader.ReadLine()) != ".";)
                                    {
                                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(d + "\r\n");
                                        data.Write(bytes, 0, bytes.Length);
                                    }
                                    data.Position = 0;
                                    // The lock guards against the test thread, which polls
                                    // Mails.Count while this thread adds to the list.
                                    lock (Mails) Mails.Add(MimeMessage.Load(data));
                                    writer.WriteLine("250 OK");
                                }
                                writer.WriteLine("221 bye");
                            }
                    }
                    catch { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() => listener.Stop();
        }

        /// <summary>
        /// The two receivers are separated by "; ", and the status-mail test expects them to be
        /// split into two To addresses.
        /// </summary>
        static CLS_EmailConfig_Info MailConfig(int port) => new CLS_EmailConfig_Info
        {
            Server = "127.0.0.1", Port = port, Sender = "monitor@empresa.mx", Receivers = "a@empresa.mx; b@empresa.mx",
            Password = "", ScheduledTime = DateTime.Today, SendStatusMail = true
        };

        [Fact]
        public void StatusMailTellsTheLastInsertionAndFailsWithTheServerDown()
        {
            TestDatabase.Create();
            Environment.CurrentDirectory = TestDatabase.NewFolder();
            new CLS_IOBitacora_BAL().Save(new CLS_IOBitacora_Info { UUID = "U-1" });
            // The expected text is built from the value read back from the bitacora, so it matches
            // exactly what the mail reports.
            DateTime last = new CLS_IOBitacora_BAL().GetLastInsertionDate();
            int port;
            using (var sink = new SmtpSink())
            {
                port = sink.Port;
                Assert.True(CLS_GeneralFunctions.SendStatusMail(MailConfig(port)));
                // The mail is parsed on the sink's thread after SendStatusMail returns, so the
                // test waits up to 50 × 100 ms = 5 s.
                for (int i = 0; i < 50 && sink.Mails.Count == 0; i++) Thread.Sleep(100);
                Assert.Equal(2, sink.Mails[0].To.Count);
                Assert.Contains("Última inserción en la bitácora: " + last, sink.Mails[0].TextBody);
            }
            // The sink is disposed by now, so the same port refuses connections: SendStatusMail
            // returns false and writes a "SendStatusMail:" line to its log.
            Assert.False(CLS_GeneralFunctions.SendStatusMail(MailConfig(port)));
            Assert.Contains("SendStatusMail:", File.ReadAllText(CLS_GeneralFunctions.LogFileName));
        }

        [Fact]
        public void MonitorTakesAMailThroughTheFourStepsAndSendsTheStatusMail()
        {
            string system = TestDatabase.Create();
            GLOBAL.gUsuario.Login = "ADMIN";
            GLOBAL.gUsuario.Password = "ADMIN";
            string work = Environment.CurrentDirectory = TestDatabase.NewFolder();
            string validaNet = TestDatabase.ValidaNetFolder(), remote = TestDatabase.NewFolder(), output = Path.Combine(work, "out");
            // The system database maps project 1 to p1.db in the work folder; the company row
            // below uses project id 1.
            SqlHelper.ExecuteNonQuery("CREATE TABLE dbProyectos (IdProyecto INTEGER, ConnectionString TEXT); INSERT INTO dbProyectos VALUES (1, 'Data Source=" + Path.Combine(work, "p1.db") + "')", system);

            var body = new BodyBuilder { TextBody = "Factura" };
            body.Attachments.Add("f.xml", System.Text.Encoding.UTF8.GetBytes(TestDatabase.Cfdi("4.0", "AAA010101AAA", "EMP1", "U-MON")));
            body.Attachments.Add("f.pdf", new byte[] { 1, 2 });
            var mail = new MimeMessage { Subject = "Factura", Body = body.ToMessageBody() };
            mail.From.Add(MailboxAddress.Parse("prov@a.mx"));
            string inbox = Path.Combine(work, "store", "facturas@empresa.mx", "Inbox");
            Directory.CreateDirectory(inbox);
            mail.WriteTo(Path.Combine(inbox, "1.eml"));
            Environment.SetEnvironmentVariable("OUTLOOK_STORE", Path.Combine(work, "store"));

            int ftpPort = TestDatabase.FreePort();
            using (var sink = new SmtpSink())
            using (var ftp = TestDatabase.StartFtpServer(remote, ftpPort))
            {
                var ds = new dsConfiguration();
                // The configuration row is positional. It names the account whose store folder was
                // written above, and the FTP key F1 that the FTPS and Carpetas rows use.
                ds.Configuration.Rows.Add(null, "facturas@empresa.mx", Path.Combine(work, "in"), work, output, validaNet, 0, true, "F1", true, true, false);
                ds.Companies.Rows.Add(1, "EMP1", true, 1);
                ds.FTPS.Rows.Add("F1", "127.0.0.1", "user", "pass", ftpPort, false, "");
                ds.Carpetas.Rows.Add("F1", "DEFAULT", "Facturas");
                ds.EmailConfig.Rows.Add("127.0.0.1", sink.Port, "monitor@empresa.mx", "", "a@empresa.mx", DateTime.Today, true);
                // The form reads its configuration from this file in the current directory, so it
                // must be written before the form is created.
                ds.WriteXml(Properties.Resources.ConfigFileName);

                var form = new xIOP100010();
                // Private fields are found by name at run time, so renaming them in the form
                // breaks this test only when it runs.
                object Field(string name) => typeof(xIOP100010).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                bool closeRefused = false;
                DateTime deadline = DateTime.Now.AddSeconds(60);
                var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
                timer.Tick += (s, e) =>
                {
                    // Each tick returns while the form is Busy, or until f.pdf reaches the FTP
                    // folder, unless the 60-second deadline has passed; the body after this runs
                    // once, because the timer stops.
                    if ((bool)Field("Busy") || (!File.Exists(Path.Combine(remote, "Facturas", "f.pdf")) && DateTime.Now < deadline)) return;
                    timer.Stop();
                    form.Close();
                    // The first Close, made while the monitor is running, must leave the form
                    // visible.
                    closeRefused = form.Visible;
                    ((BarButtonItem)Field("StartbarButtonItem")).PerformClick();
                    // After the start/stop button is clicked, this second Close is the one
                    // expected to end ShowDialog.
                    form.Close();
                };
                // ShowDialog runs a message loop on this thread, which is what lets the WinForms
                // timer tick while the form works.
                using (form) form.ShowDialog();
                ftp.Kill();

                Assert.True(closeRefused);
                Assert.True(File.Exists(Path.Combine(remote, "Facturas", "f.xml")));
                CLS_IOBitacora_Info row = new CLS_IOBitacora_BAL().GetEntityObject("U-MON");
                // All four flags on one row show that the same CFDI went through organizing,
                // validation and both FTP uploads.
                Assert.True(row.Organizado && row.Validado && row.FtpXmlEnviado && row.FtpPdfEnviado);
                // One run of the form sent exactly one status mail.
                Assert.Single(sink.Mails);
                // Each following day arms the mail again, and it goes out every day
                for (int day = 2; day <= 4; day++)
                {
                    // Re-arming the private SendStatusMail flag before each SendMail call stands
                    // for a new day; 1 + 3 calls gives the 4 mails asserted below.
                    typeof(xIOP100010).GetField("SendStatusMail", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                    typeof(xIOP100010).GetMethod("SendMail", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                }
                Assert.Equal(4, sink.Mails.Count);
                var lines = (ListView)Field("InfolistView");
                // The FTP step's line in InfolistView must carry ImageIndex 3.
                Assert.Contains(lines.Items.Cast<ListViewItem>(), i => i.Text == "Enviando archivos por FTP:" && i.ImageIndex == 3);
            }
        }
    }
}
