// Stand-in for SQL Server, which can't be had here. A small server for the site's own SQL: it speaks TDS 7.4
// as far as Mono's System.Data.SqlClient uses it, on 127.0.0.1, keeps each database (Initial Catalog) as an
// SQLite file <data folder>/<name>.db, and translates the T-SQL it is sent into SQLite (see TSql.cs,
// Translator.cs, Engine.cs). Not SQL Server: it knows the T-SQL that the site and its database script use.
//
// Usage: SqlServer <port> <data folder> [<database> <script.sql>]...
// With a database and a script, a database file that is absent is first made by running the script,
// split into batches at its GO lines as the installer does; several pairs make several databases.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2 || args.Length % 2 != 0)
            {
                Console.Error.WriteLine("Usage: SqlServer <port> <data folder> [<database> <script.sql>]...");
                return 2;
            }
            string folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(folder);
            for (int i = 2; i < args.Length; i += 2)
            {
                if (!CreateDatabase(Path.Combine(folder, args[i] + ".db"), args[i + 1]))
                {
                    return 1;
                }
            }
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0] + ", data in " + folder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(new Session(client, folder).Run) { IsBackground = true }.Start();
            }
        }

        static bool CreateDatabase(string file, string script)
        {
            if (File.Exists(file))
            {
                return true;
            }
            var batch = new StringBuilder();
            int line = 0, start = 1;
            using (var engine = new Engine(file))
            {
                try
                {
                    foreach (string text in File.ReadAllLines(script, Encoding.UTF8))
                    {
                        line++;
                        if (text.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                        {
                            engine.Out = new TdsWriter();
                            engine.Batch(batch.ToString(), new Scope());
                            batch.Clear();
                            start = line + 1;
                        }
                        else
                        {
                            batch.AppendLine(text);
                        }
                    }
                    engine.Out = new TdsWriter();
                    engine.Batch(batch.ToString(), new Scope());
                    Console.WriteLine("Created " + file + " from " + script);
                    return true;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(script + ", batch at line " + start + ": " + e.Message);
                }
            }
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(file);
            return false;
        }
    }
}
