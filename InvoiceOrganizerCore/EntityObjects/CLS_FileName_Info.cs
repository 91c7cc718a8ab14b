namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Holds a file name with an optional unique key, plus the name it should be renamed to.
    /// </summary>
    public class CLS_FileName_Info
    {
        /// <summary>
        /// Both fields start empty and the constructors only replace them with non-blank text, so
        /// FileKey and FileName never return null. NewFileName has no default and stays null until
        /// set.
        /// </summary>
        private string m_FileKey = string.Empty;
        private string m_FileName = string.Empty;

        public string FileKey
        {
            get { return m_FileKey; }
        }
        public string FileName
        {
            get { return m_FileName; }
        }

        /// <summary>
        /// Contenedor que almacena el archivo actual y el nombre a cambiar
        /// </summary>
        /// <param name="FileName">Archivo a cambiar de nombre</param>
        public CLS_FileName_Info(string FileName)
        {
            // Null, empty or whitespace-only input is ignored, so the name stays empty.
            if (!string.IsNullOrWhiteSpace(FileName)) m_FileName = FileName;
        }

        /// <summary>
        /// Contenedor que almacena el nombre único, el archivo actual y el nombre a cambiar
        /// </summary>
        /// <param name="FileKey">Nombre único del archivo</param>
        /// <param name="FileName">Archivo a cambiar de nombre</param>
        public CLS_FileName_Info(string FileKey, string FileName)
        {
            if (!string.IsNullOrWhiteSpace(FileKey)) m_FileKey = FileKey;
            if (!string.IsNullOrWhiteSpace(FileName)) m_FileName = FileName;
        }

        /// <summary>
        /// Nuevo nombre que se asignará al archivo 
        /// </summary>
        public string NewFileName { get; set; }

    }
}
