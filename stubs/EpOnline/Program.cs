// Stand-in for EP-Online, which cannot be had here: starts one stand-in server per port given,
// on 127.0.0.1, until Enter is pressed or the process is stopped.
using System;
using System.Linq;
using System.Threading;

namespace EpOnline
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var servers = (args.Length == 0 ? new[] { "8720", "8721" } : args).Select(port => new EpOnlineServer(int.Parse(port))).ToList();
            servers.ForEach(server => Console.WriteLine("EP-Online stand-in on " + server.HostUrl));
            if (Console.IsInputRedirected)
            {
                Thread.Sleep(Timeout.Infinite);
            }

            Console.ReadLine();
            servers.ForEach(server => server.Dispose());
        }
    }
}
