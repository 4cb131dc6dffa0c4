// Stand-in for the photo gallery's sign-in service: an HTTP server on 127.0.0.1 that answers the
// login2 request with "success" when its username and password are one of the accounts given
// at its start, and with "failed" otherwise. The program reaches it as its HTTP proxy, so the
// request line holds the gallery's absolute address.
// Start: dotnet run --project stubs/SignInService -- PORT NAME:PASSWORD ...
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;

namespace SignInService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("sign-in service on 127.0.0.1:" + args[0]);
            Serve(listener, args.Skip(1).ToArray());
        }

        // answers one request a connection, until the listener stops
        public static void Serve(TcpListener listener, string[] strAccounts)
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                using NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream);
                string[] strRequest = reader.ReadLine().Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                Uri uri = new Uri(new Uri("http://127.0.0.1/"), strRequest[1]);
                var query = HttpUtility.ParseQueryString(uri.Query);
                string strStatus = "404 Not Found";
                string strBody = "not found";
                if (strRequest[0] == "GET" && uri.AbsolutePath.EndsWith("/login2/"))
                {
                    strStatus = "200 OK";
                    strBody = strAccounts.Contains(query["username"] + ":" + query["password"]) ? "success" : "failed";
                }
                StreamWriter writer = new StreamWriter(stream);
                writer.Write("HTTP/1.1 " + strStatus + "\r\nContent-Type: text/plain\r\nContent-Length: " + strBody.Length + "\r\nConnection: close\r\n\r\n" + strBody);
                writer.Flush();
            }
        }
    }
}
