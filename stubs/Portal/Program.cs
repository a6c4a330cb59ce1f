// Starts the captive-portal stand-in: dotnet run --project stubs/Portal -- <port> <user:password>...
using System;
using System.Linq;
using Portal;

string[] accounts = args.Skip(1).ToArray();
if (!int.TryParse(args.FirstOrDefault(), out int port) || accounts.Length == 0 || !accounts.All(a => a.Contains(':')))
{
    Console.Error.WriteLine("usage: dotnet run --project stubs/Portal -- <port> <user:password>...");
    return 1;
}
await using PortalServer portal = new PortalServer(port, accounts);
await portal.StartAsync();
Console.WriteLine("Captive-portal stand-in listening on " + portal.Url + " (Ctrl+C stops it)");
await portal.WaitForShutdownAsync();
return 0;
