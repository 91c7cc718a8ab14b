using System;
using System.IO;
using InvoiceOrganizerCore.BusinessLayer;
using NASA.PROCNASA;
using Xunit;

// The host's globals (system database, log file folder) are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CorreosOutLook.Tests
{
    /// <summary>
    /// A fresh SQLite system database with the IOBitacora book, as the CHK menu key leaves it.
    /// </summary>
    public static class TestDatabase
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "io-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A stamped CFDI of the given version (3.3 or 4.0).
        /// </summary>
        public static string Cfdi(string version, string issuer, string receiver, string uuid, string type = "I")
        {
            return string.Format("<cfdi:Comprobante xmlns:cfdi=\"http://www.sat.gob.mx/cfd/{0}\" xmlns:tfd=\"http://www.sat.gob.mx/TimbreFiscalDigital\" " +
                "Version=\"{1}\" Serie=\"A\" Folio=\"7\" Fecha=\"2026-01-02T10:00:00\" Total=\"116.50\" TipoDeComprobante=\"{5}\">" +
                "<cfdi:Emisor Rfc=\"{2}\" Nombre=\"EMISOR {2}\"/><cfdi:Receptor Rfc=\"{3}\" Nombre=\"RECEPTOR {3}\"/>" +
                "<cfdi:Complemento><tfd:TimbreFiscalDigital Version=\"1.1\" UUID=\"{4}\" FechaTimbrado=\"2026-01-02T10:05:00\"/></cfdi:Complemento></cfdi:Comprobante>",
                version[0], version, issuer, receiver, uuid, type);
        }

        public static string Create(bool withBook = true)
        {
            GLOBAL.CONFIG.SystemConnectionString = "Data Source=" + Path.Combine(NewFolder(), "system.db");
            if (withBook) new CLS_IOCHK().ExecuteAssemblyBookStructure();
            return GLOBAL.CONFIG.SystemConnectionString;
        }
    }
}
