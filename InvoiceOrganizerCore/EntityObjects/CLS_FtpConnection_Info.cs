namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos de conexión al servidor FTP
    /// </summary>
    public class CLS_FtpConnection_Info
    {
        /// <summary>
        /// Nombre o dirección del servidor
        /// </summary>
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        /// <summary>
        /// Indica si la conexión es FTP explícito sobre TLS
        /// </summary>
        public bool Ftps { get; set; }
        /// <summary>
        /// Huella del certificado del servidor (solo con FTPS)
        /// </summary>
        public string Certificate { get; set; }
    }
}
