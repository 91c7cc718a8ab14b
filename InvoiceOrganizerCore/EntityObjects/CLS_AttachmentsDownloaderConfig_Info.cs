using System.Collections.Generic;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para configurar el descargador de adjuntos
    /// </summary>
    public class CLS_AttachmentsDownloaderConfig_Info
    {
        /// <summary>
        /// Indica si el descargador se ejecutará en modo de prueba (No descarga archivos, pero muestra una simulación de la descarga)
        /// </summary>
        public bool IsTest { get; set; }
        /// <summary>
        /// Lista de las direcciones de correo para descargar los archivos adjuntos. NULL descarga todos los archivos adjuntos
        /// </summary>
        public List<string> Emails { get; set; }
        /// <summary>
        /// Lista de las carpetas a extraer los archivos adjuntos. (Incluyendo su jerarquía)
        /// </summary>
        public List<string> SubFolders { get; set; }
        /// <summary>
        /// Indica si solo se procesarán los correos sin leer
        /// </summary>
        public bool OnlyUnreadItems { get; set; }
        /// <summary>
        /// Ruta del directorio donde se guardarán los archivos
        /// </summary>
        public string DownloadDirectory { get; set; }
        /// <summary>
        /// Indica si se desea guardar el correo en caso de que ocurra un error al guardar algún archivo
        /// </summary>
        public bool SaveEmailError { get; set; }
    }
}
