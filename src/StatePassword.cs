using System;
using System.Security.Cryptography;
using System.Text;

namespace PrinoVex.MailMigration
{
    /// <summary>
    /// The passwords that the state files keep (SerializeFilterObject, SerializeDominoDataClass):
    /// protected for the Windows user (DPAPI), not in the clear.
    /// </summary>
    static class StatePassword
    {
        //-----------------------------------------------------------------
        // Method Name : protect()
        // Return Type : the password protected for the Windows user, as base64
        //-----------------------------------------------------------------
        internal static string protect(string p_strPassword)
        {
            if (p_strPassword == null)
                return null;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(p_strPassword), null, DataProtectionScope.CurrentUser));
        }

        //-----------------------------------------------------------------
        // Method Name : unprotect()
        // Description : a state file written before the passwords were protected holds the password itself
        //-----------------------------------------------------------------
        internal static string unprotect(string p_strStored)
        {
            if (p_strStored == null)
                return null;
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(p_strStored), null, DataProtectionScope.CurrentUser));
            }
            catch (FormatException)
            {
                return p_strStored;
            }
            catch (CryptographicException)
            {
                return p_strStored;
            }
        }
    }
}
