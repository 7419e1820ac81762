// Stands in for the RemoteShop server (RemoteShop2_v1) and the cameras it lists: an ASP.NET Core minimal
// API on loopback serving POST /RemoteShop/RemoteShop2_v1/{Area}/{Method} over in-memory data from a seed
// file, a camera stream libvlc can play and the cameras' PTZ addresses (recorded as commands).
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RemoteShop
{
    public class RemoteShopServer : IDisposable
    {
        public const string ApiPath = "/RemoteShop/RemoteShop2_v1";

        private WebApplication mApp;

        public ShopData Data { get; private set; }

        /// <summary>e.g. http://127.0.0.1:5080</summary>
        public string BaseUrl { get; private set; }

        /// <summary>What the app's PELTELIN_SERVER (FuncHttpUtilManager.url_prex) points at.</summary>
        public string ApiUrl => BaseUrl + ApiPath;

        /// <summary>Starts the server on a loopback url (port 0 picks a free one) with the data of the seed file.</summary>
        public static RemoteShopServer Start(string url, string seedPath)
        {
            var server = new RemoteShopServer();
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            server.mApp = app;
            server.Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            server.BaseUrl = app.Urls.First().Replace("localhost", "127.0.0.1").TrimEnd('/');
            server.Data = ShopData.Load(seedPath, server.BaseUrl);
            return server;
        }

        private void Map(WebApplication app)
        {
            app.MapPost(ApiPath + "/{area}/{method}", async (HttpContext ctx, string area, string method) =>
            {
                var path = area + "/" + method;
                if (!ShopApi.Has(path)) return Results.NotFound();
                var text = await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
                var body = string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text);
                var answer = ShopApi.Handle(Data, path, body) ?? JValue.CreateNull();
                return Results.Text(answer.ToString(Formatting.None), "application/json", Encoding.UTF8);
            });
            // Camera PTZ: each call is a command to the camera.
            app.MapMethods("/RemoteShop/ptz/{command}", new[] { "GET", "POST" }, (string command) =>
            {
                lock (Data.Lock)
                    Data.Commands.Add(new JObject { ["kind"] = "PTZ", ["command"] = command });
                return Results.Ok();
            });
            app.MapGet("/RemoteShop/media/cctv.y4m", () => Results.Bytes(CameraStream(), "video/x-yuv4mpeg"));
            // Alarm pictures the server keeps (alarmPictures): a snapshot of the camera, as a grey PGM image.
            app.MapGet("/RemoteShop/RemoteShop2/ALARM/SCHEDULE_LOCAL/{file}", (string file) =>
            {
                lock (Data.Lock)
                    if (Data.Find("alarmPictures", p => ShopData.S(p, "file") == file) == null) return Results.NotFound();
                // The first frame's luma plane: after the stream header line and "FRAME\n".
                var stream = CameraStream();
                var frame = stream.Skip(Array.IndexOf(stream, (byte)'\n') + 7).Take(64 * 48);
                return Results.Bytes(Encoding.ASCII.GetBytes("P5 64 48 255\n").Concat(frame).ToArray(), "image/x-portable-graymap");
            });
        }

        /// <summary>A short raw video (YUV4MPEG2, 64x48, 25 frames at 5 fps) of a moving bar.</summary>
        private static byte[] CameraStream()
        {
            const int w = 64, h = 48;
            var ms = new MemoryStream();
            var head = Encoding.ASCII.GetBytes($"YUV4MPEG2 W{w} H{h} F5:1 Ip A1:1 C420jpeg\n");
            ms.Write(head, 0, head.Length);
            for (int f = 0; f < 25; f++)
            {
                var fh = Encoding.ASCII.GetBytes("FRAME\n");
                ms.Write(fh, 0, fh.Length);
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                        ms.WriteByte((byte)(Math.Abs(x - f * 2) < 4 ? 235 : 16 + y * 3));
                for (int i = 0; i < w * h / 2; i++) ms.WriteByte(128);
            }
            return ms.ToArray();
        }

        /// <summary>Blocks until the process is asked to stop (Ctrl+C, SIGTERM).</summary>
        public void WaitForShutdown() => mApp.WaitForShutdownAsync().GetAwaiter().GetResult();

        public void Stop()
        {
            if (mApp == null) return;
            mApp.StopAsync().GetAwaiter().GetResult();
            ((IAsyncDisposable)mApp).DisposeAsync().AsTask().GetAwaiter().GetResult();
            mApp = null;
        }

        public void Dispose() => Stop();
    }
}
