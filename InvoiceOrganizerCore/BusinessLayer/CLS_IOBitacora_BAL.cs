/*
 * Describes a log book of processed fiscal receipts to a book framework and passes reads and
 * writes of its entries through to CLS_IOBitacora_DAL. GetBookStructure combines the book info, a
 * template stamped with TemplateVersion and the field list from GetFieldCollectionStructure into
 * one CLS_BookStructure. The constructor creates the DAL before anything else, and
 * ConnectionString reads and writes the DAL's own property, so every data call uses whatever
 * string the DAL holds at that moment. Lookups, Save, Delete and the flag updates each make one
 * DAL call. GetIdByUUID and GetLastInsertionDate let DAL exceptions pass; the others rethrow them
 * as a plain Exception prefixed with the method name.
 */
using InvoiceOrganizerCore.DataLayer;
using InvoiceOrganizerCore.EntityObjects;
using System;
using System.Collections.Generic;
using NASA.CONSOFT.CoreFoundation.eBook.BusinessLayer;
using eBook = NASA.CONSOFT.CoreFoundation.eBook.EntityObjects;
using eBOOK = NASA.CONSOFT.CoreFoundation.eBOOK.BusinessLayer;

namespace InvoiceOrganizerCore.BusinessLayer
{
    /// <summary>
    /// Business layer for the "IOBitacora" log book: builds its template definition and forwards
    /// reads and updates of log entries to CLS_IOBitacora_DAL, rewrapping most failures with the
    /// method name.
    /// </summary>
    public class CLS_IOBitacora_BAL
    {
        #region Private Members

        /// <summary>
        /// Created in the constructor, so ConnectionString can be read or set as soon as the object
        /// exists.
        /// </summary>
        private CLS_IOBitacora_DAL IoBitacoraDAL;

        #endregion

        #region Public Members

        /// <summary>
        /// Set in the constructor from the DAL's static BookName, but the setter is public.
        /// GetBookStructure reads it at call time, so a value assigned before that call becomes
        /// both the book name and the template description.
        /// </summary>
        public string BookName { get; set; }
        /// <summary>
        /// Stored on the DAL, not here, so every call below uses whatever string was last assigned.
        /// </summary>
        public string ConnectionString
        {
            // IoBitacoraDAL is assigned only in the constructor, so this property always reaches
            // the same DAL instance for the life of the object.
            get { return IoBitacoraDAL.ConnectionString; }
            set { IoBitacoraDAL.ConnectionString = value; }
        }
        
        #endregion

        /// <summary>
        /// Template version written into the book structure; changing it changes what
        /// GetBookStructure reports for this book.
        /// </summary>
        private string TemplateVersion = "1.0.0.0";
        /// <summary>
        /// Creates the DAL first, because ConnectionString and every data method reach it through
        /// IoBitacoraDAL.
        /// </summary>
        public CLS_IOBitacora_BAL()
        {
            IoBitacoraDAL = new CLS_IOBitacora_DAL();
            // Copies the static value once, so a later change to CLS_IOBitacora_DAL.BookName is
            // not seen by this instance.
            BookName = CLS_IOBitacora_DAL.BookName;
        }

        /// <summary>
        /// Assembles the book description, its active status and the field template under
        /// AssemblyName, with BookName used as both book name and template description.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Fixed text passed as the third constructor argument of CLS_BookStructure; it does
            // not depend on BookName or AssemblyName.
            string BookStructure = "Comprobantes fiscales procesados con la interfaz de CorreosOutlook";

            // Book info and template are built fresh on every call, so callers get independent
            // objects each time.
            eBook.CLS_BookInfo Book = new eBook.CLS_BookInfo();
            Book.Name = BookName;
            Book.Description = "Bitácora de CorreosOutlook";
            // Status is always Active here; no input changes it.
            Book.Status = eBook.CLS_BookInfo.eStatus.Active;

            CLS_Template Template = new CLS_Template();
            Template.Description = BookName;
            Template.Version = TemplateVersion;
            // Rebuilds the full field list on every call rather than reusing a cached one.
            Template.Fields = GetFieldCollectionStructure();

