using System;
using System.Text;

namespace Encoding2
{
    /// <summary>Encodes a serial number for use as a URL or clipboard value.</summary>
    internal static class TextEncoder
    {
        internal static string Encrypt(string text)
        {
            return text == null ? null : Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(text)));
        }
    }
}
