namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto de contenedor del archivo de configuración
    /// </summary>
    public class CLS_IOConfig_Info
    {
        /// <summary>
        /// Identificador único del archivo de configuración
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Configuración del descargador de adjuntos
        /// </summary>
        public CLS_AttachmentsDownloaderConfig_Info DownloaderConfig { get; set; }
        /// <summary>
        /// Configuración del organizador de archivos
        /// </summary>
        public CLS_OrganizerConfig_Info OrganizerConfig { get; set; }
        /// <summary>
        /// Configuración del validador de archivos
        /// </summary>
        public CLS_ValidatorConfig_Info ValidatorConfig { get; set; }
        /// <summary>
        /// Configuración para el envío de facturas en un servidor FTP
        /// </summary>
        public CLS_FtpConfig_Info FtpConfig { get; set; }
    }
}
