// ***********************************************************************
// <summary> Archivo con las principals operaciones de la capa de datos para la bitacora de facturas
//           procesadas: insercion, actualizacion, consultas, etc.  </summary>
// ***********************************************************************
using InvoiceOrganizerCore.EntityObjects;
using NASA.CONSOFT.CoreFoundation.Common.DataLayer;
using NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer;
using NASA.PROCNASA.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using Convert = System.Convert;

namespace InvoiceOrganizerCore.DataLayer
{
    /// <summary>
    /// Clase CLS_IOBitacora_DAL.
    /// </summary>
    public class CLS_IOBitacora_DAL
    {
        #region Propiedades

        /// <summary>
        /// Gets or sets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString { get; set; }

        #endregion Propiedades

        #region Constantes
        /// <summary>
        /// Book name passed to CLS_MAESTRA.GetHeaderTableName in every operation to find the
        /// physical table, and to Functions.InsertinBook/UpdateinBook. All SQL in this class
        /// targets the table name that lookup returns, never a fixed one.
        /// </summary>
        public const string BookName = "IOBitacora";


        #endregion Constantes

        #region Campos

        /// <summary>
        /// The header table name
        /// </summary>
        string HeaderTableName = string.Empty;

        #endregion Campos

        #region Constructores

        /// <summary>
        /// Initializes a new instance of the <see cref="CLS_IOBitacora_DAL" /> class.
        /// </summary>
        public CLS_IOBitacora_DAL()
        {
            //Valida la conexion global de procnasa
            if (!string.IsNullOrEmpty(NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
            {
                // When the global connection string is empty, the property stays null. Callers may
                // assign ConnectionString afterwards, and every method reads the property at call
                // time, so the assignment must come before the first query.
                ConnectionString = NASA.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
            }
        }

        #endregion Constructores

        #region Operaciones

        /// <summary>
        /// Gets the entity object.
        /// </summary>
        /// <param name="Id">The identifier.</param>
        /// <returns>CLS_IOBitacora_Info.</returns>
        public CLS_IOBitacora_Info GetEntityObject(int Id)
        {
            // Any failure, including one from the header-table lookup, is rethrown as a plain
            // Exception that keeps only the original message, prefixed with the method name.
            try
            {
                var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                // The table name is looked up on every call and stored in the shared
                // HeaderTableName field, replacing whatever an earlier operation on this instance
                // left there. An empty result makes the method return null without querying.
                HeaderTableName = maestra.GetHeaderTableName(BookName);

                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // Matches NUM_DOC directly with no NUM_DOC>0 filter, unlike the UUID lookup. A
                    // negative Id such as -42 therefore reaches a row that Delete changed from 42
                    // to -42. Id is an int, so it is formatted straight into the text, e.g.
                    // "select top 1 * from T where NUM_DOC=42; ".
                    String consulta = String.Format("select top 1 * from {0} where {1}={2}; ", HeaderTableName, "NUM_DOC", Id);
                    var dtResult = SqlHelper.ExecuteDatatable(consulta, ConnectionString);

                    // Zero rows, or a null table from SqlHelper, falls through to the null return;
                    // only the first row is mapped.
                    if (dtResult != null && dtResult.Rows.Count > 0)
                        return GetEntityObject(dtResult.Rows[0]);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
            }
        }


        /// <summary>
        /// Looks up a record by its UUID column and returns null when the header table is not found
        /// or no positive-NUM_DOC row matches. A null UUID is escaped to null, which String.Format
        /// renders as an empty string, so the query searches for UUID=''.
        /// </summary>
        public CLS_IOBitacora_Info GetEntityObject(string UUID)
        {
            try
            {

                string campo = "UUID";
                var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                HeaderTableName = maestra.GetHeaderTableName(BookName);

                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // The UUID is matched as a quoted string after its single quotes are doubled.
                    // Rows removed by Delete (NUM_DOC<=0) are skipped.
                    String consulta = String.Format("select top 1 * from {0} where NUM_DOC>0 AND {1}='{2}'; ", HeaderTableName, campo, EscapeSqlValue(UUID));

                    var dtResult = SqlHelper.ExecuteDatatable(consulta, ConnectionString);

                    if (dtResult != null && dtResult.Rows.Count > 0)
                        return GetEntityObject(dtResult.Rows[0]);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetEntityObject: {0}", ex.Message));
            }
        }


        /// <summary>
        /// Gets the entity object.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns>CLS_IOBitacora_Info.</returns>
        /// <exception cref="System.ArgumentNullException">El Valor del registro especificado está vacio.</exception>
        private CLS_IOBitacora_Info GetEntityObject(DataRow row)
        {
            // Maps one row of the header table onto a new CLS_IOBitacora_Info. Each column is
            // copied only when it is not DBNull, so a null column leaves the property at the value
            // the new object starts with. Every column is read by name, so a table lacking any one
            // of them makes the DataRow indexer throw and the whole mapping fails.
            try
            {
                if (row != null)
                {
                    var obj = new CLS_IOBitacora_Info();

                    // NUM_DOC becomes Id; for a row removed by Delete this value is negative.
                    if (row["NUM_DOC"] != System.DBNull.Value)
                        obj.Id = Convert.ToInt32(row["NUM_DOC"]);


                    // Text columns are copied with ToString, so whatever type the column holds
                    // arrives as its string form.
                    if (row["CorreoEmisor"] != System.DBNull.Value)
                        obj.CorreoEmisor = row["CorreoEmisor"].ToString();


                    if (row["CorreoReceptor"] != System.DBNull.Value)
                        obj.CorreoReceptor = row["CorreoReceptor"].ToString();

                    if (row["CorreoAsunto"] != System.DBNull.Value)
                        obj.CorreoAsunto = row["CorreoAsunto"].ToString();

                    // Convert.ToDateTime accepts the DateTime that a date column yields, and the
                    // value is stored unchanged.
                    if (row["CorreoFechaEnvio"] != System.DBNull.Value)
                        obj.CorreoFechaEnvio = Convert.ToDateTime(row["CorreoFechaEnvio"]);

                    if (row["CorreoFechaRecepcion"] != System.DBNull.Value)
                        obj.CorreoFechaRecepcion = Convert.ToDateTime(row["CorreoFechaRecepcion"]);

                    if (row["FtpFechaEnvio"] != System.DBNull.Value)
                        obj.FtpFechaEnvio = Convert.ToDateTime(row["FtpFechaEnvio"]);

                    if (row["XmlNombreArchivo"] != System.DBNull.Value)
                        obj.XmlNombreArchivo = row["XmlNombreArchivo"].ToString();

                    if (row["PdfNombreArchivo"] != System.DBNull.Value)
                        obj.PdfNombreArchivo = row["PdfNombreArchivo"].ToString();

                    if (row["FtpRutaOrigen"] != System.DBNull.Value)
                        obj.FtpRutaOrigen = row["FtpRutaOrigen"].ToString();

                    if (row["FtpRutaDestino"] != System.DBNull.Value)
                        obj.FtpRutaDestino = row["FtpRutaDestino"].ToString();

                    // Numeric columns are turned into text and parsed back as float. Precision is
                    // limited to about seven significant digits, so a stored 12345678.91 comes
                    // back as 12345679.
                    if (row["CorreoTamanio"] != System.DBNull.Value)
                        obj.CorreoTamanio = float.Parse(row["CorreoTamanio"].ToString());

                    if (row["RfcEmisor"] != System.DBNull.Value)
                        obj.RfcEmisor = row["RfcEmisor"].ToString();

                    if (row["RfcReceptor"] != System.DBNull.Value)
                        obj.RfcReceptor = row["RfcReceptor"].ToString();

                    if (row["Folio"] != System.DBNull.Value)
                        obj.Folio = row["Folio"].ToString();

                    if (row["Serie"] != System.DBNull.Value)
                        obj.Serie = row["Serie"].ToString();

                    if (row["UUID"] != System.DBNull.Value)
                        obj.UUID = row["UUID"].ToString();

                    if (row["Total"] != System.DBNull.Value)
                        obj.Total = float.Parse(row["Total"].ToString());

                    if (row["TipoComprobante"] != System.DBNull.Value)
                        obj.TipoComprobante = row["TipoComprobante"].ToString();

                    // Convert.ToBoolean accepts a bit column's bool or a numeric 0/1, where any
                    // non-zero number gives true.
                    if (row["Organizado"] != System.DBNull.Value)
                        obj.Organizado = Convert.ToBoolean(row["Organizado"]);

                    if (row["Validado"] != System.DBNull.Value)
                        obj.Validado = Convert.ToBoolean(row["Validado"]);

                    if (row["FtpXmlEnviado"] != System.DBNull.Value)
                        obj.FtpXmlEnviado = Convert.ToBoolean(row["FtpXmlEnviado"]);

                    if (row["FtpPdfEnviado"] != System.DBNull.Value)
                        obj.FtpPdfEnviado = Convert.ToBoolean(row["FtpPdfEnviado"]);

                    if (row["EmpresaEnviaFtp"] != System.DBNull.Value)
                        obj.EmpresaEnviaFtp = Convert.ToBoolean(row["EmpresaEnviaFtp"]);

                    if (row["Observaciones"] != System.DBNull.Value)
                        obj.Observaciones = row["Observaciones"].ToString();

                    return obj;
                }

                // A null row reaches this throw, and the catch below wraps it in a plain
                // Exception, so callers never see ArgumentNullException itself.
                throw new ArgumentNullException("El Valor del registro especificado está vacio.");
            }
            catch (Exception er)
            {
                // The message is prefixed again here. Reached through a public lookup, the
                // caller's message reads "GetEntityObject: GetEntityObject: ...".
                throw new Exception(string.Format("GetEntityObject: {0}", er.Message));
            }
        }

        /// <summary>
        /// Method que inserta registro
        /// </summary>
        /// <param name="CfdiProcessInfo">object  que inserta</param>
        /// <returns>int NumDoc</returns>
        public int Insert(CLS_IOBitacora_Info CfdiProcessInfo)
        {
            try
            {
                if (CfdiProcessInfo != null)
                {
                    // Cutoff for dates treated as unset. A value earlier than 1 Jan 1900, such as
                    // DateTime.MinValue (0001-01-01), is left out of the field list, so that
                    // column is not sent at all; 1900-01-01 itself and anything later is sent.
                    DateTime dtnull = new DateTime(1900, 1, 1);

                    // Field list handed to the book insert. Each entry holds a column name, the
                    // value as text and a field type that tells the library how to read that text.
                    // Text columns pass the property as it is, including null.
                    List<CLS_FieldValues> list = new List<CLS_FieldValues>();

                    list.Add(new CLS_FieldValues("CorreoEmisor", CfdiProcessInfo.CorreoEmisor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("CorreoReceptor", CfdiProcessInfo.CorreoReceptor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("CorreoAsunto", CfdiProcessInfo.CorreoAsunto, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    // The date is turned into text with the current culture's default format
                    // before the library receives it.
                    if (CfdiProcessInfo.CorreoFechaEnvio >= dtnull)
                        list.Add(new CLS_FieldValues("CorreoFechaEnvio", CfdiProcessInfo.CorreoFechaEnvio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));

                    if (CfdiProcessInfo.CorreoFechaRecepcion >= dtnull)
                        list.Add(new CLS_FieldValues("CorreoFechaRecepcion", CfdiProcessInfo.CorreoFechaRecepcion.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));

                    if (CfdiProcessInfo.FtpFechaEnvio >= dtnull)
                        list.Add(new CLS_FieldValues("FtpFechaEnvio", CfdiProcessInfo.FtpFechaEnvio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));


                    list.Add(new CLS_FieldValues("XmlNombreArchivo", CfdiProcessInfo.XmlNombreArchivo, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("PdfNombreArchivo", CfdiProcessInfo.PdfNombreArchivo, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("FtpRutaOrigen", CfdiProcessInfo.FtpRutaOrigen, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("FtpRutaDestino", CfdiProcessInfo.FtpRutaDestino, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    // Numbers and booleans are sent as their ToString text under the current
                    // culture, e.g. 1234.5f becomes "1234.5".
                    list.Add(new CLS_FieldValues("CorreoTamanio", CfdiProcessInfo.CorreoTamanio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeNumeric));

                    list.Add(new CLS_FieldValues("RfcEmisor", CfdiProcessInfo.RfcEmisor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("RfcReceptor", CfdiProcessInfo.RfcReceptor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Folio", CfdiProcessInfo.Folio, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Serie", CfdiProcessInfo.Serie, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("UUID", CfdiProcessInfo.UUID, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Total", CfdiProcessInfo.Total.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeNumeric));

                    list.Add(new CLS_FieldValues("TipoComprobante", CfdiProcessInfo.TipoComprobante, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));
                    // bool.ToString yields "True" or "False", and that text is what reaches the
                    // boolean field type.
                    list.Add(new CLS_FieldValues("Organizado", CfdiProcessInfo.Organizado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("Validado", CfdiProcessInfo.Validado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("FtpXmlEnviado", CfdiProcessInfo.FtpXmlEnviado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("FtpPdfEnviado", CfdiProcessInfo.FtpPdfEnviado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("EmpresaEnviaFtp", CfdiProcessInfo.EmpresaEnviaFtp.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));

                    list.Add(new CLS_FieldValues("Observaciones", CfdiProcessInfo.Observaciones, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    // The header table is resolved only after the list is built. When the name is
                    // empty nothing is inserted and the method falls through to return 0.
                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                    HeaderTableName = maestra.GetHeaderTableName(BookName);

                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // Returns whatever InsertinBook returns for the new record; this method's
                        // own documentation calls that value the NUM_DOC.
                        return Functions.InsertinBook(BookName, list, null, ConnectionString);
                    }
                }
            }
            catch (Exception er)
            {
                // Only the message is kept, and unlike the other methods it gets no method-name
                // prefix.
                throw new Exception(er.Message);
            }

            // Reached when the info object is null or the header table is not found.
            return 0;
        }

        /// <summary>
        /// Method que actualiza un registro
        /// </summary>
        /// <param name="CfdiProcessInfo">object que actualiza</param>
        /// <returns>int NumDoc</returns>
        public int Update(CLS_IOBitacora_Info CfdiProcessInfo)
        {
            // Builds the same field list as Insert, column for column, with the same 1900 cutoff
            // for dates. A column added to one of the two lists has to be added to the other as
            // well.
            try
            {
                if (CfdiProcessInfo != null)
                {
                    DateTime dtnull = new DateTime(1900, 1, 1);

                    List<CLS_FieldValues> list = new List<CLS_FieldValues>();

                    list.Add(new CLS_FieldValues("CorreoEmisor", CfdiProcessInfo.CorreoEmisor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("CorreoReceptor", CfdiProcessInfo.CorreoReceptor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("CorreoAsunto", CfdiProcessInfo.CorreoAsunto, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    if (CfdiProcessInfo.CorreoFechaEnvio >= dtnull)
                        list.Add(new CLS_FieldValues("CorreoFechaEnvio", CfdiProcessInfo.CorreoFechaEnvio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));

                    if (CfdiProcessInfo.CorreoFechaRecepcion >= dtnull)
                        list.Add(new CLS_FieldValues("CorreoFechaRecepcion", CfdiProcessInfo.CorreoFechaRecepcion.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));

                    if (CfdiProcessInfo.FtpFechaEnvio >= dtnull)
                        list.Add(new CLS_FieldValues("FtpFechaEnvio", CfdiProcessInfo.FtpFechaEnvio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeDateTime));


                    list.Add(new CLS_FieldValues("XmlNombreArchivo", CfdiProcessInfo.XmlNombreArchivo, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("PdfNombreArchivo", CfdiProcessInfo.PdfNombreArchivo, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("FtpRutaOrigen", CfdiProcessInfo.FtpRutaOrigen, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("FtpRutaDestino", CfdiProcessInfo.FtpRutaDestino, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("CorreoTamanio", CfdiProcessInfo.CorreoTamanio.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeNumeric));

                    list.Add(new CLS_FieldValues("RfcEmisor", CfdiProcessInfo.RfcEmisor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("RfcReceptor", CfdiProcessInfo.RfcReceptor, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Folio", CfdiProcessInfo.Folio, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Serie", CfdiProcessInfo.Serie, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("UUID", CfdiProcessInfo.UUID, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    list.Add(new CLS_FieldValues("Total", CfdiProcessInfo.Total.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeNumeric));

                    list.Add(new CLS_FieldValues("TipoComprobante", CfdiProcessInfo.TipoComprobante, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));
                    list.Add(new CLS_FieldValues("Organizado", CfdiProcessInfo.Organizado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("Validado", CfdiProcessInfo.Validado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("FtpXmlEnviado", CfdiProcessInfo.FtpXmlEnviado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("FtpPdfEnviado", CfdiProcessInfo.FtpPdfEnviado.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));
                    list.Add(new CLS_FieldValues("EmpresaEnviaFtp", CfdiProcessInfo.EmpresaEnviaFtp.ToString(), NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeBoolean));

                    list.Add(new CLS_FieldValues("Observaciones", CfdiProcessInfo.Observaciones, NASA.CONSOFT.CoreFoundation.eBOOK.DataLayer.ModEnums.FieldType.FieldTypeText));

                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                    HeaderTableName = maestra.GetHeaderTableName(BookName);

                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // The record to change is identified by CfdiProcessInfo.Id, so the object
                        // must carry the NUM_DOC from an earlier lookup or insert. The result is
                        // whatever UpdateinBook returns.
                        return Functions.UpdateinBook(BookName, list, null, CfdiProcessInfo.Id, ConnectionString);
                    }
                }

                // 0 means the info object was null or the header table was not found.
                return 0;
            }
            catch (Exception er)
            {
                throw new Exception(string.Format("Update: {0}", er.Message));
            }
        }

        /// <summary>
        /// Method que elimina un registro
        /// </summary>
        /// <param name="Id">int que elimina (NumDoc)</param>
        /// <returns>int NumDoc</returns>
        public int Delete(int Id)
        {
            // Deletion is a soft delete that negates NUM_DOC, e.g. record 42 becomes -42. The UUID
            // lookups and flag updates then skip the row because they filter on NUM_DOC>0.
            try
            {
                var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                HeaderTableName = maestra.GetHeaderTableName(BookName);

                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // @@RowCount gives the number of rows the UPDATE touched: 1 for an existing
                    // positive id, 0 when none matches. A second Delete(42) returns 0 because the
                    // row now holds -42. A negative argument matches an already negated row and
                    // turns it positive again.
                    string SQL = string.Format(@"UPDATE {0} SET NUM_DOC= (NUM_DOC * -1) WHERE NUM_DOC = {1};  SELECT @@RowCount", HeaderTableName, Id);

                    // The batch's only scalar is the int from @@RowCount, which is unboxed
                    // directly.
                    return (int)SqlHelper.ExecuteScalar(SQL, ConnectionString);

                }
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Delete: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Metodo que obtiene el identificador del registro con el UUID indicado
        /// </summary>
        /// <param name="UUID">UUID del CFDI</param>
        /// <returns>Identificador del registro, 0 si no esta registrado</returns>
        public int GetIdByUUID(string UUID)
        {
            try
            {
                // A blank or null UUID returns 0 before any lookup, the same result as a UUID that
                // is not registered.
                if (string.IsNullOrWhiteSpace(UUID))
                    return 0;

                var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                HeaderTableName = maestra.GetHeaderTableName(BookName);

                // An empty table name skips the query and also returns 0.
                if (!String.IsNullOrEmpty(HeaderTableName))
                {
                    // Rows removed by Delete (NUM_DOC<=0) are skipped.
                    String consulta = String.Format("select top 1 {0} from {1} where NUM_DOC>0 AND {2}='{3}'; ",
                        "NUM_DOC",
                        HeaderTableName,
                        "UUID",
                        EscapeSqlValue(UUID));

                    // ExecuteScalar gives the first column of the first row, here the NUM_DOC of
                    // the matching record.
                    var result = SqlHelper.ExecuteScalar(consulta, ConnectionString);

                    // Convert.ToInt32 turns a null result into 0. A value it cannot convert, such
                    // as DBNull, throws and is caught here, so a missing record comes back as 0
                    // rather than as an exception.
                    try
                    {
                        return Convert.ToInt32(result);
                    }
                    catch { return 0; }
                }

                    
                
                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetIdByUUID: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Metodo que actualiza el campo organizado
        /// </summary>
        /// <param name="UUID">UUID del CFDI</param>
        /// <returns>Numero de registros afectados</returns>
        public int UpdateFieldOrganized(string UUID)
        {
            try
            {
                // A blank UUID returns 0 without touching the database.
                if (!string.IsNullOrWhiteSpace(UUID))
                {
                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                    HeaderTableName = maestra.GetHeaderTableName(BookName);

                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // Only rows that are not deleted and still unflagged (Organizado null or
                        // 0) change, so the count is of rows newly marked. A first call for a
                        // stored UUID returns 1, and a repeat returns 0.
                        String consulta = String.Format("UPDATE {0} SET {3}=1 WHERE NUM_DOC>0 AND ISNULL({3},0)=0 AND {1}='{2}'", HeaderTableName, "UUID", EscapeSqlValue(UUID), "Organizado");
                        return SqlHelper.ExecuteNonQuery(consulta, ConnectionString);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFieldOrganized: {0}", ex.Message));
            }

        }

        /// <summary>
        /// Metodo que actualiza el campo validado
        /// </summary>
        /// <param name="UUIDList">Lista de UUIDs</param>
        /// <returns>Numero de registros afectados</returns>
        public int UpdateFieldValidated(List<string> UUIDList)
        {
            try
            {
                if (UUIDList != null && UUIDList.Count > 0)
                {
                    // Builds a quoted, comma-separated IN list and skips blank items, e.g. ["a", "
                    // ", "b'c"] gives 'a','b''c'. A comma is added only once the builder already
                    // holds text, so the list never starts with one.
                    var sb = new StringBuilder();
                    foreach (var item in UUIDList)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            if (!string.IsNullOrWhiteSpace(sb.ToString()))
                                sb.Append(",");

                            sb.AppendFormat("'{0}'", EscapeSqlValue(item));

                        }
                    }

                    // If every item was blank, no UPDATE runs and 0 is returned.
                    if (string.IsNullOrWhiteSpace(sb.ToString()))
                        return 0;

                    // The table lookup happens only after a non-empty IN list exists, so an
                    // all-blank input never queries the master data.
                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                    HeaderTableName = maestra.GetHeaderTableName(BookName);


                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // A UUID listed twice matches the same row once. The result counts rows
                        // switched from null or 0 to 1, so rows that were already validated are
                        // not counted.
                        String consulta = String.Format("UPDATE {0} SET {3}=1 WHERE NUM_DOC>0 AND ISNULL({3},0)=0 AND {1} IN ({2})", HeaderTableName, "UUID", sb.ToString(),"Validado");
                        return SqlHelper.ExecuteNonQuery(consulta, ConnectionString);
                    }
                } 

                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFieldValidated: {0}", ex.Message));
            }

        }


        /// <summary>
        /// Marks one invoice's XML as sent by FTP, recording the source and destination paths and
        /// the local time formatted "yyyy-MM-dd HH:mm:ss". Returns the number of rows changed.
        /// </summary>
        public int UpdateFiledFtpXmlSent(string UUID, string SourcePath, string DestPath)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(UUID))
                {
                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                    HeaderTableName = maestra.GetHeaderTableName(BookName);

                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        // The WHERE clause requires FtpXmlEnviado to be null or 0. Only the first
                        // call per UUID writes the paths and time and returns 1; later calls
                        // return 0 and keep the earlier values. A null path is escaped to null and
                        // stored as ''.
                        String consulta = String.Format("UPDATE {0} SET {3}=1, {4}='{5}', {6}='{7}', {8}='{9}' WHERE NUM_DOC>0 AND ISNULL({3},0)=0 AND {1}='{2}'"
                            , HeaderTableName
                            , "UUID"
                            , EscapeSqlValue(UUID)
                            , "FtpXmlEnviado"
                            , "FtpRutaOrigen"
                            , EscapeSqlValue(SourcePath)
                            , "FtpRutaDestino"
                            , EscapeSqlValue(DestPath)
                            , "FtpFechaEnvio"
                            , DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                        return SqlHelper.ExecuteNonQuery(consulta, ConnectionString);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFiledFtpXmlSent: {0}", ex.Message));
            }

        }

        /// <summary>
        /// Same steps as the XML method but for the FtpPdfEnviado flag. The path and send-time
        /// columns are shared between the two methods, so whichever runs later overwrites the paths
        /// and time stored by the other.
        /// </summary>
        public int UpdateFiledFtpPdfSent(string UUID, string SourcePath, string DestPath)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(UUID))
                {
                    var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };
                    // Like the other updates, a missing table name makes the method return 0
                    // without running SQL.
                    HeaderTableName = maestra.GetHeaderTableName(BookName);

                    if (!String.IsNullOrEmpty(HeaderTableName))
                    {
                        String consulta = String.Format("UPDATE {0} SET {3}=1, {4}='{5}', {6}='{7}', {8}='{9}' WHERE NUM_DOC>0 AND ISNULL({3},0)=0 AND {1}='{2}'"
                            , HeaderTableName
                            , "UUID"
                            , EscapeSqlValue(UUID)
                            , "FtpPdfEnviado"
                            , "FtpRutaOrigen"
                            , EscapeSqlValue(SourcePath)
                            , "FtpRutaDestino"
                            , EscapeSqlValue(DestPath)
                            , "FtpFechaEnvio"
                            , DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

                        return SqlHelper.ExecuteNonQuery(consulta, ConnectionString);
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("UpdateFiledFtpPdfSent: {0}", ex.Message));
            }

        }


        /// <summary>
        /// Asks a second database, reached through ValidaNetConnectionString instead of
        /// ConnectionString, which of the given UUIDs appear in its dbImportCFDXML table. Returns
        /// them trimmed and upper-cased, or null when the input has no usable UUID or nothing
        /// matches; it never returns an empty list.
        /// </summary>
        public List<string> GetValidatedUUIDs(List<string> UUIDList, string ValidaNetConnectionString)
        {
            try
            {
                if (UUIDList != null && UUIDList.Count > 0)
                {
                    // Same IN-list building as UpdateFieldValidated, with blank items skipped and
                    // each quote doubled.
                    var sb1 = new StringBuilder();
                    foreach (var item in UUIDList)
                    {
                        if (!string.IsNullOrWhiteSpace(item))
                        {
                            if (!string.IsNullOrWhiteSpace(sb1.ToString()))
                                sb1.Append(",");

                            sb1.AppendFormat("'{0}'", EscapeSqlValue(item));

                        }
                    }

                    if (string.IsNullOrWhiteSpace(sb1.ToString()))
                        return null;

                    //Validanet
                    var sb = new StringBuilder();
                    // The temporary table lets the batch always end in a SELECT with a UUID
                    // column. The INSERT runs only if INFORMATION_SCHEMA lists dbImportCFDXML;
                    // when it does not, the SELECT returns no rows and the method returns null.
                    sb.AppendLine("CREATE TABLE #TMPUUID(UUID NVARCHAR(50))");
                    sb.AppendLine("IF (SELECT TOP 1 1  FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'dbImportCFDXML') IS NOT NULL BEGIN");
                    // GROUP BY yields each matching UUID once, however many rows hold it.
                    sb.AppendFormat("INSERT INTO #TMPUUID(UUID) (SELECT UUID FROM dbImportCFDXML WHERE UUID IN ({0}) GROUP BY UUID)",sb1.ToString());
                    sb.AppendLine("END");
                    sb.AppendLine("SELECT UUID FROM #TMPUUID");
                    sb.AppendLine("DROP TABLE #TMPUUID");

                    // Writes the full batch text to the console before running it.
                    Console.WriteLine(sb.ToString());
                    // The temporary table exists only in the session of this one call and is
                    // dropped by the batch itself.
                    DataTable rs = SqlHelper.ExecuteDatatable(sb.ToString(), ValidaNetConnectionString);

                    if (rs != null && rs.Rows.Count > 0)
                    {
                        var list = new List<string>();

                        foreach (DataRow row in rs.Rows)
                        {
                            // Values are trimmed and upper-cased, e.g. " abc-1 " becomes "ABC-1",
                            // so they may differ in case from the strings passed in.
                            string uuid = row["UUID"].ToString().Trim().ToUpper();
                            if (!string.IsNullOrWhiteSpace(uuid))
                                list.Add(uuid);
                        }

                        return list;
                    }

                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetValidatedUUIDs: {0}", ex.Message));
            }

        }

        /// <summary>
        /// Returns FHA_ALTA of the newest row that is not deleted. Unlike the other methods, it
        /// throws instead of returning a default when the book's table is missing or holds no
        /// positive-NUM_DOC row.
        /// </summary>
        public DateTime GetLastInsertionDate()
        {
            try
            {
                var maestra = new CLS_MAESTRA { ConnectionString = ConnectionString };

                // This local variable shadows the field, so this method leaves the shared
                // HeaderTableName unchanged.
                var HeaderTableName   = maestra.GetHeaderTableName(BookName);

                if (string.IsNullOrWhiteSpace(HeaderTableName))
                    throw new Exception(string.Format("No existe el book: {0}",BookName));

                var sql = string.Format("SELECT TOP 1 FHA_ALTA FROM {0} WHERE NUM_DOC>0 ORDER BY FHA_ALTA DESC", HeaderTableName);

                var result = SqlHelper.ExecuteScalar(sql, ConnectionString);

                // Both null and DBNull count as having no date and lead to the exception below.
                if (result != null && result != System.DBNull.Value)
                    return Convert.ToDateTime(result);

                throw new Exception("No hay registro de la última inserción");
            }
            catch (Exception ex)
            {
                // The messages from the two throws above get this prefix as well.
                throw new Exception(string.Format("GetLastInsertionDate: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Escapa las comillas simples de un valor que se inserta en una cadena SQL
        /// </summary>
        /// <param name="value">Valor a escapar</param>
        /// <returns>Valor escapado</returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote, e.g. a'b becomes a''b, so the value stays inside its
            // quoted SQL literal. Null passes through, and String.Format renders it as an empty
            // string.
            return value == null ? null : value.Replace("'", "''");
        }


        #endregion Operaciones
    }
}
