using System;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para enviar el correo de estado
    /// </summary>
    public class CLS_EmailConfig_Info
    {
        /// <summary>
        /// Servidor SMTP
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// Puerto del servidor SMTP
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Cuenta de correo que envía
        /// </summary>
        public string Sender { get; set; }
        /// <summary>
        /// Contraseña de la cuenta que envía (descifrada)
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// Destinatarios separados por ";"
        /// </summary>
        public string Receivers { get; set; }
        /// <summary>
        /// Hora del día a partir de la cual se envía el correo de estado
        /// </summary>
        public DateTime ScheduledTime { get; set; }
        /// <summary>
        /// Indica si se envía el correo de estado
        /// </summary>
        public bool SendStatusMail { get; set; }
    }
}
