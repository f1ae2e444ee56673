using System;

namespace LORVAVEX.PROCNASA.GLOBAL
{
    /// <summary>
    /// Usuario que trabaja en la sesion: sus iniciales son el usuario del sistema operativo.
    /// </summary>
    public static class gUsuario
    {
        public static string Iniciales { get; set; } = Environment.UserName;
    }
}
