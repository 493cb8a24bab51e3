// Stand-in for the GIF hosting service the game uploads to (through WWW): a small HTTP service on this machine
// (127.0.0.1, a free port) that stores each uploaded file's "file" part in a folder and answers with its id as
// {"data":{"id":"..."}}. The host starts it and points WWW.baseAddress at it.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class GifUploadService
{
    static HttpListener listener;

    static string folder;

    /// <summary>Starts the service (once) and returns its address.</summary>
    public static string Start(string folder)
    {
        if (listener != null) return Address;
        GifUploadService.folder = folder;
        Directory.CreateDirectory(folder);
        for (int attempt = 0; listener == null; attempt++)
        {
            // A free port can be taken by another process before it is bound: then try another.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/";
            var candidate = new HttpListener();
            candidate.Prefixes.Add(Address);
            try { candidate.Start(); listener = candidate; }
            catch (HttpListenerException) when (attempt < 10) { }
        }
        new Thread(Serve) { IsBackground = true }.Start();
        return Address;
    }

    public static string Address { get; private set; }

    static void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            string id = Guid.NewGuid().ToString("N").Substring(0, 12);
            File.WriteAllBytes(Path.Combine(folder, id + ".gif"), FilePart(body.ToArray(), context.Request.ContentType));
            byte[] answer = Encoding.UTF8.GetBytes("{\"data\":{\"id\":\"" + id + "\"}}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    /// <summary>The bytes of the multipart part named "file" (the whole body if there is none).</summary>
    static byte[] FilePart(byte[] body, string contentType)
    {
        int b = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.Ordinal);
        if (b < 0) return body;
        string boundary = "--" + contentType.Substring(b + 9).Trim('"');
        string text = Encoding.Latin1.GetString(body);
        foreach (string part in text.Split(boundary))
        {
            int headerEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (headerEnd < 0 || !part.Substring(0, headerEnd).Replace("\"", "").Contains("name=file;")) continue;
            string content = part.Substring(headerEnd + 4);
            if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
            return Encoding.Latin1.GetBytes(content);
        }
        return body;
    }
}
