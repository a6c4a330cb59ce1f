using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using Communication;
using Portal;
using Xunit;

namespace Tests
{
    /// <summary>Class Session against the portal stand-in, started on a free loopback port.</summary>
    public class SessionTests : IAsyncLifetime
    {
        private readonly PortalServer portal = new PortalServer(0, new[] { "alice:secret", "b+b:p&ss+1%" });

        public Task InitializeAsync() => portal.StartAsync();

        public Task DisposeAsync() => portal.DisposeAsync().AsTask();

        private static Session NewSession(string url, string password)
        {
            Session session = new Session();
            session.GlobalURI = url;
            session.HostName = new Uri(url).Host + ":8001";
            session.EncodingType = "application/x-www-form-urlencoded";
            session.UA = "Mozilla/5.0";
            session.Username = "alice";
            session.Passwd = password;
            return session;
        }

        private static Timer KeepAlive(Session session) =>
            (Timer)typeof(Session).GetField("Keep_Alive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);

        [Fact]
        public void LoginStartsTheKeepAliveUntilLogout()
        {
            Session session = NewSession(portal.Url, "secret");

            Assert.DoesNotContain("failed", session.Login());
            Timer timer = KeepAlive(session);
            Assert.True(timer.Enabled);
            Assert.Equal(300000, timer.Interval);
            Assert.Equal("alice is signed in.", session.Send_KeepAlive());

            session.Login();
            Assert.Same(timer, KeepAlive(session));

            Assert.Equal("alice is signed out.", session.Logout());
            Assert.Null(KeepAlive(session));
            Assert.Equal("alice is not signed in.", session.Send_KeepAlive());

            // Form-reserved characters in the user name and password reach the portal as typed.
            session.Username = "b+b";
            session.Passwd = "p&ss+1%";
            Assert.DoesNotContain("failed", session.Login());
            Assert.Equal("b+b is signed in.", session.Send_KeepAlive());
            Assert.Equal("b+b is signed out.", session.Logout());
        }

        [Fact]
        public void WrongPasswordFailsAndStopsTheKeepAlive()
        {
            Session session = NewSession(portal.Url, "secret");
            session.Login();

            session.Passwd = "wrong";
            Assert.Contains("failed", session.Login());
            Assert.Null(KeepAlive(session));
        }

        [Fact]
        public void NetworkErrorsReachTheCallerAndStopTheKeepAlive()
        {
            Session session = NewSession(portal.Url, "secret");
            session.Login();

            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            session.GlobalURI = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();

            Assert.Throws<WebException>(() => session.Send_KeepAlive());
            Assert.Null(KeepAlive(session));
            Assert.Throws<WebException>(() => session.Login());
            Assert.Throws<WebException>(() => session.Logout());
        }
    }
}
