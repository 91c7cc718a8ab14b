using System;

namespace InvoiceOrganizerCore.EntityObjects
{
    /// <summary>
    /// Objeto contenedor de los datos para guardar en Base de datos
    /// </summary>
    public class CLS_IOBitacora_Info
    {
        /// <summary>
        /// Identificador único del registro
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Correo electrónico del emisor técnico
        /// </summary>
        public string CorreoEmisor { get; set; }
        /// <summary>
        /// Correo electrónico del receptor técnico
        /// </summary>
        public string CorreoReceptor { get; set; }
        /// <summary>
        /// Asunto del correo electrónico
        /// </summary>
        public string CorreoAsunto { get; set; }
        /// <summary>
        /// Fecha de envio del correo electrónico
        /// </summary>
        public DateTime CorreoFechaEnvio { get; set; }
        /// <summary>
        /// Fecha de recepción del correo electrónico
        /// </summary>
        public DateTime CorreoFechaRecepcion { get; set; }
        /// <summary>
        /// Tamaño del correo electrónico
        /// </summary>
        public float CorreoTamanio { get; set; }
        /// <summary>
        /// Nombre del archivo XML
        /// </summary>
        public string XmlNombreArchivo { get; set; }
        /// <summary>
        /// Nombre del archivo PDF
        /// </summary>
        public string PdfNombreArchivo { get; set; }

        /// <summary>
        /// RFC del emisor en el campo "Rfc" en el nodo <cfdi:Emisor />
        /// </summary>
        public string RfcEmisor { get; set; }
        
        /// <summary>
        /// RFC del receptor en el campo "Rfc" en el nodo <cfdi:Receptor />
        /// </summary>
        public string RfcReceptor { get; set; }
        
        /// <summary>
        /// Folio en el campo "Folio" en el nodo <cfdi:Comprobante />
        /// </summary>
        public string Folio { get; set; }
        
        /// <summary>
        /// Serie en el campo "Serie" en el nodo <cfdi:Comprobante />
        /// </summary>
        public string Serie { get; set; }
        
        /// <summary>
        /// Identificador del documento del campo "UUID" en el nodo <timbra:TimbreFiscalDigital />
        /// </summary>
        private string m_UUID = string.Empty;
        /// <summary>
        /// Blank values come back exactly as stored, so null stays null and spaces stay spaces.
        /// Other values are trimmed and uppercased on every read, for example " ab12-cd " becomes
        /// "AB12-CD". The setter keeps the raw text, so the field and the property can differ. Use
        /// the property when comparing or saving UUIDs, so case and surrounding spaces don't create
        /// false mismatches.
        /// </summary>
        public string UUID { get { if (string.IsNullOrWhiteSpace(m_UUID)) return m_UUID; else return m_UUID.Trim().ToUpper(); } set { m_UUID = value; } }
        
        /// <summary>
        /// Total del comprobante en el campo "Total" en el nodo <cfdi:Comprobante />
        /// </summary>
        public float Total { get; set; }
        
        /// <summary>
        /// Tipo de comprobante en el campo "TipoDeComprobante" en el nodo <cfdi:Comprobante />
        /// </summary>
        public string TipoComprobante { get; set; }

        /// <summary>
        /// Indica si el registro fue organizado en alguno de los tipos de directorios
        /// </summary>
        public bool Organizado { get; set; }
        /// <summary>
        /// Indica si el registro fue validado
        /// </summary>
        public bool Validado { get; set; }

        /// <summary>
        /// Indica si el archivo XML del registro se envió por FTP
        /// </summary>
        public bool FtpXmlEnviado { get; set; }
        
        /// <summary>
        /// Indica si el archivo PDF del registro se envió por FTP
        /// </summary>
        public bool FtpPdfEnviado { get; set; }
        
        /// <summary>
        /// Indica si la empresa tiene configurado el envio por FTP
        /// </summary>
        public bool EmpresaEnviaFtp { get; set; }

        /// <summary>
        /// Fecha y hora en la que se envió por FTP
        /// </summary>
        public DateTime FtpFechaEnvio { get; set; }
        
        /// <summary>
        /// Ruta del FTP Origen
        /// </summary>
        public string FtpRutaOrigen { get; set; }
        
        /// <summary>
        /// Ruta del FTP Destino
        /// </summary>
        public string FtpRutaDestino { get; set; }

        /// <summary>
        /// Observaciones de los envios
        /// </summary>
        public string Observaciones { get; set; }

        #region Constructor(s)

        /// <summary>
        /// Objeto contenedor invoice organizer
        /// </summary>
        public CLS_IOBitacora_Info() { }

        #endregion

        #region Nombre de los Campos en la Base de Datos

        /// <summary>
        /// <para>CONSTANTES</para>
        /// <para>Constantes para realizar la llamada a los campos en la Base de Datos</para>
        /// <para>Utilizar esta estructura siempre que se haga referencia a los campos para evitar errores en caso de que los campos cambien de nombre</para>
        /// </summary>
        public class FieldName
        {
            /// <summary>
            /// This is the only constant whose column name differs from the property name: the Id
            /// property maps to the NUM_DOC column. Code that builds column names from property
            /// names would miss it.
            /// </summary>
            public const string Id = "NUM_DOC";
            /// <summary>
            /// These constants must match the database column names exactly. Because they are
            /// const, their values are copied into each assembly that uses them, so after renaming
            /// one, every referencing project must be rebuilt or it keeps the old name.
            /// </summary>
            public const string CorreoEmisor = "CorreoEmisor";
            public const string CorreoReceptor = "CorreoReceptor";
            public const string CorreoAsunto = "CorreoAsunto";
            public const string CorreoFechaEnvio = "CorreoFechaEnvio";
            public const string CorreoFechaRecepcion = "CorreoFechaRecepcion";
            public const string CorreoTamanio = "CorreoTamanio";
            public const string XmlNombreArchivo = "XmlNombreArchivo";
            public const string PdfNombreArchivo = "PdfNombreArchivo";
            public const string RfcEmisor = "RfcEmisor";
            public const string RfcReceptor = "RfcReceptor";
            public const string Folio = "Folio";
            public const string Serie = "Serie";
            public const string UUID = "UUID";
            /// <summary>
            /// The Total column receives a float from this object, so the amount may already be
            /// rounded before it reaches the database.
            /// </summary>
            public const string Total = "Total";
            public const string TipoComprobante = "TipoComprobante";
            public const string Organizado = "Organizado";
            public const string Validado = "Validado";
            public const string FtpXmlEnviado = "FtpXmlEnviado";
            public const string FtpPdfEnviado = "FtpPdfEnviado";
            public const string EmpresaEnviaFtp = "EmpresaEnviaFtp";
            /// <summary>
            /// FtpFechaEnvio is a non-nullable DateTime. A row never sent by FTP holds
            /// DateTime.MinValue unless it is assigned, so readers should check FtpXmlEnviado or
            /// FtpPdfEnviado rather than trust the date alone.
            /// </summary>
            public const string FtpFechaEnvio = "FtpFechaEnvio";
            public const string FtpRutaOrigen = "FtpRutaOrigen";
            public const string FtpRutaDestino = "FtpRutaDestino";
            /// <summary>
            /// Add a constant here whenever a property is added to the log row, so every field has
            /// a matching column name.
            /// </summary>
            public const string Observaciones = "Observaciones";
        }

        #endregion

    }
}
