/*
 * Starts a gRPC server over HTTP/2 on the loopback address for the collector service, taking its
 * port from the command line. It also supplies the timestamped console log that the other
 * collector classes write through.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using xbox_collector3.Services;

namespace XboxCollector
{
    public class CollectorHost
    {
        public static int Run(string[] args)
        {
            int port = 0;

            // Only the exact form "--port N" is accepted; any other argument list, or a port that
            // does not parse as an int, prints a message and returns 1 without starting the
            // server.
            if (args.Length == 2 && args[0] == "--port" && int.TryParse(args[1], out port))
            {
                var builder = WebApplication.CreateBuilder(args);
                builder.Services.AddGrpc();
                builder.WebHost.UseKestrel(options =>
                    options.ConfigureEndpointDefaults(listenOptions =>
                        listenOptions.Protocols = Microsoft.AspNetCore.Server.Kestrel.Core.HttpProtocols.Http2
                    )
                );
                var app = builder.Build();
                app.MapGrpcService<xbox_collector3.Services.XboxCollectorService>();

                Log("grpc service start at port: {0}", port);
                // Run blocks until the host shuts down, so the 0 below is returned only after the
                // server has stopped.
                app.Run("http://127.0.0.1:" + port.ToString());
                return 0;
            }
            Console.WriteLine("argument not valid");
            return 1;
        }

        public static void Log(string format, params object[] args)
        {
            // Each line starts with the local time, for example "14:03:07.250 ", and is then
            // formatted as Console.WriteLine would format it.
            Console.Write(DateTime.Now.ToString("HH:mm:ss.fff") + " ");
            Console.WriteLine(format, args);
        }
    }
}
