/*
 * Plain data holder for one invoice's issuer and receiver, series, folio, type, total, dates and
 * UUID, with no logic of its own.
 */
using System;

namespace InvoiceOrganizerCore.EntityObjects
{
    public class CLS_Cfdi_Info
    {
        public string RfcEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RfcReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string TipoComprobante { get; set; }
        /// <summary>
        /// Decimal here, unlike the float Total in CLS_IOBitacora_Info, so copying between them
        /// needs an explicit cast.
        /// </summary>
        public decimal Total { get; set; }
        public DateTime FechaEmision { get; set; }
        public DateTime FechaTimbrado { get; set; }
        public string UUID { get; set; }
    }
}
