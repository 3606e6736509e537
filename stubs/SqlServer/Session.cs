// Stand-in for SQL Server: one client connection. PRELOGIN (no encryption), LOGIN7 (any login; the
// database named by it), then SQL batches, RPC calls and transaction-manager requests, each answered
// with one reply message.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    sealed class Session
    {
        static readonly string[] ProcIds = { null, "sp_cursor", "sp_cursoropen", "sp_cursorprepare", "sp_cursorexecute", "sp_cursorprepexec",
            "sp_cursorunprepare", "sp_cursorfetch", "sp_cursoroption", "sp_cursorclose", "sp_executesql" };
        readonly TcpClient m_Client;
        readonly string m_DataFolder;
        TdsStream m_Io;
        Engine m_Engine;

        public Session(TcpClient client, string dataFolder)
        {
            m_Client = client;
            m_DataFolder = dataFolder;
        }

        public void Run()
        {
            try
            {
                m_Io = new TdsStream(m_Client.GetStream());
                while (true)
                {
                    byte type, status;
                    byte[] message = m_Io.Read(out type, out status);
                    if (message == null) return;
                    if ((status & 0x08) != 0 && m_Engine != null) m_Engine.Reset();
                    var reply = new TdsWriter();
                    if (m_Engine != null) m_Engine.Out = reply;
                    switch (type)
                    {
                        case Tds.PreLogin:
                            PreLogin(reply);
                            break;
                        case Tds.Login7:
                            if (!Login(message, reply))
                            {
                                m_Io.Write(Tds.Reply, reply.ToArray());
                                return;
                            }
                            break;
                        case Tds.Attention:
                            reply.Done(Tds.Done, Tds.DoneAttention, 0, 0);
                            break;
                        default:
                            Request(type, new TdsReader(message), reply);
                            break;
                    }
                    m_Io.Write(Tds.Reply, reply.ToArray());
                    if (type == Tds.Login7) m_Io.PacketSize = BitConverter.ToInt32(message, 8);
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (m_Engine != null) m_Engine.Dispose();
                m_Client.Close();
            }
        }

        static void PreLogin(TdsWriter w)
        {
            // VERSION, ENCRYPTION (2: not supported), INSTOPT, THREADID, MARS; then their data.
            byte[][] data = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = data.Length * 5 + 1;
            for (int i = 0; i < data.Length; i++)
            {
                w.Byte(i);
                w.Byte(offset >> 8); w.Byte(offset);
                w.Byte(data[i].Length >> 8); w.Byte(data[i].Length);
                offset += data[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] d in data) w.Bytes(d);
        }

        bool Login(byte[] message, TdsWriter w)
        {
            string database = Field(message, 68);
            if (database.Length == 0) database = "master";
            string file = Path.Combine(m_DataFolder, database + ".db");
            if (!File.Exists(file))
            {
                w.Error(4060, 1, 11, "Cannot open database \"" + database + "\" requested by the login. The login failed.", null, 1);
                w.Done(Tds.Done, Tds.DoneError, 0, 0);
                return false;
            }
            m_Engine = new Engine(file) { Out = w };
            w.EnvChange(1, database, "master");
            w.EnvChange(7, Tds.Collation, new byte[0]);
            w.Sized(Tds.LoginAck, x =>
            {
                x.Byte(1);
                x.Bytes(new byte[] { 0x74, 0, 0, 4 });
                x.BVarChar("Microsoft SQL Server");
                x.Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
            });
            w.EnvChange(4, BitConverter.ToInt32(message, 8).ToString(), "4096");
            w.Done(Tds.Done, 0, 0, 0);
            return true;
        }

        /// <summary>A string of LOGIN7, given by its offset and length in characters at <paramref name="at"/>.</summary>
        static string Field(byte[] message, int at)
        {
            return Encoding.Unicode.GetString(message, BitConverter.ToUInt16(message, at), BitConverter.ToUInt16(message, at + 2) * 2);
        }

        void Request(byte type, TdsReader r, TdsWriter w)
        {
            bool rpc = type == Tds.Rpc;
            try
            {
                if (m_Engine == null) throw new TSqlException(18456, "Login failed.");
                r.SkipAllHeaders();
                if (type == Tds.SqlBatch)
                {
                    m_Engine.Batch(r.Unicode(r.Remaining / 2), new Scope());
                    w.Done(Tds.Done, 0, 0, 0);
                }
                else if (rpc)
                {
                    Rpc(r, w);
                }
                else if (type == Tds.TransactionManager)
                {
                    Transaction(r.UInt16());
                    w.Done(Tds.Done, 0, 0, 0);
                }
                else
                {
                    throw new TSqlException(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.");
                }
            }
            catch (Exception e)
            {
                // What the stand-in can't do comes back as an error of the request, as SQL Server's own do.
                var error = e as TSqlException ?? new TSqlException(50000, e.Message);
                w.Error(error.Number, 1, 16, error.Message, error.Procedure, 1);
                w.Done(rpc ? Tds.DoneProc : Tds.Done, Tds.DoneError, 0, 0);
            }
        }

        void Rpc(TdsReader r, TdsWriter w)
        {
            int length = r.UInt16();
            string name = length == 0xFFFF ? ProcIds[r.UInt16()] : r.Unicode(length);
            r.UInt16();
            var args = new List<Arg>();
            while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0x80)
            {
                string argName = r.BVarChar();
                byte status = r.Byte();
                TdsType argType = TdsType.Read(r);
                args.Add(new Arg { Name = argName.Length == 0 ? null : argName, Output = (status & 1) != 0, Type = argType, Value = argType.ReadValue(r), Ordinal = args.Count });
            }
            int returnStatus = m_Engine.Call(name, args);
            w.Byte(Tds.ReturnStatus);
            w.Int32(returnStatus);
            foreach (Arg a in args)
            {
                if (!a.Output) continue;
                w.Byte(Tds.ReturnValue);
                w.UInt16(a.Ordinal);
                w.BVarChar(a.Name ?? "");
                w.Byte(1);
                w.Int32(0);
                w.UInt16(0);
                a.Type.Write(w);
                a.Type.WriteValue(w, a.Value);
            }
            w.Done(Tds.DoneProc, 0, 0, 0);
        }

        /// <summary>The requests of SqlTransaction: 5 begin, 7 commit, 8 rollback.</summary>
        void Transaction(int request)
        {
            switch (request)
            {
                case 5:
                    m_Engine.Begin();
                    break;
                case 7:
                    m_Engine.TranCount = Math.Min(m_Engine.TranCount, 1);
                    m_Engine.Commit();
                    break;
                case 8:
                    m_Engine.Rollback();
                    break;
            }
        }
    }
}
