using System.IO;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los archivos del formato de factura electrónica
    /// </summary>
    public class CLS_InvoiceFiles_Info
    {
        /// <summary>
        /// Archivo XML del formato de factura electrónica
        /// </summary>
        public FileInfo XmlFile { get; set; }
        /// <summary>
        /// Archivo PDF del formato de factura electrónica
        /// </summary>
        public FileInfo PdfFile { get; set; }
    }
}
