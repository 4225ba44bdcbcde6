// Stand-in for Microsoft SQL Server, used only by this project's tests and local runs (not the real product).
// Command line: "serve <port> <dataFolder>" or "load <dataFolder> <database> <script.sql>".
using System;
using System.Globalization;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 3 && args[0] == "serve")
            {
                var server = new TdsServer(args[2], int.Parse(args[1], CultureInfo.InvariantCulture));
                server.Start();
                Console.WriteLine("SqlServer stand-in listening on 127.0.0.1:" + server.Port + ", data in " + args[2]);
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            if (args.Length == 4 && args[0] == "load")
            {
                TdsServer.CreateDatabase(args[1], args[2], args[3]);
                Console.WriteLine("Created database " + args[2] + " in " + args[1]);
                return 0;
            }
            Console.Error.WriteLine("usage: SqlServer.exe serve <port> <dataFolder>\n       SqlServer.exe load <dataFolder> <database> <script.sql>");
            return 2;
        }
    }
}
