using System;
using System.Threading;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Lo que un proceso en segundo plano informa: el paso (StepCustom), un texto, el error o un objeto.
    /// </summary>
    public class CLS_BackgroundResponseInfo
    {
        public string StepCustom { get; set; }
        public string StrValue { get; set; }
        public string MssgError { get; set; }
        public object Obj { get; set; }
    }

    public class CLS_BackgroundResponse : EventArgs
    {
        public CLS_BackgroundResponseInfo Response { get; private set; }

        public CLS_BackgroundResponse(CLS_BackgroundResponseInfo p_Response)
        {
            Response = p_Response;
        }
    }

    /// <summary>
    /// Corre un hilo y entrega sus avisos (GralCallBack) en el hilo que creo el objeto, el de la forma.
    /// </summary>
    public class CLS_BackgroundCallBack
    {
        private readonly SynchronizationContext m_Context = SynchronizationContext.Current;

        public Thread ThreadToRun { get; private set; }
        public event EventHandler<CLS_BackgroundResponse> GralCallBack;

        public void RunMethod(Thread p_Thread)
        {
            ThreadToRun = p_Thread;
            ThreadToRun.IsBackground = true;
            ThreadToRun.Start();
        }

        public void FireEvent(CLS_BackgroundResponseInfo p_Response)
        {
            var l_Args = new CLS_BackgroundResponse(p_Response);
            if (m_Context != null)
                m_Context.Post(l_State => GralCallBack?.Invoke(this, l_Args), null);
            else
                GralCallBack?.Invoke(this, l_Args);
        }
    }
}
