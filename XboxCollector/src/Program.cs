/*
 * Starts a gRPC server that hosts XboxCollectorService on the loopback address at the port given
 * as "--port N". It also provides the timestamped console logger that the request classes share.
 */
namespace Xbox.Collector;

public static class Program
{
    private static int Main(string[] args)
    {
        // Only the exact form "--port 5000" is accepted; any other argument count, flag or
        // non-integer port falls through to exit code 1.
        if (args.Length == 2 && args[0] == "--port" && int.TryParse(args[1], out var port))
        {
            var builder = WebApplication.CreateBuilder(args);

            builder.Services.AddGrpc();

            builder.WebHost.UseKestrel(p => p.ConfigureEndpointDefaults(opt =>
            {
                // Endpoints are forced to HTTP/2 because gRPC needs it, and over plain http there
                // is no TLS handshake to negotiate it.
                opt.Protocols = Microsoft.AspNetCore.Server.Kestrel.Core.HttpProtocols.Http2;
            }));

            var app = builder.Build();

            app.MapGrpcService<XboxCollectorService>();

            Log("grpc service start at port: {0}", port);
            app.Run("http://127.0.0.1:" + port);
            return 0;
        }

        Console.WriteLine("argument not valid");
        return 1;
    }


    public static void Log(string format, params object[] args)
    {
        Console.Write(DateTime.Now.ToString("HH:mm:ss.fff") + " ");
        Console.WriteLine(format, args);
    }
}
