/*
 * Reads pledge, depository, certificate and retry settings from appSettings, one static property
 * per key, and offers one AES routine that both encrypts and decrypts. The properties hold no
 * state of their own. The string properties give null for a missing key, and the integer one gives
 * 0. AESEncodeDecode derives both key and IV from the same phrase, so either direction needs only
 * that phrase. It logs any failure through ErrorLog and returns an empty string instead of
 * throwing.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace FT.GenericBL
{
    public class ConfigManager
    {
        public static string APP_PLEDGE_DISCLAIMER
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["APP_PLEDGE_DISCLAIMER"]); }
        }

        public static string PLEDGE_DISCLAIMER_PAGE
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["PLEDGE_DISCLAIMER_PAGE"]); }
        }

        public static string WAVE_API_KEY
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["WAVE_API_KEY"]); }
        }

        /// <summary>
        /// Convert.ToInt32 gives 0 for a missing key but throws FormatException on text that is not
        /// an integer, such as "30d".
        /// </summary>
        public static int PLEDGE_CDSL_EXPIRY_DAYS
        {
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["PLEDGE_CDSL_EXPIRY_DAYS"]); }
        }

        public static string PLEDGE_CDSL_ENCDECR_KEY
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["PLEDGE_CDSL_ENCDECR_KEY"]); }
        }

        public static string PLEDGE_REQUEST_NEWNETNET_URL
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["PLEDGE_REQUEST_NEWNETNET_URL"]); }
        }

        /// <summary>
        /// This is text, not a number, like the interval below, so the caller has to parse it.
        /// </summary>
        public static string PLEDGE_RESP_RETRY_TRIES
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["PLEDGE_RESP_RETRY_TRIES"]); }
        }

        public static string PLEDGE_RESP_RETRY_INTERVAL_MS
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["PLEDGE_RESP_RETRY_INTERVAL_MS"]); }
        }

        public static string SSL_CERT_NAME
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["SSL_CERT_NAME"]); }
        }

        public static string SSL_CERT_PWD
        {
            get { return Convert.ToString(ConfigurationManager.AppSettings["SSL_CERT_PWD"]); }
        }

        public static string AESEncodeDecode(string strText, char chMode, string strKey)
        {
            try
            {
                using (Aes objAes = Aes.Create())
                using (SHA256 objSha = SHA256.Create())
                using (MD5 objMd5 = MD5.Create())
                {
                    objAes.Mode = CipherMode.CBC;
                    objAes.Padding = PaddingMode.PKCS7;
                    // SHA-256 always yields 32 bytes, so a phrase of any length becomes an AES-256
                    // key.
                    objAes.Key = objSha.ComputeHash(Encoding.UTF8.GetBytes(strKey));
                    // MD5 yields 16 bytes, which is the AES block size an IV needs.
                    objAes.IV = objMd5.ComputeHash(Encoding.UTF8.GetBytes(strKey));
                    if (chMode == 'E')
                    {
                        byte[] arrPlain = Encoding.UTF8.GetBytes(strText);
                        using (ICryptoTransform objEncryptor = objAes.CreateEncryptor())
                        {
                            // PKCS7 fills the data to whole 16-byte blocks: 5 UTF-8 bytes encrypt
                            // to 16 bytes and 24 Base64 characters, and exactly 16 bytes encrypt
                            // to 32 bytes and 44 characters.
                            return Convert.ToBase64String(objEncryptor.TransformFinalBlock(arrPlain, 0, arrPlain.Length));
                        }
                    }
                    else if (chMode == 'D')
                    {
                        byte[] arrCipher = Convert.FromBase64String(strText);
                        using (ICryptoTransform objDecryptor = objAes.CreateDecryptor())
                        {
                            return Encoding.UTF8.GetString(objDecryptor.TransformFinalBlock(arrCipher, 0, arrCipher.Length));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("ConfigManager", "AESEncodeDecode", ex.Message);
            }
            // Any mode other than 'E' or 'D' also reaches this line, so an empty result can mean a
            // failure, an unknown mode or decrypted text that is empty.
            return string.Empty;
        }
    }
}
