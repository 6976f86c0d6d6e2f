// Stand-in for the cross-promotion server that AdsManager.LoadMyCrossPromotionAds posts to. On 127.0.0.1 at the port
// it is given, POST /ads.php with the form fields package and platform answers the JSON that AdsManager reads, naming
// the game it is told to promote, with links to blank placeholder PNG images that it serves itself, each of its own
// size (/WIDTHxHEIGHT.png). Start: dotnet run --project stubs/PromoServer -- PORT PACKAGE
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

public static class PromoServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args[1]);
        Console.WriteLine("Promoting " + args[1] + " at http://127.0.0.1:" + args[0] + "/ads.php");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string promotedPackage)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    Answer(listener.GetContext(), "http://127.0.0.1:" + port + "/", promotedPackage);
                }
                catch (HttpListenerException)
                {
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string site, string promotedPackage)
    {
        var request = context.Request;
        var size = Regex.Match(request.Url.AbsolutePath, @"^/(\d{1,4})x(\d{1,4})\.png$");
        byte[] body = null;
        if (request.Url.AbsolutePath == "/ads.php" && request.HttpMethod == "POST")
        {
            var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
            if (form["package"] != null && form["platform"] != null)
            {
                context.Response.ContentType = "application/json";
                body = JsonSerializer.SerializeToUtf8Bytes(new
                {
                    packageName = promotedPackage,
                    mainMenuAdLink = site + "800x480.png",
                    subMenuHorozontalAdLink = site + "600x100.png",
                    subMenuVerticalAdLink = site + "100x600.png",
                    popUpMenuAdLink = site + "400x400.png",
                    quitMenuAdLink = site + "500x300.png"
                });
            }
        }
        else if (size.Success && request.HttpMethod == "GET")
        {
            context.Response.ContentType = "image/png";
            body = BlankPng(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value));
        }
        context.Response.StatusCode = body == null ? 404 : 200;
        context.Response.OutputStream.Write(body ?? new byte[0]);
        context.Response.Close();
    }

    /// <summary>A white RGB image of that size.</summary>
    static byte[] BlankPng(int width, int height)
    {
        var pixels = new MemoryStream();
        using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal))
        {
            var row = new byte[1 + width * 3];
            Array.Fill(row, (byte)255, 1, width * 3);
            for (int y = 0; y < height; y++)
            {
                zlib.Write(row);
            }
        }
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var header = new byte[13];
        BigEndian(header, 0, (uint)width);
        BigEndian(header, 4, (uint)height);
        header[8] = 8;
        header[9] = 2;
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream png, string type, byte[] data)
    {
        var chunk = new byte[12 + data.Length];
        BigEndian(chunk, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
        data.CopyTo(chunk, 8);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < 8 + data.Length; i++)
        {
            crc ^= chunk[i];
            for (int bit = 0; bit < 8; bit++)
            {
                crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
        }
        BigEndian(chunk, 8 + data.Length, ~crc);
        png.Write(chunk);
    }

    static void BigEndian(byte[] buffer, int at, uint value)
    {
        for (int i = 0; i < 4; i++)
        {
            buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }
    }
}
