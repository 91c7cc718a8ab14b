namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos del proyecto de una empresa
    /// </summary>
    public class CLS_CompanyProject_Info
    {
        /// <summary>
        /// Registro federal de contribuyentes del emisor
        /// </summary>
        public string Rfc { get; set; }
        /// <summary>
        /// Identificador del proyecto en el VisualC
        /// </summary>
        public int ProjectId { get; set; }
        /// <summary>
        /// <para>Configura el FTP para que envie archivos de este RFC</para>
        /// </summary>
        public bool SendByFtp { get; set; }
    }
}
