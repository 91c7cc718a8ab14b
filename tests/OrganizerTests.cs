/*
 * These tests cover CLS_InvoiceOrganizer.Organize and the CLS_GeneralFunctions helpers it relies
 * on. Organize moves CFDI XML files, and a PDF with the same name, from the input folders into
 * output folders named by receiver RFC. Configured companies go at the top level and the rest
 * under "[UNCONFIGURED]". Files it cannot classify go to "[UNORGANIZED]" subfolders by kind, and
 * Organizado is set on the matching bitacora rows. The other tests pin down GetCfdInfo's parsing
 * and the file-name helpers used for copies and prefixes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InvoiceOrganizerCore.BusinessLayer;
using InvoiceOrganizerCore.BusinessLayer.Processes;
using InvoiceOrganizerCore.EntityObjects;
using NASA.PROCNASA.BackgroundTask;
using Xunit;

namespace CorreosOutLook.Tests
{
    public class OrganizerTests
    {
        [Fact]
        public void OrganizeFilesInvoicesByReceiverAndTheRestAsUnorganized()
        {
            TestDatabase.Create();
            var bal = new CLS_IOBitacora_BAL();
            // Rows are saved first so the Organizado flag can be read back for each UUID after the
            // run.
            bal.Save(new CLS_IOBitacora_Info { UUID = "U-33" });
            bal.Save(new CLS_IOBitacora_Info { UUID = "U-40" });
            bal.Save(new CLS_IOBitacora_Info { UUID = "U-BLQ" });
            bal.Save(new CLS_IOBitacora_Info { UUID = "U-DIR" });
            string input = TestDatabase.NewFolder(), output = TestDatabase.NewFolder();
            // The XML can't be moved: a folder holds its name, or a file holds its company's folder
            Directory.CreateDirectory(Path.Combine(output, "BLQ010101AAA", "blq.xml"));
            File.WriteAllText(Path.Combine(output, "DIR010101AAA"), "");
            // Both blocked invoices are from configured companies. They and blq.pdf must stay in
            // the input folder, with their rows left unmarked.
            File.WriteAllText(Path.Combine(input, "blq.xml"), TestDatabase.Cfdi("4.0", "AAA010101AAA", "BLQ010101AAA", "U-BLQ"));
            File.WriteAllText(Path.Combine(input, "blq.pdf"), "pdf");
            File.WriteAllText(Path.Combine(input, "dir.xml"), TestDatabase.Cfdi("4.0", "AAA010101AAA", "DIR010101AAA", "U-DIR"));
            File.WriteAllText(Path.Combine(input, "f33.xml"), TestDatabase.Cfdi("3.3", "AAA010101AAA", "EMP010101AAA", "U-33"));
            File.WriteAllText(Path.Combine(input, "f33.pdf"), "pdf");
            File.WriteAllText(Path.Combine(input, "f40.xml"), TestDatabase.Cfdi("4.0", "AAA010101AAA", "OTR010101AAA", "U-40"));
            File.WriteAllText(Path.Combine(input, "f40.pdf"), "pdf");
            File.WriteAllText(Path.Combine(input, "sola.pdf"), "pdf");
            // The last five files each cover one unorganized kind: an empty XML, a CFDI with no
            // RFC, a cancellation acknowledgment, a non-XML file, and a PDF with no XML (sola.pdf
            // above).
            File.WriteAllText(Path.Combine(input, "vacio.xml"), "");
            File.WriteAllText(Path.Combine(input, "sinrfc.xml"), "<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/4\"></cfdi:Comprobante>");
            File.WriteAllText(Path.Combine(input, "acuse.xml"), "<Acuse xmlns=\"http://cancelacfd.sat.gob.mx\" RfcEmisor=\"AAA010101AAA\"><Folios><UUID>U-1</UUID><EstatusUUID>201</EstatusUUID></Folios></Acuse>");
            File.WriteAllText(Path.Combine(input, "nota.txt"), "txt");

            var messages = new List<string>();
            var progress = new List<int>();
            var callback = new CLS_BackgroundCallBack();
            callback.GralCallBack += (s, e) =>
            {
                if (e.Response.StepCustom == "MESSAGE") messages.Add(e.Response.StrValue);
                if (e.Response.StepCustom == "PROGRESS") progress.Add(e.Response.IntValue);
            };
            // The first company RFC is padded and lower-case, yet the EMP010101AAA invoice is
            // still treated as configured, so RFCs are matched after trimming and ignoring case.
            // OTR010101AAA is missing from the list, hence [UNCONFIGURED].
            CLS_InvoiceOrganizer.Organize(callback,
                new CLS_OrganizerConfig_Info { InputDirectory = new List<string> { input }, OutputDirectory = output, OrganizeType = CLS_OrganizerConfig_Info.eOrganizeType.Receiver },
                new List<CLS_CompanyProject_Info> { new CLS_CompanyProject_Info { Rfc = " emp010101aaa " }, new CLS_CompanyProject_Info { Rfc = "BLQ010101AAA" }, new CLS_CompanyProject_Info { Rfc = "DIR010101AAA" } });

            // Lists file names under output joined with the given subfolders, sorted so the arrays
            // compare in order.
            string[] Files(params string[] path) => Directory.GetFiles(Path.Combine(new[] { output }.Concat(path).ToArray())).Select(Path.GetFileName).OrderBy(x => x).ToArray();
            Assert.Equal(new[] { "blq.pdf", "blq.xml", "dir.xml" }, Directory.GetFiles(input).Select(Path.GetFileName).OrderBy(x => x));
            // The PDF follows its XML into the same receiver folder.
            Assert.Equal(new[] { "f33.pdf", "f33.xml" }, Files("EMP010101AAA"));
            Assert.Equal(new[] { "f40.pdf", "f40.xml" }, Files("[UNCONFIGURED]", "OTR010101AAA"));
            Assert.Equal(new[] { "vacio.xml" }, Files("[UNORGANIZED]", "Empty"));
            Assert.Equal(new[] { "sinrfc.xml" }, Files("[UNORGANIZED]", "Cfdi"));
            Assert.Equal(new[] { "acuse.xml" }, Files("[UNORGANIZED]", "Ack"));
            Assert.Equal(new[] { "nota.txt" }, Files("[UNORGANIZED]", "Others"));
            Assert.Equal(new[] { "sola.pdf" }, Files("[UNORGANIZED]", "Pdf"));
            Assert.True(bal.GetEntityObject("U-33").Organizado);
            // Only the invoice that was moved into a configured company's folder is marked. The
            // unconfigured one is moved but not marked, and the blocked ones are not moved.
            Assert.False(bal.GetEntityObject("U-40").Organizado || bal.GetEntityObject("U-BLQ").Organizado || bal.GetEntityObject("U-DIR").Organizado);
            Assert.Contains("Organizando CFDI de: AAA010101AAA - EMISOR AAA010101AAA", messages);
            Assert.Contains("    Para: EMP010101AAA - RECEPTOR EMP010101AAA", messages);
            // Progress is reported through PROGRESS steps and ends at 100.
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void CfdiReadingTakesVersion33And40AndRejectsOtherFiles()
        {
            string folder = TestDatabase.NewFolder(), path = Path.Combine(folder, "f.xml");
            // The extra "P" argument sets the comprobante type, and Serie, Folio and Total come
            // from TestDatabase.Cfdi's fixed content.
            File.WriteAllText(path, TestDatabase.Cfdi("3.3", "AAA010101AAA", "EMP010101AAA", "u-1", "P"));
            CLS_Cfdi_Info cfdi = CLS_GeneralFunctions.GetCfdInfo(path);
            Assert.Equal(new object[] { "AAA010101AAA", "EMISOR AAA010101AAA", "EMP010101AAA", "A", "7", "P", 116.50m, "u-1", 2026 },
                new object[] { cfdi.RfcEmisor, cfdi.RazonSocialEmisor, cfdi.RfcReceptor, cfdi.Serie, cfdi.Folio, cfdi.TipoComprobante, cfdi.Total, cfdi.UUID, cfdi.FechaTimbrado.Year });

            File.WriteAllText(path, TestDatabase.Cfdi("4.0", "AAA010101AAA", "EMP010101AAA", "U-2"));
            Assert.Equal("U-2", CLS_GeneralFunctions.GetCfdInfo(path).UUID);

            // A root element other than the CFDI, and an empty file, both give null instead of
            // throwing.
            File.WriteAllText(path, "<Acuse><UUID>U-3</UUID></Acuse>");
            Assert.Null(CLS_GeneralFunctions.GetCfdInfo(path));
            File.WriteAllText(path, "");
            Assert.Null(CLS_GeneralFunctions.GetCfdInfo(path));
        }

        [Fact]
        public void FileNameRules()
        {
            string folder = TestDatabase.NewFolder(), path = Path.Combine(folder, "F.xml");
            // If the path does not exist, GetNewFileNameCopy returns it unchanged.
            Assert.Equal(path, CLS_GeneralFunctions.GetNewFileNameCopy(path).FullName);
            File.WriteAllText(path, "");
            File.WriteAllText(Path.Combine(folder, "F(1).xml"), "");
            // F.xml and F(1).xml are taken, so the next free name is F(2).xml.
            Assert.Equal("F(2).xml", CLS_GeneralFunctions.GetNewFileNameCopy(path).Name);
            // The number in parentheses is incremented as a whole: F(9) becomes F(10), not F(91).
            Assert.Equal("F(10).xml", CLS_GeneralFunctions.IncrementFileNameCopy(Path.Combine(folder, "F(9).xml")).Name);

            // Only the leading "((...))_" sender prefix is removed; a later "(a)" stays.
            Assert.Equal("Factura (a).xml", CLS_GeneralFunctions.RemoveEmailFromFileName("((prov@a.mx))_Factura (a).xml"));
            Assert.Equal("Factura.xml", CLS_GeneralFunctions.RemoveEmailFromFileName("Factura.xml"));
            // ":", "*", "?" and "/" are dropped and the ends trimmed, so " Fact:ura*? 1/ " becomes
            // "Factura 1".
            Assert.Equal("Factura 1", CLS_GeneralFunctions.EliminaCaracteres(" Fact:ura*? 1/ "));
        }
    }
}
