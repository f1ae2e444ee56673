namespace AuditaNETCalmera
{
    /// <summary>
    /// Forma de espera que se muestra mientras corre la verificacion de estructuras.
    /// </summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
    }
}