            // Argument order is assembly name, book info, descriptive text, template.
            return new CLS_BookStructure(AssemblyName, Book, BookStructure, Template);
        }

        /// <summary>
        /// Builds the fields in display order. Each field after the first takes its Coord_Y and
        /// TabIndex from the one added just before it, so inserting, removing or reordering a field
        /// shifts every later row and tab stop.
        /// </summary>
        public eBOOK.CLS_Template_Field_Collection GetFieldCollectionStructure()
        {
            // A new collection per call, so a caller that edits the returned list does not affect
            // later calls.
            eBOOK.CLS_Template_Field_Collection FieldCollection = new eBOOK.CLS_Template_Field_Collection();

            // Reassigned to a fresh CLS_Template_Fields at the start of each block below before
            // any property is set.
            CLS_Template_Fields Field;

            // First field sets the base: Y = 5 and TabIndex = 4. All fields share section "E" and
            // X = 5.
            Field = new CLS_Template_Fields();
            // Convert.ToChar on a one-character string yields that character, here 'E'; a string
            // of any other length would throw.
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoEmisor";
            Field.FieldType = "TEXTO";
            Field.Description = "Correo Emisor";
            Field.Coord_X = 5;
            Field.Coord_Y = 5;
            Field.Width = 300;
            Field.TabIndex = 4;
            Field.Length = 320;
            // Must be added before the next block runs, because that block reads its position from
            // FieldCollection[FieldCollection.Count - 1].
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoReceptor";
            Field.FieldType = "TEXTO";
            Field.Description = "Correo Receptor";
            Field.Coord_X = 5;
            // Rows are 21 units apart and tab stops 4 apart: the second field sits at Y = 26 with
            // TabIndex 8, the third at Y = 47 with TabIndex 12.
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            // Trace for field n counted from 0: Coord_Y = 5 + 21n and TabIndex = 4 + 4n, so this
            // second field gets 5 + 21 = 26 and 4 + 4 = 8.
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 300;
            Field.Length = 320;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoAsunto";
            Field.FieldType = "TEXTO";
            Field.Description = "Correo Asunto";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 300;
            Field.Length = 320;
            // Once added, this third field has Coord_Y 47 and TabIndex 12; the next block builds
            // on these values.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoFechaEnvio";
            // FECHA and NUMERO fields here set no Length, only Width.
            Field.FieldType = "FECHA";
            Field.Description = "Correo Fecha Envio";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            // The date fields use width 112 instead of the 300 used by the e-mail text fields
            // above.
            Field.Width = 112;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoFechaRecepcion";
            Field.FieldType = "FECHA";
            Field.Description = "Correo Fecha Recepción";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Fifth field: Coord_Y 89, TabIndex 20.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "FtpFechaEnvio";
            Field.FieldType = "FECHA";
            Field.Description = "Ftp Fecha Envío";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Sixth field, closing the run of three FECHA fields: Coord_Y 110, TabIndex 24.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "XmlNombreArchivo";
            Field.FieldType = "TEXTO";
            Field.Description = "Xml Nombre Archivo";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // File-name fields allow 200 characters, less than the 320 of the e-mail fields and
            // the 500 of the path fields.
            Field.Length = 200;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "PdfNombreArchivo";
            Field.FieldType = "TEXTO";
            Field.Description = "PDF Nombre Archivo";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            Field.Length = 200;
            // Eighth field: Coord_Y 152, TabIndex 32.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "FtpRutaOrigen";
            Field.FieldType = "TEXTO";
            Field.Description = "Ftp Ruta Origen";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 300;
            // Path fields get width 300 and Length 500, the largest Length before Observaciones.
            Field.Length = 500;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "FtpRutaDestino";
            Field.FieldType = "TEXTO";
            Field.Description = "Ftp Ruta Destino";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 300;
            Field.Length = 500;
            // Tenth field: Coord_Y 194, TabIndex 40.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "CorreoTamanio";
            // First NUMERO field; like the date fields it sets Width only.
            Field.FieldType = "NUMERO";
            Field.Description = "Tamaño de Correo ";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "RfcEmisor";
            Field.FieldType = "TEXTO";
            Field.Description = "Rfc Emisor";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Tax IDs are capped at 15 characters.
            Field.Length = 15;
            // Twelfth field: Coord_Y 236, TabIndex 48.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "RfcReceptor";
            Field.FieldType = "TEXTO";
            Field.Description = "Rfc Receptor";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            Field.Length = 15;
            // RfcReceptor repeats the 15-character cap of RfcEmisor, at Coord_Y 257 and TabIndex
            // 52.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Folio";
            Field.FieldType = "TEXTO";
            Field.Description = "Folio";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Folio and Serie both allow 100 characters.
            Field.Length = 100;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Serie";
            Field.FieldType = "TEXTO";
            Field.Description = "Serie";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            Field.Length = 100;
            // Fifteenth field: Coord_Y 299, TabIndex 60.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "UUID";
            Field.FieldType = "TEXTO";
            Field.Description = "UUID";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // UUID is stored as text capped at 50 characters; the lookups by UUID below depend on
            // this field.
            Field.Length = 50;
            // Sixteenth field: Coord_Y 320, TabIndex 64.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Total";
            // Second NUMERO field; no Length is set.
            Field.FieldType = "NUMERO";
            Field.Description = "TOTAL";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "TipoComprobante";
            Field.FieldType = "TEXTO";
            Field.Description = "Tipo Comprobante";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            // TipoComprobante is a TEXTO field that, like the FECHA and NUMERO fields, sets only
            // Width (300) and no Length.
            Field.Width = 300;
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Organizado";
            // SINO fields hold the yes/no flags that the UpdateField methods below set.
            Field.FieldType = "SINO";
            Field.Description = "Organizado";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Nineteenth field: Coord_Y 383, TabIndex 76.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Validado";
            Field.FieldType = "SINO";
            Field.Description = "Validado";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Twentieth field: Coord_Y 404, TabIndex 80.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "FtpXmlEnviado";
            Field.FieldType = "SINO";
            Field.Description = "Ftp Xml Enviado";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Flag for the XML transfer; UpdateFiledFtpXmlSent below is the matching update call.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "FtpPdfEnviado";
            Field.FieldType = "SINO";
            Field.Description = "Ftp Pdf Enviado";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Flag for the PDF transfer; UpdateFiledFtpPdfSent below is the matching update call.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "EmpresaEnviaFtp";
            Field.FieldType = "SINO";
            Field.Description = "Empresa Envia Ftp";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 112;
            // Twenty-third field: Coord_Y 467, TabIndex 92.
            FieldCollection.Add(Field);

            Field = new CLS_Template_Fields();
            Field.SectionType = Convert.ToChar("E");
            Field.FieldName = "Observaciones";
            Field.FieldType = "TEXTO";
            Field.Description = "Observaciones";
            Field.Coord_X = 5;
            Field.Coord_Y = FieldCollection[FieldCollection.Count - 1].Coord_Y + 21;
            Field.TabIndex = FieldCollection[FieldCollection.Count - 1].TabIndex + 4;
            Field.Width = 400;
            // Observaciones is the widest and longest field: width 400, up to 5000 characters.
            Field.Length = 5000;
            // Last of 24 fields, so it ends at Coord_Y 5 + 21 × 23 = 488 and TabIndex 4 + 4 × 23 =
            // 96.
            FieldCollection.Add(Field);

            // The caller receives the fields in the same order they were added, which is also tab
            // order.
            return FieldCollection;
        }

