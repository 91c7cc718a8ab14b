using System.Threading;
using InvoiceOrganizerCore.BusinessLayer.Processes;

namespace CorreosOutLook.Forms
{
    /// <summary>
    /// Organización por RFC de los comprobantes descargados, con la configuración guardada: la
    /// ventana de xIOP110010 con el proceso del organizador.
    /// </summary>
    public class xIOP120010 : xIOP110010
    {
        public xIOP120010()
        {
            this.DescripcionFormulario = "Organiza por RFC los comprobantes descargados (XML, PDF) en el directorio de salida";
            this.Name = "xIOP120010";
            this.Text = "Organizador de comprobantes";
        }

        protected override Thread CreateProcess()
        {
            return new Thread(() => CLS_InvoiceOrganizer.Organize(Callback, Configs));
        }

        protected override int StepIcon => 1;
        protected override string StepText => "Organizando";
    }
}
