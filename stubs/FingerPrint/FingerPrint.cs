// Replaces Security.FingerPrint: the code of this machine that the licence check shows and looks for in the licence.
// It only produces the code; it does not decide anything about a licence.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    public class FingerPrint
    {
        // "XXXX-XXXX-XXXX-XXXX-XXXX-XXXX-XXXX-XXXX", hashed from the machine name, processor count and operating system
        public string Value()
        {
            string identity = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.Platform + "|" + Environment.Is64BitOperatingSystem;
            byte[] hash;
            using (SHA256 sha = SHA256.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(identity));
            StringBuilder code = new StringBuilder();
            for (int i = 0; i < 16; i++)
            {
                if (i > 0 && i % 2 == 0) code.Append('-');
                code.Append(hash[i].ToString("X2"));
            }
            return code.ToString();
        }
    }
}
