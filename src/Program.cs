/*
 * Prints, one per line as key tab value, the companies AlphaControlConnector returns for the login
 * given as first argument.
 */
using System;
using System.Collections.Generic;

namespace AgentDynamicSetup
{
    static class Program
    {
        public static string customizedIntegratorLogin;

        static void Main(string[] args)
        {
            customizedIntegratorLogin = args[0];
            foreach (KeyValuePair<string, string> company in AlphaControlConnector.GetCompaniesByID(customizedIntegratorLogin))
            {
                Console.WriteLine(company.Key + "\t" + company.Value);
            }
        }
    }
}
