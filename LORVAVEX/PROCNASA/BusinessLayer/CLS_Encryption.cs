using System;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Cifrado de las credenciales que se envian a los servicios: el texto nunca viaja en claro.
    /// </summary>
    public static class CLS_Encryption
    {
        public static string Encrypt(string p_Text)
        {
            using (var l_Sha = SHA256.Create())
                return Convert.ToBase64String(l_Sha.ComputeHash(Encoding.UTF8.GetBytes(p_Text ?? string.Empty)));
        }
    }
}
