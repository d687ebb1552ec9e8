// Stand-in for a face-recognition access terminal (see Terminal.cs): serves its HTTP API on 127.0.0.1.
// Arguments: [port, default 8091] [password, default 123456] [whitelist people JSON file] [snapshot picture file]
using System;
using System.Net;

namespace FaceDevice
{
    public class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
            var terminal = new Terminal(args.Length > 1 ? args[1] : "123456", args.Length > 2 ? args[2] : null, args.Length > 3 ? args[3] : null);
            Serve(terminal, port);
        }

        /// <summary>
        /// Answers requests on http://127.0.0.1:port/ one after another, for as long as the process runs.
        /// </summary>
        public static void Serve(Terminal terminal, int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"FaceDevice stand-in listening on http://127.0.0.1:{port}/");
            while (true)
            {
                terminal.Handle(listener.GetContext());
            }
        }
    }
}
