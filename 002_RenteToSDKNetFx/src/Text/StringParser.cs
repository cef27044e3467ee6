/*
 * Splits an email address at its first '@', returning the whole input when there is no '@'.
 */
using System;

namespace RenteTo.SDK.NetFx.Text
{
    public class StringParser
    {
        public static string GetEmailDomain(string email)
        {
            var atPos = email.IndexOf('@');
            // A trailing '@' also returns the input unchanged, e.g. "user@" stays "user@".
            if (atPos == -1 || atPos >= email.Length - 1) return email;
            return email.Substring(atPos + 1);
        }

        public static string GetEmailUser(string email)
        {
            var atPos = email.IndexOf('@');
            // "@host" yields an empty user part.
            if (atPos == -1) return email;
            return email.Substring(0, atPos);
        }
    }
}
