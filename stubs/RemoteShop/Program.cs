// Stands in for the RemoteShop server: `dotnet run --project stubs/RemoteShop -- --urls http://127.0.0.1:PORT [--seed FILE]`.
using System;
using System.IO;

namespace RemoteShop
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string url = "http://127.0.0.1:5080", seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--urls") url = args[i + 1];
                if (args[i] == "--seed") seed = args[i + 1];
            }
            if (!new Uri(url).IsLoopback)
            {
                Console.Error.WriteLine("loopback only: " + url);
                return 1;
            }
            using var server = RemoteShopServer.Start(url, seed);
            Console.WriteLine("RemoteShop stand-in: " + server.ApiUrl);
            server.WaitForShutdown();
            return 0;
        }
    }
}
