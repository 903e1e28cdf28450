// Stand-in for the EEA locator web service that GdprManager asks: a tiny HTTP server on 127.0.0.1
// that answers every GET, proxied or direct, with {"in_eea": true} or false, as it was started.
// Usage: EeaServer PORT true|false
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class EeaServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), bool.Parse(args[1]));
        Console.WriteLine("EEA locator stand-in on 127.0.0.1:" + args[0]);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }

    public static TcpListener Start(int port, bool inEea)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                using (TcpClient client = await listener.AcceptTcpClientAsync())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(await reader.ReadLineAsync())) { }
                    string body = "{\"in_eea\": " + (inEea ? "true" : "false") + "}";
                    byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: "
                        + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                    await stream.WriteAsync(answer, 0, answer.Length);
                }
            }
        });
        return listener;
    }
}
