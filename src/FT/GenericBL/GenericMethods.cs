/*
 * Pledge helpers: they read pledge details from the admin database, encrypt with AES through
 * ConfigManager, turn a JSON scrip list into an XML string and sign data with an RSA certificate
 * file. Failures are logged through ErrorLog and come back as an empty DataSet or an empty string
 * rather than as exceptions, so callers must treat an empty result as a failure.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Newtonsoft.Json.Linq;

namespace FT.GenericBL
{
    public class GenericMethods
    {
        /// <summary>
        /// On failure the DataSet has no tables, so check Tables.Count before reading Tables[0].
        /// </summary>
        public static DataSet GetPledgeDetails()
        {
            DataSet dsPledgeDetails = new DataSet();
            try
            {
                Database dbWAdmin = DatabaseFactory.CreateDatabase(GenericConfigManager.WEBADMIN_CONN_STRING);
                dsPledgeDetails = dbWAdmin.ExecuteDataSet("stp_WAGetPledgeDetails");
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("GenericMethods", "GetPledgeDetails", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return dsPledgeDetails;
        }

        public static string AESEncryptData(string strPlainText, string strKey)
        {
            return ConfigManager.AESEncodeDecode(strPlainText, 'E', strKey);
        }

        /// <summary>
        /// One scrip {"sISINCode":"X","nPledgedReqQuantity":7,…} gives &lt;?xml
        /// version="1.0"?&gt;&lt;ScripDetails&gt;&lt;Scrip ISIN="X" Qty="7" …
        /// /&gt;&lt;/ScripDetails&gt;; numeric JSON values are cast to their text.
        /// </summary>
        public static string CreatePledgeReqDetailsXML(JArray arrScripDetails)
        {
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                XmlNode xmlDeclareNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
                xmlDoc.AppendChild(xmlDeclareNode);
                XmlNode xmlNodeRoot = xmlDoc.CreateNode(XmlNodeType.Element, "ScripDetails", string.Empty);
                foreach (JToken objScrip in arrScripDetails)
                {
                    XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, "Scrip", string.Empty);
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "ISIN", (string)objScrip["sISINCode"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "Qty", (string)objScrip["nPledgedReqQuantity"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "ISINName", (string)objScrip["sScripName"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "DPPledgeQuantity", (string)objScrip["DPPledgeQuantity"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "DPPOOLPledgeQuantity", (string)objScrip["DPPOOLPledgeQuantity"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "HairCutPercentage", (string)objScrip["HairCutPercentage"]));
                    node.Attributes.Append(FT.TradingBL.CommonMethods.CreateXmlAttribute(xmlDoc, "CollateralPrice", (string)objScrip["CollateralPrice"]));
                    xmlNodeRoot.AppendChild(node);
                }
                // The root is appended after the loop, so an empty array still gives an empty
                // ScripDetails root; an error anywhere gives an empty string instead.
                xmlDoc.AppendChild(xmlNodeRoot);
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("GenericMethods", "CreatePledgeReqDetailsXML", ex.Message);
                return string.Empty;
            }
            return xmlDoc.InnerXml;
        }

        public static string DigitalSign(string strCertFile, string strCertPassword, string strData)
        {
            try
            {
                // A relative name resolves under the application base directory, while an absolute
                // path passes through Path.Combine unchanged.
                string strCertPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strCertFile);
                // The file must carry a private key, as a PFX does; otherwise GetRSAPrivateKey
                // gives null, and the exception from the signing call ends in an empty result.
                using (X509Certificate2 objCert = new X509Certificate2(strCertPath, strCertPassword))
                using (RSA objRsa = objCert.GetRSAPrivateKey())
                {
                    // Signs the UTF-8 bytes with SHA-256 and PKCS#1 v1.5 padding; a 2048-bit key
                    // gives 256 signature bytes, which are 344 Base64 characters.
                    byte[] arrSignature = objRsa.SignData(Encoding.UTF8.GetBytes(strData), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    return Convert.ToBase64String(arrSignature);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("GenericMethods", "DigitalSign", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return string.Empty;
        }
    }
}
