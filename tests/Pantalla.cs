using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AuditaNETCalmera.Tests
{
    /// <summary>
    /// Las formas de las pruebas corren en un solo hilo STA. Los mensajes (MessageBox) que aparecen
    /// se contestan con las respuestas en cola (Sí/Aceptar cuando no hay) y su texto queda en Mensajes;
    /// los dialogos de archivo y de carpeta escogen la ruta en cola (sin ruta, se cancelan).
    /// </summary>
    public static class Pantalla
    {
        private static readonly BlockingCollection<Action> s_Cola = new BlockingCollection<Action>();
        public static readonly List<string> Mensajes = new List<string>();
        public static readonly Queue<DialogResult> Respuestas = new Queue<DialogResult>();
        public static readonly Queue<string> Rutas = new Queue<string>();
        /// <summary>Lo que la prueba hace con cada forma modal del programa que se abre (leerla, cerrarla).</summary>
        public static Action<Form> AlMostrar;
        private static readonly HashSet<Form> s_Atendidas = new HashSet<Form>();
        private static System.Windows.Forms.Timer s_Contestador;

        static Pantalla()
        {
            var l_Hilo = new Thread(() =>
            {
                // El hilo no hereda el contexto del ejecutor de pruebas: los avisos de los procesos
                // en segundo plano vuelven a este hilo, como en el programa.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var l_Accion in s_Cola.GetConsumingEnumerable()) l_Accion();
            }) { IsBackground = true };
            l_Hilo.SetApartmentState(ApartmentState.STA);
            l_Hilo.Start();
        }

        /// <summary>Cada prueba empieza sin mensajes, respuestas, rutas ni manejo de formas pendientes.</summary>
        public static void Limpiar()
        {
            Mensajes.Clear();
            Respuestas.Clear();
            Rutas.Clear();
            AlMostrar = null;
        }

        /// <summary>Corre la accion en el hilo de las formas y espera a que termine.</summary>
        public static void Correr(Action p_Accion)
        {
            Exception l_Error = null;
            using (var l_Fin = new ManualResetEventSlim())
            {
                s_Cola.Add(() =>
                {
                    try
                    {
                        if (s_Contestador == null)
                        {
                            s_Contestador = new System.Windows.Forms.Timer { Interval = 100 };
                            s_Contestador.Tick += (s, e) => Contestar();
                            s_Contestador.Start();
                        }
                        p_Accion();
                    }
                    catch (Exception ex) { l_Error = ex; }
                    finally { l_Fin.Set(); }
                });
                l_Fin.Wait();
            }
            if (l_Error != null) throw new Exception(l_Error.Message, l_Error);
        }

        private static void Contestar()
        {
            foreach (Form l_Forma in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
            {
                Mensajes.Add((string)l_Forma.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_Forma));
                l_Forma.DialogResult = Respuestas.Count > 0 ? Respuestas.Dequeue() : DialogResult.Yes;
            }
            foreach (Form l_Forma in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Namespace.StartsWith("AuditaNETCalmera")).ToList())
                if (s_Atendidas.Add(l_Forma) && AlMostrar != null)
                    AlMostrar(l_Forma);
            const BindingFlags l_Privado = BindingFlags.NonPublic | BindingFlags.Instance;
            foreach (Form l_Forma in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
            {
                object l_Dialogo = l_Forma.GetType().GetField("owner", l_Privado).GetValue(l_Forma);
                if (Rutas.Count == 0)
                    l_Forma.DialogResult = DialogResult.Cancel;
                else if (l_Dialogo is FileDialog)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", l_Privado).GetValue(l_Dialogo)).Text = Rutas.Dequeue();
                    ((Button)typeof(FileDialog).GetField("openSaveButton", l_Privado).GetValue(l_Dialogo)).PerformClick();
                }
                else
                {
                    ((FolderBrowserDialog)l_Dialogo).SelectedPath = Rutas.Dequeue();
                    l_Forma.DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>Atiende los eventos de la forma hasta que la condicion se cumple.</summary>
        public static void Esperar(Func<bool> p_Condicion, int p_Milisegundos = 30000)
        {
            var l_Limite = DateTime.Now.AddMilliseconds(p_Milisegundos);
            while (!p_Condicion())
            {
                if (DateTime.Now > l_Limite) throw new TimeoutException("La forma no terminó a tiempo. Mensajes: " + string.Join(" / ", Mensajes));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Un campo privado de una forma (sus controles).</summary>
        public static T Campo<T>(object p_Objeto, string p_Nombre)
        {
            for (var l_Tipo = p_Objeto.GetType(); l_Tipo != null; l_Tipo = l_Tipo.BaseType)
            {
                var l_Campo = l_Tipo.GetField(p_Nombre, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (l_Campo != null) return (T)l_Campo.GetValue(p_Objeto);
            }
            throw new MissingFieldException(p_Objeto.GetType().Name, p_Nombre);
        }
    }
}
