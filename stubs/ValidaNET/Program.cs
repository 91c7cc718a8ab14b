// Stand-in for the ERP's ValidaNET.exe validation console: for RECEIVECFD2 it records the UUID of each CFDI
// of the folder in the project's dbImportCFDXML table and, with FTP 1, moves each XML and its PDF to the FTP subfolder.
using System;
using System.Configuration;
using System.IO;
using System.Xml;
using Mono.Data.Sqlite;

namespace ValidaNET
{
    class Program
    {
        // ValidaNET.exe USUARIO PASSWORD RECEIVECFD2 proyecto ftp(1/0) "ruta_xml"
        static int Main(string[] args)
        {
            int ProjectId = 0;
            if (args.Length != 6 || args[2] != "RECEIVECFD2" || !int.TryParse(args[3], out ProjectId) ||
                (args[4] != "0" && args[4] != "1") || !Directory.Exists(args[5]))
            {
                Console.Error.WriteLine("Uso: ValidaNET.exe USUARIO PASSWORD RECEIVECFD2 proyecto ftp(1/0) \"ruta_xml\"");
                return 1;
            }
            try
            {
                #region Proyecto
                string ConnectionString;
                using (SqliteConnection cn = new SqliteConnection(ConfigurationManager.AppSettings["SystemConnectionString"]))
                using (SqliteCommand cmd = new SqliteCommand("SELECT ConnectionString FROM dbProyectos WHERE IdProyecto = @IdProyecto", cn))
                {
                    cn.Open();
                    cmd.Parameters.AddWithValue("@IdProyecto", ProjectId);
                    ConnectionString = cmd.ExecuteScalar() as string;
                }
                if (string.IsNullOrWhiteSpace(ConnectionString))
                    throw new Exception(string.Format("No existe el proyecto {0}", ProjectId));
                #endregion

                #region Facturas
                string FtpDirectory = Path.Combine(args[5], "FTP");
                using (SqliteConnection cn = new SqliteConnection(ConnectionString))
                {
                    cn.Open();
                    new SqliteCommand("CREATE TABLE IF NOT EXISTS dbImportCFDXML(UUID TEXT, Archivo TEXT)", cn).ExecuteNonQuery();
                    foreach (string Xml in Directory.GetFiles(args[5], "*.xml"))
                    {
                        string UUID = GetUUID(Xml);
                        if (string.IsNullOrWhiteSpace(UUID)) continue;
                        using (SqliteCommand cmd = new SqliteCommand("INSERT INTO dbImportCFDXML(UUID, Archivo) SELECT @UUID, @Archivo WHERE NOT EXISTS (SELECT 1 FROM dbImportCFDXML WHERE UUID = @UUID)", cn))
                        {
                            cmd.Parameters.AddWithValue("@UUID", UUID.Trim().ToUpper());
                            cmd.Parameters.AddWithValue("@Archivo", Path.GetFileName(Xml));
                            cmd.ExecuteNonQuery();
                        }
                        if (args[4] != "1") continue;
                        Directory.CreateDirectory(FtpDirectory);
                        foreach (string f in new string[] { Xml, Path.ChangeExtension(Xml, ".pdf"), Path.ChangeExtension(Xml, ".PDF") })
                        {
                            if (!File.Exists(f)) continue;
                            string dest = Path.Combine(FtpDirectory, Path.GetFileName(f));
                            if (File.Exists(dest)) File.Delete(dest);
                            File.Move(f, dest);
                        }
                    }
                }
                #endregion
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(string.Format("ValidaNET: {0}", ex.Message));
                return 2;
            }
        }

        /// <summary>UUID del timbre fiscal (CFDI 3.3 y 4.0); null si el archivo no es un CFDI timbrado.</summary>
        static string GetUUID(string XmlFile)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlFile);
                XmlElement tfd = doc.GetElementsByTagName("TimbreFiscalDigital", "http://www.sat.gob.mx/TimbreFiscalDigital")[0] as XmlElement;
                return tfd == null ? null : tfd.GetAttribute("UUID");
            }
            catch { return null; }
        }
    }
}
