// Stands in for the mail server the app's bug report is sent through, which can't be used from here: an SMTP
// server on 127.0.0.1 (the SmtpServer package) that offers STARTTLS with a certificate made at start, takes
// every message sent to it and keeps it in memory, decoded (MimeKit), in the order received.
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;
using SmtpServer;
using SmtpServer.Net;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace MailServer
{
    public sealed class Server
    {
        readonly List<MimeMessage> _received = new List<MimeMessage>();
        SmtpServer.SmtpServer _smtp;

        public int Port { get; private set; }

        /// <summary>The server's certificate: a client that sends here trusts this one.</summary>
        public X509Certificate2 Certificate { get; private set; }

        /// <summary>Raised for each message received, after it is kept.</summary>
        public event Action<MimeMessage> Received;

        public IReadOnlyList<MimeMessage> Messages { get { lock (_received) return _received.ToArray(); } }

        public static async Task<Server> StartAsync()
        {
            var server = new Server();
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            server.Certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            var options = new SmtpServerOptionsBuilder().ServerName("localhost")
                .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, 0)).Certificate(server.Certificate)).Build();
            var started = new TaskCompletionSource<int>();
            var listeners = new EndpointListenerFactory();
            listeners.EndpointStarted += (s, e) => started.TrySetResult(((IPEndPoint)e.LocalEndPoint).Port);
            var services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(listeners);
            services.Add(new Store(server));
            server._smtp = new SmtpServer.SmtpServer(options, services);
            _ = server._smtp.StartAsync(CancellationToken.None);
            server.Port = await started.Task;
            return server;
        }

        public Task StopAsync()
        {
            _smtp.Shutdown();
            return _smtp.ShutdownTask;
        }

        sealed class Store : MessageStore
        {
            readonly Server _server;
            public Store(Server server) => _server = server;

            public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken token)
            {
                var message = await MimeMessage.LoadAsync(new MemoryStream(buffer.ToArray()), token);
                lock (_server._received) _server._received.Add(message);
                _server.Received?.Invoke(message);
                return SmtpResponse.Ok;
            }
        }
    }
}
