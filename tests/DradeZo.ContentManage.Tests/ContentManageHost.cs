using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using DradeZo.Host;
using Microsoft.AspNetCore.Builder;
using Npgsql;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The test classes of the module share one host
    /// </summary>
    [CollectionDefinition(nameof(ContentManageHost))]
    public class ContentManageHostCollection : ICollectionFixture<ContentManageHost>
    {
    }

    /// <summary>
    /// A fresh PostgreSQL server (.ci/postgres, port 14340, data in a temporary directory) and the host started on it
    /// in this process, as its README command starts it; both stop when the tests end.
    /// </summary>
    public class ContentManageHost : IAsyncLifetime
    {
        private const int Port = 14340;
        private readonly string dataDirectory = Path.Combine(Path.GetTempPath(), "dradezo-cm-tests-" + Guid.NewGuid().ToString("N"));
        private WebApplication app;

        public string ConnectionString { get; } = $"Host=127.0.0.1;Port={Port};Database=contentmanage_tests;Username=postgres";

        public HttpClient Client { get; private set; }

        /// <summary>
        /// The host's services, for the jobs that sit behind the licence check (their logic called directly)
        /// </summary>
        public IServiceProvider Services => app.Services;

        private static string Repository
        {
            get
            {
                var directory = new DirectoryInfo(AppContext.BaseDirectory);
                while (!File.Exists(Path.Combine(directory.FullName, "DradeZo.sln")))
                {
                    directory = directory.Parent;
                }
                return directory.FullName;
            }
        }

        private void Postgres(string action)
        {
            using var process = Process.Start(new ProcessStartInfo("bash", $".ci/postgres {action} {Port} {dataDirectory}") { WorkingDirectory = Repository });
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, ".ci/postgres " + action + " failed");
        }

        public async Task InitializeAsync()
        {
            Postgres("start");
            // Host:ValidateServices: every controller and service the host registers must be constructible
            // A free port given in --urls, as the start gives one: the seed writes it as the default site's address
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            app = Program.CreateApplication(new[] { "--urls", "http://127.0.0.1:" + port, "--Host:ValidateServices=true", "--ConnectionStrings:DefaultConnection=" + ConnectionString });
            await app.StartAsync();
            Client = new HttpClient { BaseAddress = new Uri(app.Urls.First()) };
        }

        public async Task DisposeAsync()
        {
            Client?.Dispose();
            if (app != null)
            {
                await app.StopAsync();
                await app.DisposeAsync();
            }
            NpgsqlConnection.ClearAllPools();
            Postgres("stop");
            Directory.Delete(dataDirectory, true);
        }

        /// <summary>
        /// The first value of a query on the host's database
        /// </summary>
        public object Scalar(string sql, params (string Name, object Value)[] parameters)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            foreach (var (name, value) in parameters)
            {
                command.Parameters.AddWithValue(name, value);
            }
            return command.ExecuteScalar();
        }
    }
}
