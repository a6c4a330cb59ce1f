// A plain stand-in for the network's captive portal, the sign-in service that the desktop window and
// class Session talk to; the real portal is not rebuilt. It answers their three forms (login, logout,
// keep-alive) for the accounts it is given, whatever Host header they send.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Portal
{
    public sealed class PortalServer : IAsyncDisposable
    {
        private readonly Dictionary<string, string> accounts;
        private readonly HashSet<string> signedIn = new HashSet<string>();
        private readonly WebApplication app;

        /// <summary>Listens on 127.0.0.1 at the port (0: a free one) for accounts given as "user:password".</summary>
        public PortalServer(int port, IEnumerable<string> accounts)
        {
            this.accounts = accounts.Select(a => a.Split(':', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            app = builder.Build();
            app.Run(Answer);
        }

        /// <summary>The login URL, with the port that was bound.</summary>
        public string Url => app.Urls.First() + "/";

        public Task StartAsync() => app.StartAsync();

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public ValueTask DisposeAsync() => app.DisposeAsync();

        private async Task Answer(HttpContext context)
        {
            IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
            string reply;
            lock (signedIn)
            {
                reply = Reply(form);
            }
            if (reply == null)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                reply = "Unknown form.";
            }
            Console.WriteLine($"{context.Request.Method} {context.Request.Path} Host: {context.Request.Host} -> {reply}");
            await context.Response.WriteAsync(reply);
        }

        private string Reply(IFormCollection form)
        {
            if (form.ContainsKey("auth_user"))
            {
                string user = form["auth_user"];
                if (accounts.TryGetValue(user, out string password) && password == form["auth_pass"])
                {
                    signedIn.Add(user);
                    return "Welcome " + user + ", you are signed in to the network.";
                }
                return "Login failed: wrong user name or password.";
            }
            if (form.ContainsKey("logout_id"))
            {
                string user = form["logout_id"];
                signedIn.Remove(user);
                return user + " is signed out.";
            }
            if (form["alive"] == "y")
            {
                string user = form["un"];
                return user + (signedIn.Contains(user) ? " is signed in." : " is not signed in.");
            }
            return null;
        }
    }
}
