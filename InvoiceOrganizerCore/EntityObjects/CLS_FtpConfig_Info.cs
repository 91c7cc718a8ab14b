using System.Collections.Generic;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para la conexión y envío de archivos por FTP
    /// </summary>
    public class CLS_FtpConfig_Info
    {
        /// <summary>
        /// Indica si se habilitará el proceso de envío de archivos por FTP
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Incluir el archivo XML en el envío
        /// </summary>
        public bool SendXml { get; set; }
        /// <summary>
        /// Incluir el archivo PDF en el envío
        /// </summary>
        public bool SendPdf { get; set; }
        /// <summary>
        /// Excluir el envío de las facturas que tienen UsoCFDI = "P01" (Complemento de pago)
        /// </summary>
        public bool SkipPayments { get; set; }
        /// <summary>
        /// Borrar los archivos después de enviarlos al FTP
        /// </summary>
        public bool RemoveFilesAfterSend { get; set; }
        /// <summary>
        /// Datos de conexión al servidor FTP
        /// </summary>
        public CLS_FtpConnection_Info Connection { get; set; }
        /// <summary>
        /// Lista de carpetas de salida en el FTP existentes segun el servicio
        /// <para>Las carpetas de salida son: Ordinario, Ejecutivo y Voluminoso</para>
        /// </summary>
        public List<CLS_FptFolder_Info> Folders { get; set; }
    }
    /// <summary>
    /// Estructura utilizada para almacenar los nombres de las carpetas en FTP
    /// </summary>
    public class CLS_FptFolder_Info
    {
        /// <summary>
        /// Nombre original de la carpeta
        /// </summary>
        public string FolderKey { get; set; }
        /// <summary>
        /// Nombre personalizado de la carpeta
        /// </summary>
        public string FolderName { get; set; }
    }

}
