/*
 * Encodes text as Base64 of its UTF-8 bytes. This is a reversible encoding and uses no key.
 */
using System;
using System.Text;

namespace Jalrono.Common.Helper
{
    public static class EncryptDecrypt
    {
        public static string Base64EncodingMethod(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
