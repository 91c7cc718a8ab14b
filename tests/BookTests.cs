/*
 * xUnit tests for the IOBitacora book: one builds the book's table through CLS_IOCHK and runs the
 * check again to see that saved rows survive, one takes a CLS_IOBitacora_BAL through save, lookup,
 * flag updates and delete, and one reads validated UUIDs from a separate project database. Each
 * test starts from a fresh TestDatabase.Create. The flag tests rely on each update returning 1
 * when it changes a row and 0 once the flag is already set or the row is gone.
 */
using System.Collections.Generic;
using System.Data;
using InvoiceOrganizerCore.BusinessLayer;
using InvoiceOrganizerCore.EntityObjects;
using NASA.CONSOFT.CoreFoundation.Common.DataLayer;
using NASA.PROCNASA.DataAccess;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class BookTests
    {
        [Fact]
        public void TableCheckCreatesTheBookAndASecondRunKeepsItsRows()
        {
            string cs = TestDatabase.Create(withBook: false);
            var chk = new CLS_IOCHK();
            // On a database created without the book, the check is expected to return 1 and to
            // report "Correcto" in the first row of its ProgressTable.
            Assert.Equal(1, chk.ExecuteAssemblyBookStructure());

            string table = new CLS_MAESTRA().GetHeaderTableName("IOBitacora");
            Assert.False(string.IsNullOrEmpty(table));
            // "top 1" goes through SqlHelper's rewrite to LIMIT 1; only the column set of the
            // result is checked here, not its rows.
            DataTable columns = SqlHelper.ExecuteDatatable("select top 1 * from " + table, cs);
            Assert.Equal(26, columns.Columns.Count);
            Assert.True(columns.Columns.Contains("NUM_DOC") && columns.Columns.Contains("FHA_ALTA"));
            Assert.Equal("Correcto", chk.ProgressTable.Rows[0]["Estado"]);

            // A row saved before a second check run must still be found afterwards, so running the
            // check again must keep the existing table and its data.
            new CLS_IOBitacora_BAL().Save(new CLS_IOBitacora_Info { UUID = "A" });
            new CLS_IOCHK().ExecuteAssemblyBookStructure();
            Assert.NotNull(new CLS_IOBitacora_BAL().GetEntityObject("A"));
        }

        [Fact]
        public void SaveFindFlagAndDeleteFollowTheBookRules()
        {
            // The book's own connection string serves every call, whatever the host's global one says
            var bal = new CLS_IOBitacora_BAL { ConnectionString = TestDatabase.Create() };
            // The global string is switched only after the BAL has been created, so any call that
            // fell back to it would open a different, empty file and miss the rows.
            NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = "Data Source=" + System.IO.Path.Combine(TestDatabase.NewFolder(), "otra.db");
            // The UUID " ab-1 " is expected to be stored trimmed and upper-cased as "AB-1", and
            // the apostrophe in "O'Hara" checks that quotes in values survive the insert; ids are
            // expected to be consecutive.
            int first = bal.Save(new CLS_IOBitacora_Info { UUID = " ab-1 ", Total = 12.5f, CorreoAsunto = "O'Hara" });
            int second = bal.Save(new CLS_IOBitacora_Info { UUID = "AB-2" });
            Assert.Equal(first + 1, second);

            CLS_IOBitacora_Info row = bal.GetEntityObject(first);
            Assert.Equal("AB-1", row.UUID);
            Assert.Equal(12.5f, row.Total);
            row.Observaciones = "revisado";
            // Saving a row that already has an id updates it and returns that same id instead of
            // inserting a new row.
            Assert.Equal(first, bal.Save(row));
            Assert.Equal("revisado", bal.GetEntityObject("AB-1").Observaciones);
            Assert.Equal(first, bal.GetIdByUUID("AB-1"));

            // Each flag update reports the rows it changed: 1 the first time for a UUID and 0 once
            // the flag is already set.
            Assert.Equal(1, bal.UpdateFieldOrganized("AB-1"));
            Assert.Equal(0, bal.UpdateFieldOrganized("AB-1"));
            // Of the three entries, the empty UUID changes nothing, so 2 rows are reported; a
            // second call on a flagged UUID reports 0.
            Assert.Equal(2, bal.UpdateFieldValidated(new List<string> { "AB-1", "", "AB-2" }));
            Assert.Equal(0, bal.UpdateFieldValidated(new List<string> { "AB-1" }));
            Assert.Equal(1, bal.UpdateFiledFtpXmlSent("AB-1", "/local", "DEFAULT"));
            Assert.Equal(0, bal.UpdateFiledFtpXmlSent("AB-1", "/local", "DEFAULT"));
            Assert.Equal(1, bal.UpdateFiledFtpPdfSent("AB-1", "/local", "DEFAULT"));
            row = bal.GetEntityObject("AB-1");
            Assert.True(row.Organizado && row.Validado && row.FtpXmlEnviado && row.FtpPdfEnviado);
            Assert.Equal("DEFAULT", row.FtpRutaDestino);

            // The last insertion date must be no earlier than the reception date stored for the
            // first row.
            Assert.True(bal.GetLastInsertionDate() >= bal.GetEntityObject(first).CorreoFechaRecepcion);
            // Deleting an id that is already deleted reports 0, and that row no longer answers to
            // its id, its UUID or a flag update.
            Assert.Equal(1, bal.Delete(second));
            Assert.Equal(0, bal.Delete(second));
            Assert.Null(bal.GetEntityObject(second));
            Assert.Equal(0, bal.UpdateFieldOrganized("AB-2"));
            // A deleted row is not found by its UUID; a new row for it is
            Assert.Equal(0, bal.GetIdByUUID("AB-2"));
            Assert.Null(bal.GetEntityObject("AB-2"));
            int third = bal.Save(new CLS_IOBitacora_Info { UUID = "AB-2" });
            Assert.Equal(third, bal.GetIdByUUID("AB-2"));
        }

        [Fact]
        public void ValidatedUUIDsComeFromTheProjectDatabase()
        {
            TestDatabase.Create();
            string project = "Data Source=" + System.IO.Path.Combine(TestDatabase.NewFolder(), "project.db");
            var bal = new CLS_IOBitacora_BAL();
            var uuids = new List<string> { "U-1", "U-2", "" };
            // Before the project database has a dbImportCFDXML table, the lookup gives null rather
            // than an empty list.
            Assert.Null(bal.GetValidatedUUIDs(uuids, project));

            // "U-1" is stored twice and "U-3" is not asked for, so the result must hold "U-1"
            // once: duplicates collapse, and UUIDs outside the list are left out.
            SqlHelper.ExecuteNonQuery("CREATE TABLE dbImportCFDXML (UUID NVARCHAR(50)); INSERT INTO dbImportCFDXML VALUES ('U-1'); INSERT INTO dbImportCFDXML VALUES ('U-1'); INSERT INTO dbImportCFDXML VALUES ('U-3')", project);
            Assert.Equal(new[] { "U-1" }, bal.GetValidatedUUIDs(uuids, project));
        }
    }
}
