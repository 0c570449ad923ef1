/*
 * Decrypts Base64 Triple DES text under a key derived from a phrase, the reverse of the tests'
 * EncryptTDES, and builds XML attributes with a value already set.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using FT.GenericBL;

namespace FT.TradingBL
{
    public class CommonMethods
    {
        public static string DecryptTDES(string strCipherText, string strKey)
        {
            try
            {
                using (TripleDES objTDES = TripleDES.Create())
                using (MD5 objMd5 = MD5.Create())
                {
                    // MD5's 16 bytes make a two-key Triple DES key, with its first 8 bytes reused
                    // as the third key.
                    objTDES.Key = objMd5.ComputeHash(Encoding.UTF8.GetBytes(strKey));
                    // ECB uses no IV, so only the phrase has to match the encrypting side.
                    objTDES.Mode = CipherMode.ECB;
                    objTDES.Padding = PaddingMode.PKCS7;
                    byte[] arrCipher = Convert.FromBase64String(strCipherText);
                    using (ICryptoTransform objDecryptor = objTDES.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(objDecryptor.TransformFinalBlock(arrCipher, 0, arrCipher.Length));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("CommonMethods", "DecryptTDES", ex.Message);
            }
            // Bad Base64, a wrong phrase or bad padding are logged and give an empty string.
            return string.Empty;
        }

        public static XmlAttribute CreateXmlAttribute(XmlDocument xmlDoc, string strName, string strValue)
        {
            XmlAttribute xmlAttrib = xmlDoc.CreateAttribute(strName);
            xmlAttrib.Value = strValue;
            return xmlAttrib;
        }
    }
}
