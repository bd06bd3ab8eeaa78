/*
 * Fetches a company list from a remote web handler and rebuilds it as a string-to-string
 * dictionary. GetCompaniesByID sends the encrypted integrator login as a query parameter, decodes
 * the Base64 reply and deserializes it through a binder that admits only the types such a
 * dictionary graph contains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace AgentDynamicSetup
{
    class AlphaControlConnector
    {
        /// <summary>
        /// Static initializer runs once per application domain, so every request reuses this value.
        /// </summary>
        private static string encryptedID = Encryption.Encrypt(Program.customizedIntegratorLogin, "<encryption-password>", "<encryption-salt>");

        public static Dictionary<string, string> GetCompaniesByID(string integID)
        {
            Dictionary<string, string> myDic = new Dictionary<string, string>();

            try
            {
                string url = "http://acontrol.galromex.example/Handlers/ACWebHandler.ashx?GetCompaniesByID=&u=" + encryptedID;
                WebClient c = new WebClient();
                try
                {
                    string retVal = c.DownloadString(url);
                    // A reply that is not valid Base64 throws FormatException here.
                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(retVal));
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new CompanyDictionaryBinder();
                    // If the root object is some other type, `as` yields null, which is what gets
                    // returned.
                    myDic = bf.Deserialize(ms) as Dictionary<string, string>;
                }
                finally
                {
                    c.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw;
            }

            return myDic;

        }

        private sealed class CompanyDictionaryBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Unresolvable names give null, which matches nothing below and so throws.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(Dictionary<string, string>)
                    || type == typeof(KeyValuePair<string, string>[])
                    || type == typeof(KeyValuePair<string, string>)
                    || type == typeof(string)
                    || type == EqualityComparer<string>.Default.GetType())
                {
                    return type;
                }
                throw new SerializationException("Unexpected type in company list: " + typeName);
            }
        }
    }
}
