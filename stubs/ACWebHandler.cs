// Stand-in for the control server's web handler: answers GetCompaniesByID from a data file.
#:package System.Runtime.Serialization.Formatters@10.0.15
#:property EnableUnsafeBinaryFormatterSerialization=true
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://*:" + args[1] + "/");
listener.Start();
while (true)
{
    HttpListenerContext context = listener.GetContext();
    byte[] cipherBytes = Convert.FromBase64String(context.Request.QueryString["u"].Replace(" ", "+"));
    Rfc2898DeriveBytes keyBytes = new Rfc2898DeriveBytes("<encryption-password>", Encoding.UTF8.GetBytes("<encryption-salt>"));
    Aes aes = Aes.Create();
    aes.Key = keyBytes.GetBytes(32);
    aes.IV = keyBytes.GetBytes(16);
    string login = Encoding.UTF8.GetString(aes.DecryptCbc(cipherBytes, aes.IV));
    Dictionary<string, string> companies = new Dictionary<string, string>();
    foreach (string line in File.ReadAllLines(args[0]))
    {
        string[] fields = line.Split('\t');
        if (fields[0] == login)
        {
            companies[fields[1]] = fields[2];
        }
    }
    MemoryStream ms = new MemoryStream();
    new BinaryFormatter().Serialize(ms, companies);
    context.Response.Close(Encoding.ASCII.GetBytes(Convert.ToBase64String(ms.ToArray())), false);
}
