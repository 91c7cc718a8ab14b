using System.Collections.Generic;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para configurar el validador de archivos
    /// </summary>
    public class CLS_ValidatorConfig_Info
    {
        /// <summary>
        /// Ruta del directorio donde se ubica la consola de ValidaNet
        /// </summary>
        public string ValidaNetDirectory { get; set; }
        /// <summary>
        /// Identificador del proyecto por default para las empresas que no lo tienen configurado
        /// <para>Se utiliza solo cuando se envian archivos por FTP</para>
        /// </summary>
        public int DefaultProjectId { get; set; }
        /// <summary>
        /// Ruta del directorio donde serán validados los archivos
        /// </summary>
        public string InputDirectory { get; set; }
        /// <summary>
        /// Propiedades específicas de las empresas
        /// <para>Se utiliza solo cuando se envian archivos por FTP</para>
        /// </summary>
        public List<CLS_CompanyProject_Info> Companies { get; set; }
    }
}
