// The console that plays the phone: starts the app's launcher activity on the Android stand-in and
// reads one command a line (see README).
using System;
using System.Linq;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            // Without PELTELIN_SERVER the console brings its own RemoteShop stand-in (stubs/RemoteShop) on loopback.
            RemoteShop.RemoteShopServer server = null;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PELTELIN_SERVER")))
            {
                server = RemoteShop.RemoteShopServer.Start("http://127.0.0.1:0", System.IO.Path.Combine(AppContext.BaseDirectory, "seed.json"));
                Environment.SetEnvironmentVariable("PELTELIN_SERVER", server.ApiUrl);
                Console.WriteLine("(RemoteShop 서버: " + server.ApiUrl + ")");
            }
            // `--app PATH.dll` hosts another app assembly (e.g. the 001_Pub example) in place of PelteLin.
            var app = args.Length > 1 && args[0] == "--app" ? System.Reflection.Assembly.LoadFrom(System.IO.Path.GetFullPath(args[1])) : typeof(PelteLin.Resource).Assembly;
            var phone = new Host.Phone(app);
            var launcher = phone.Launcher;
            if (launcher == null)
                Console.WriteLine("(시작 화면이 없습니다: `start NAME` 으로 화면을 여세요)");
            else
            {
                phone.Start(launcher);
            }
            Console.Write(phone.TakeOutput() + phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine("> " + line);
                Console.Write(phone.Execute(line));
            }
            server?.Stop();
            return 0;
        }
    }
}