        /// <summary>
        /// Failures are rethrown as a new Exception carrying only the inner message prefixed with
        /// the method name; the original stack and exception type are not kept.
        /// </summary>
        public CLS_IOBitacora_Info GetEntityObject(int num_doc)
        {
            try
            {
                // Looks up an entry by its document number; whatever the DAL returns is passed
                // back unchanged.
                return IoBitacoraDAL.GetEntityObject(num_doc);
            }
            catch (System.Exception ex)
            {
                throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Both overloads use the same "GetEntityObject:" prefix, so a rethrown message does not
        /// show whether the number or the UUID overload failed.
        /// </summary>
        public CLS_IOBitacora_Info GetEntityObject(string UUID)
        {
            try
            {
                // Looks up an entry by its UUID text, the value held in the 50-character UUID
                // field of the template.
                return IoBitacoraDAL.GetEntityObject(UUID);
            }
            catch (System.Exception ex)
            {
                throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Id 0 means a new entry and goes to Insert; any other Id goes to Update. A null entry
        /// returns 0 without touching the DAL.
        /// </summary>
        public int Save(CLS_IOBitacora_Info CfdiProcessInfo)
        {
            try
            {
                if (CfdiProcessInfo != null)
                {
                    // Example: an entry with Id 0 is inserted, while one with Id 17 is sent to
                    // Update as an existing row.
                    if (CfdiProcessInfo.Id == 0)
                    {
                        return IoBitacoraDAL.Insert(CfdiProcessInfo);
                    }
                    else
                    {
                        return IoBitacoraDAL.Update(CfdiProcessInfo);
                    }
                }
                else
                {
                    // A 0 result can therefore come from a null argument, with no database call
                    // made.
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // The same "Save:" prefix covers failures from both Insert and Update.
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }

        public int Delete(int ID)
        {
            try
            {
                // Passes the id unchanged and returns the DAL's integer result.
                return IoBitacoraDAL.Delete(ID);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Delete: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Unlike most methods here, this one lets DAL exceptions pass unwrapped.
        /// </summary>
        public int GetIdByUUID(string UUID)
        {
            // Passes the UUID unchanged; any exception reaches the caller with its own type and
            // stack.
            return IoBitacoraDAL.GetIdByUUID(UUID);
        }

        public int UpdateFieldOrganized(string UUID)
        {
            try
            {
                // Updates one entry, identified by UUID, per call.
                return IoBitacoraDAL.UpdateFieldOrganized(UUID);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFieldOrganized: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Takes a whole list of UUIDs in one call, unlike the single-UUID update methods.
        /// </summary>
        public int UpdateFieldValidated(List<string> UUID)
        {
            try
            {
                // The list is passed to the DAL as it is, without checks for null, empty or
                // duplicate entries here.
                return IoBitacoraDAL.UpdateFieldValidated(UUID);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFieldValidated: {0}", ex.Message));
            }
        }

        public int UpdateFiledFtpXmlSent(string UUID, string SourcePath, string DestPath)
        {
            try
            {
                // The three strings are forwarded unchanged and in the same order.
                return IoBitacoraDAL.UpdateFiledFtpXmlSent(UUID, SourcePath, DestPath);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFiledFtpXmlSent: {0}", ex.Message));
            }
        }

        public int UpdateFiledFtpPdfSent(string UUID, string SourcePath, string DestPath)
        {
            try
            {
                // Same shape as the XML call above, with its own method-name prefix in the
                // rethrown message.
                return IoBitacoraDAL.UpdateFiledFtpPdfSent(UUID, SourcePath, DestPath);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFiledFtpPdfSent: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Checks the given UUIDs against a second database whose connection string is passed in,
        /// separate from this book's ConnectionString.
        /// </summary>
        public List<string> GetValidatedUUIDs(List<string> UUIDList, string ValidaNetConnectionString)
        {
            try
            {
                // Returns the DAL's list as it is; the second connection string is used only for
                // this call and is not stored.
                return IoBitacoraDAL.GetValidatedUUIDs(UUIDList, ValidaNetConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetValidatedUUIDs: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Not wrapped in try/catch, so DAL exceptions pass through as they are.
        /// </summary>
        public DateTime GetLastInsertionDate()
        {
            // Returns the DAL's DateTime directly.
            return IoBitacoraDAL.GetLastInsertionDate();
        }
    }
}
