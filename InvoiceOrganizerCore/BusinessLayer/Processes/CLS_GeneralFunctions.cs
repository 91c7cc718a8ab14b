using InvoiceOrganizerCore.EntityObjects;
using NASA.PROCNASA.BackgroundTask;
using NASA.PROCNASA.DataAccess;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace InvoiceOrganizerCore.BusinessLayer.Processes
{
    /// <summary>
    /// Funciones comunes de los procesos: mensajes al callback, archivo de log, lectura de CFDI,
    /// nombres y movimiento de archivos, conexión del proyecto y correo de estado.
    /// </summary>
    public class CLS_GeneralFunctions
    {
        #region Const

        /// <summary>
        /// Archivo de log, en el directorio de trabajo
        /// </summary>
        public const string LogFileName = "InvoiceOrganizer.log";

        private static readonly object LogLock = new object();

        #endregion

        #region Callback

        /// <summary>
        /// Indica si el usuario pidió detener el proceso
        /// </summary>
        public static bool TaskIsCanceling(CLS_BackgroundCallBack Callback)
        {
            return Callback != null && Callback.CancellationPending;
        }

        /// <summary>
        /// Envía un mensaje (MESSAGE) al callback. Los niveles mayores a 0 son líneas de detalle:
        /// empiezan con un espacio y se sangran un paso por nivel.
        /// </summary>
        public static void AddMsg(CLS_BackgroundCallBack Callback, int Level, string Message)
        {
            if (Callback != null)
                Callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "MESSAGE", StrValue = new string(' ', Math.Max(0, Level) * 4) + Message });
        }

        /// <summary>
        /// Agrega una línea al archivo de log
        /// </summary>
        public static void AppendToLogFile(string Message, string Type)
        {
            try
            {
                lock (LogLock)
                    File.AppendAllText(Path.Combine(Environment.CurrentDirectory, LogFileName),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, Type, Message, Environment.NewLine));
            }
            catch { }
        }

        #endregion

        #region Archivos

        /// <summary>
        /// Archivos del directorio (sin subdirectorios), del más antiguo al más nuevo
        /// </summary>
        public static List<string> GetSortedFiles(string Directory)
        {
            return GetSortedFiles(System.IO.Directory.GetFiles(Directory).ToList());
        }

        public static List<string> GetSortedFiles(List<string> Files)
        {
            return Files.Where(File.Exists).Select(x => new FileInfo(x))
                        .OrderBy(x => x.CreationTime).ThenBy(x => x.Name, StringComparer.OrdinalIgnoreCase)
                        .Select(x => x.FullName).ToList();
        }

        /// <summary>
        /// Cada XML del directorio con su PDF del mismo nombre (si existe)
        /// </summary>
        public static List<CLS_InvoiceFiles_Info> GetInvoiceFiles(string Directory, SearchOption Option)
        {
            var list = new List<CLS_InvoiceFiles_Info>();
            foreach (string xml in System.IO.Directory.GetFiles(Directory, "*.*", Option).Where(x => Path.GetExtension(x).ToLower() == ".xml"))
            {
                string pdf = Path.ChangeExtension(xml, ".pdf");
                list.Add(new CLS_InvoiceFiles_Info() { XmlFile = new FileInfo(xml), PdfFile = File.Exists(pdf) ? new FileInfo(pdf) : null });
            }
            return list;
        }

        /// <summary>
        /// Mueve el archivo al directorio (lo crea si no existe); si el nombre ya existe lo numera
        /// </summary>
        public static bool MoveFileToDirectory(string FilePath, string Directory)
        {
            if (string.IsNullOrWhiteSpace(FilePath) || string.IsNullOrWhiteSpace(Directory) || !File.Exists(FilePath)) return false;

            if (!System.IO.Directory.Exists(Directory)) System.IO.Directory.CreateDirectory(Directory);
            File.Move(FilePath, GetNewFileNameCopy(Path.Combine(Directory, Path.GetFileName(FilePath))).FullName);
            return true;
        }

        /// <summary>
        /// El mismo nombre si está libre, si no la primera copia libre: nombre(1).ext, nombre(2).ext...
        /// </summary>
        public static FileInfo GetNewFileNameCopy(string FilePath)
        {
            FileInfo file = new FileInfo(FilePath);
            while (file.Exists) file = IncrementFileNameCopy(file.FullName);
            return file;
        }

        /// <summary>
        /// Siguiente número de copia: nombre.ext -> nombre(1).ext, nombre(1).ext -> nombre(2).ext
        /// </summary>
        public static FileInfo IncrementFileNameCopy(string FilePath)
        {
            string name = Path.GetFileNameWithoutExtension(FilePath);
            Match copy = Regex.Match(name, @"^(.*)\((\d+)\)$");
            string newName = copy.Success
                ? string.Format("{0}({1})", copy.Groups[1].Value, int.Parse(copy.Groups[2].Value) + 1)
                : string.Format("{0}(1)", name);
            return new FileInfo(Path.Combine(Path.GetDirectoryName(FilePath), newName + Path.GetExtension(FilePath)));
        }

        /// <summary>
        /// Quita el prefijo del remitente "((correo))_" del nombre del archivo
        /// </summary>
        public static string RemoveEmailFromFileName(string FileName)
        {
            if (string.IsNullOrEmpty(FileName)) return FileName;
            return Regex.Replace(FileName, @"^\(\([^()]*\)\)_", string.Empty);
        }

        /// <summary>
        /// Elimina los caracteres no válidos en un nombre de archivo
        /// </summary>
        public static string EliminaCaracteres(string Text)
        {
            if (string.IsNullOrEmpty(Text)) return Text;
            return new string(Text.Where(c => c >= ' ' && "\\/:*?\"<>|".IndexOf(c) < 0).ToArray()).Trim();
        }

        public static bool isEmail(string Text)
        {
            return !string.IsNullOrWhiteSpace(Text) && Regex.IsMatch(Text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        #endregion

        #region CFDI

        /// <summary>
        /// Lee los datos de un CFDI 3.3 o 4.0; null si el archivo no se puede leer o no es un CFDI
        /// </summary>
        public static CLS_Cfdi_Info GetCfdInfo(string XmlFilePath)
        {
            try
            {
                XElement root = XDocument.Load(XmlFilePath).Root;
                if (root == null || root.Name.LocalName != "Comprobante" || !root.Name.NamespaceName.StartsWith("http://www.sat.gob.mx/cfd/")) return null;

                XNamespace cfdi = root.Name.Namespace;
                XNamespace tfd = "http://www.sat.gob.mx/TimbreFiscalDigital";
                XElement emisor = root.Element(cfdi + "Emisor");
                XElement receptor = root.Element(cfdi + "Receptor");
                XElement timbre = root.Descendants(tfd + "TimbreFiscalDigital").FirstOrDefault();

                var info = new CLS_Cfdi_Info()
                {
                    RfcEmisor = (string)emisor?.Attribute("Rfc"),
                    RazonSocialEmisor = (string)emisor?.Attribute("Nombre"),
                    RfcReceptor = (string)receptor?.Attribute("Rfc"),
                    RazonSocialReceptor = (string)receptor?.Attribute("Nombre"),
                    Serie = (string)root.Attribute("Serie"),
                    Folio = (string)root.Attribute("Folio"),
                    TipoComprobante = (string)root.Attribute("TipoDeComprobante"),
                    UUID = (string)timbre?.Attribute("UUID"),
                };
                decimal total;
                if (decimal.TryParse((string)root.Attribute("Total"), NumberStyles.Number, CultureInfo.InvariantCulture, out total)) info.Total = total;
                DateTime fecha;
                if (DateTime.TryParse((string)root.Attribute("Fecha"), CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha)) info.FechaEmision = fecha;
                if (DateTime.TryParse((string)timbre?.Attribute("FechaTimbrado"), CultureInfo.InvariantCulture, DateTimeStyles.None, out fecha)) info.FechaTimbrado = fecha;
                return info;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Proyecto y correo

        /// <summary>
        /// Cadena de conexión de la base de datos del proyecto, del registro de proyectos de la
        /// base de datos del sistema
        /// </summary>
        public static string GetProjectConnectionString(int ProjectId)
        {
            try
            {
                object result = SqlHelper.ExecuteScalar("SELECT ConnectionString FROM dbProyectos WHERE IdProyecto = @IdProyecto",
                    NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString, new SqlParameter("@IdProyecto", ProjectId));
                return result == null || result == DBNull.Value ? null : result.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetProjectConnectionString: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Envía el correo de estado con la fecha de la última inserción en la bitácora
        /// </summary>
        public static bool SendStatusMail(CLS_EmailConfig_Info EmailConfig)
        {
            try
            {
                string status;
                try
                {
                    status = string.Format("Última inserción en la bitácora: {0}", new CLS_IOBitacora_BAL().GetLastInsertionDate());
                }
                catch (Exception ex)
                {
                    status = ex.Message;
                }

                using (var message = new MailMessage())
                using (var client = new SmtpClient(EmailConfig.Server, EmailConfig.Port))
                {
                    message.From = new MailAddress(EmailConfig.Sender);
                    foreach (string receiver in (EmailConfig.Receivers ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        message.To.Add(receiver.Trim());
                    message.Subject = string.Format("Estado de CorreosOutlook ({0})", Environment.MachineName);
                    message.Body = string.Format("{0}{1}Fecha del reporte: {2}", status, Environment.NewLine, DateTime.Now);
                    if (!string.IsNullOrEmpty(EmailConfig.Password))
                        client.Credentials = new NetworkCredential(EmailConfig.Sender, EmailConfig.Password);
                    client.Send(message);
                }
                return true;
            }
            catch (Exception ex)
            {
                AppendToLogFile(string.Format("SendStatusMail: {0}", ex.Message), "Error");
                return false;
            }
        }

        #endregion
    }
}
