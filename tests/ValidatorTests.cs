/*
 * Tests the invoice validator end to end. Prepare builds a registry table that maps project ids 1
 * and 2 to connection strings. It writes one CFDI XML and one PDF into each company folder under
 * an output folder. It logs each UUID, plus one extra UUID that has no file. The tests call
 * CLS_InvoiceValidator.Validate and then check which project database got rows, which log entries
 * became Validado and where the files ended up. Each Validate call needs a fresh Prepare, because
 * Prepare rebuilds the folders, the databases and the fields that the asserts read.
 */
using System.Collections.Generic;
using System.IO;
using InvoiceOrganizerCore.BusinessLayer;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using NASA.PROCNASA;
using NASA.PROCNASA.DataAccess;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// Set by Prepare and read by the asserts. project1 and project2 are the connection strings
        /// registered for ids 1 and 2.
        /// </summary>
        string output, validaNet, project1, project2;

        /// <summary>
        /// A ValidaNet folder with the stand-in console, two projects in the host's registry and
        /// an organized output folder with one invoice per company folder.
        /// </summary>
        CLS_IOConfig_Info Prepare(int defaultProjectId)
        {
            string system = TestDatabase.Create();
            GLOBAL.gUsuario.Login = "ADMIN";
            // A password with a space and a quote still reaches the console as one argument
            GLOBAL.gUsuario.Password = "mi \"secreto\"";
            validaNet = TestDatabase.ValidaNetFolder();
            project1 = "Data Source=" + Path.Combine(validaNet, "p1.db");
            project2 = "Data Source=" + Path.Combine(validaNet, "p2.db");
            // The connection strings are formatted straight into the SQL as quoted literals. Both
            // databases live inside the ValidaNet folder.
            SqlHelper.ExecuteNonQuery(string.Format("CREATE TABLE dbProyectos (IdProyecto INTEGER, ConnectionString TEXT); INSERT INTO dbProyectos VALUES (1, '{0}'); INSERT INTO dbProyectos VALUES (2, '{1}')", project1, project2), system);

            output = TestDatabase.NewFolder();
            var bal = new CLS_IOBitacora_BAL();
            // The third folder sits under [UNCONFIGURED] and is missing from Companies.
            // Path.GetFileName still yields OTR, so its UUID is U-OTR.
            foreach (string rfc in new[] { "EMP1", "EMP2", Path.Combine("[UNCONFIGURED]", "OTR") })
            {
                Directory.CreateDirectory(Path.Combine(output, rfc));
                File.WriteAllText(Path.Combine(output, rfc, "f.xml"), TestDatabase.Cfdi("4.0", "AAA010101AAA", rfc, "U-" + Path.GetFileName(rfc)));
                File.WriteAllText(Path.Combine(output, rfc, "f.pdf"), "pdf");
                bal.Save(new CLS_IOBitacora_Info { UUID = "U-" + Path.GetFileName(rfc) });
            }
            // This entry is logged but has no matching invoice file, so it must stay unvalidated.
            bal.Save(new CLS_IOBitacora_Info { UUID = "U-NOVALIDADO" });

            // EMP1 names its own project and FTP flag. EMP2 has neither, so it relies on
            // DefaultProjectId. SINFACTURAS has a project but no folder.
            return new CLS_IOConfig_Info
            {
                ValidatorConfig = new CLS_ValidatorConfig_Info
                {
                    ValidaNetDirectory = validaNet, InputDirectory = output, DefaultProjectId = defaultProjectId,
                    Companies = new List<CLS_CompanyProject_Info> {
                        new CLS_CompanyProject_Info { Rfc = "EMP1", ProjectId = 1, SendByFtp = true },
                        new CLS_CompanyProject_Info { Rfc = "EMP2" },
                        new CLS_CompanyProject_Info { Rfc = "SINFACTURAS", ProjectId = 1 } }
                },
                FtpConfig = new CLS_FtpConfig_Info { Enabled = true }
            };
        }

        static bool Validated(string uuid) => new CLS_IOBitacora_BAL().GetEntityObject(uuid).Validado;

        [Fact]
        public void ValidateRunsTheConsoleForEachCompanyAndMarksTheReceivedInvoices()
        {
            // With default project 2, EMP1 goes to project 1, while EMP2 and the unconfigured OTR
            // both go to project 2. That gives the counts 1 and 2 below.
            CLS_InvoiceValidator.Validate(null, new List<CLS_IOConfig_Info> { Prepare(defaultProjectId: 2) });

            Assert.Equal(1, (int)SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM dbImportCFDXML WHERE UUID = 'U-EMP1'", project1));
            Assert.Equal(2, (int)SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM dbImportCFDXML WHERE UUID IN ('U-EMP2', 'U-OTR')", project2));
            Assert.True(Validated("U-EMP1") && Validated("U-EMP2") && Validated("U-OTR"));
            Assert.False(Validated("U-NOVALIDADO"));
            // Only EMP1 has SendByFtp, so its XML and PDF are expected under an FTP subfolder.
            // EMP2's file stays where it was.
            Assert.True(File.Exists(Path.Combine(output, "EMP1", "FTP", "f.xml")) && File.Exists(Path.Combine(output, "EMP1", "FTP", "f.pdf")));
            Assert.True(File.Exists(Path.Combine(output, "EMP2", "f.xml")));
        }

        [Fact]
        public void WithoutDefaultProjectOrValidatorNothingElseIsValidated()
        {
            // With default project 0, only EMP1 is validated, since it names its own project.
            CLS_IOConfig_Info config = Prepare(defaultProjectId: 0);
            CLS_InvoiceValidator.Validate(null, config);
            Assert.True(Validated("U-EMP1"));
            Assert.False(Validated("U-EMP2") || Validated("U-OTR"));

            config = Prepare(defaultProjectId: 2);
            // Prepare rebuilt everything, so removing the console executable is the only
            // difference. No invoice is validated and EMP1's file stays unmoved.
            File.Delete(Path.Combine(validaNet, "ValidaNET.exe"));
            CLS_InvoiceValidator.Validate(null, config);
            Assert.False(Validated("U-EMP1") || Validated("U-EMP2"));
            Assert.True(File.Exists(Path.Combine(output, "EMP1", "f.xml")));
        }
    }
}
