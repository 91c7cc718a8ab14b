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

        public static string Create(bool withBook = true)
        {
            GLOBAL.CONFIG.SystemConnectionString = "Data Source=" + Path.Combine(NewFolder(), "system.db");
            if (withBook) new CLS_IOCHK().ExecuteAssemblyBookStructure();
            return GLOBAL.CONFIG.SystemConnectionString;
        }
    }
}
