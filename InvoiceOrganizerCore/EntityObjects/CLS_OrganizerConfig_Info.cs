using System.Collections.Generic;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para configurar el organizador de archivos
    /// </summary>
    public class CLS_OrganizerConfig_Info
    {
        /// <summary>
        /// Enumerador del tipo de organización
        /// </summary>
        public enum eOrganizeType
        {
            /// <summary>
            /// The numbers are set explicitly, so a configuration that keeps this option as a
            /// number stays tied to them. Renumbering or reordering the members would silently
            /// change which folder layout an existing configuration picks. The last two values nest
            /// one tax ID folder inside the other, in the order the name gives.
            /// </summary>
            Unorganize = 0, // Directorio no organizado (archivos en el mismo directorio sin jerarquía)
            Sender = 1, // Directorio = RFC Emisor
            Receiver = 2, // Directorio = RFC Receptor
            SenderReceiver = 3, // Directorio = RFC Emisor -> RFC Receptor
            ReceiverSender = 4, // Directorio = RFC Receptor -> RFC Emisor
        }
        /// <summary>
        /// Lista de directorios donde se leerán los archivos para organizar
        /// </summary>
        public List<string> InputDirectory { get; set; }
        /// <summary>
        /// Ruta del directorio de salida
        /// </summary>
        public string OutputDirectory { get; set; }
        /// <summary>
        /// Indica el tipo de organización del directorio de salida
        /// </summary>
        public eOrganizeType OrganizeType { get; set; }
        /// <summary>
        /// Indica si se deben ignorar los comprobantes de pago de las empresas no configurados como emisores o receptores
        /// </summary>
        public bool IgnoreUnconfiguredCompanies { get; set; }
    }
}
