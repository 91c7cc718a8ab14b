// Stand-in for the maker's background-task classes (NASA.PROCNASA.BackgroundTask): runs a
// process on its own thread and hands each of its events to the thread that created the callback.
using System;
using System.Threading;

namespace NASA.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Datos de un evento de un proceso en segundo plano.
    /// </summary>
    public class CLS_BackgroundResponseInfo
    {
        public string StepCustom { get; set; }
        public int IntValue { get; set; }
        public string StrValue { get; set; }
        public string MssgGral { get; set; }
        public object Obj { get; set; }
    }

    public class CLS_BackgroundResponse : EventArgs
    {
        public CLS_BackgroundResponseInfo Response { get; private set; }

        public CLS_BackgroundResponse(CLS_BackgroundResponseInfo Response)
        {
            this.Response = Response;
        }
    }

    /// <summary>
    /// Ejecuta un hilo y entrega sus eventos en el hilo que creó el objeto (el hilo de la interfaz).
    /// </summary>
    public class CLS_BackgroundCallBack
    {
        private readonly SynchronizationContext m_Context = SynchronizationContext.Current;

        public event EventHandler<CLS_BackgroundResponse> GralCallBack;

        public Thread ThreadToRun { get; private set; }

        public bool CancellationPending { get; private set; }

        public void RunMethod(Thread Method)
        {
            ThreadToRun = Method;
            CancellationPending = false;
            Method.IsBackground = true;
            Method.Start();
        }

        public void CancelTask()
        {
            CancellationPending = true;
        }

        /// <summary>
        /// Lanza el evento en el hilo creador y espera a que termine de atenderse.
        /// </summary>
        public void FireEvent(CLS_BackgroundResponseInfo Info)
        {
            var args = new CLS_BackgroundResponse(Info);
            if (m_Context != null && SynchronizationContext.Current != m_Context)
                m_Context.Send(_ => GralCallBack?.Invoke(this, args), null);
            else
                GralCallBack?.Invoke(this, args);
        }
    }
}
