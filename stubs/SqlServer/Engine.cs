// Stand-in for SQL Server: runs T-SQL for one session against its database, an SQLite file. Statements
// of plain SQL are translated and run by SQLite, with the T-SQL variables they name as parameters;
// DECLARE, SET, IF/ELSE, BEGIN/END, EXEC, RETURN and transactions are run here. Stored procedures are kept
// in the table __procedures as they were created, and run statement by statement with their parameters
// as variables. Results go out as TDS tokens.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    sealed class Variable
    {
        public string Type;
        public object Value;
    }

    /// <summary>The variables of a batch or a procedure call.</summary>
    sealed class Scope
    {
        public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
        /// <summary>The table variables, each a temporary table of its name, dropped when the batch ends.</summary>
        public readonly HashSet<string> Tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public string Procedure;
        public int ReturnStatus;
    }

    /// <summary>An argument of a procedure call; after the call an OUTPUT argument holds the value given back.</summary>
    sealed class Arg
    {
        public string Name;
        public object Value;
        public bool Output;
        public TdsType Type;
        public int Ordinal;
        public Param Param;
        public string Variable;
    }

    sealed class ResultSet
    {
        public string[] Names;
        public TdsType[] Types;
        public List<object[]> Rows = new List<object[]>();
    }

    sealed class Engine : IDisposable
    {
        static readonly ConcurrentDictionary<string, Procedure> s_Procedures = new ConcurrentDictionary<string, Procedure>();
        readonly SqliteConnection m_Db;
        readonly Dictionary<int, ResultSet> m_Cursors = new Dictionary<int, ResultSet>();
        int m_Depth, m_Cursor;
        bool m_NoCount;
        long m_TransactionId;

        /// <summary>The reply being written.</summary>
        public TdsWriter Out = new TdsWriter();
        public int TranCount;

        public Engine(string file)
        {
            m_Db = new SqliteConnection("Data Source=" + file + ";Default Timeout=30");
            m_Db.Open();
            Functions.Register(m_Db);
            Execute("CREATE TABLE IF NOT EXISTS __procedures (name TEXT PRIMARY KEY COLLATE NOCASE, definition TEXT NOT NULL)");
            // SQL Server's catalog of tables (xtype 'U') and views ('V'), which the code asks whether a table exists.
            Execute("CREATE TEMP VIEW IF NOT EXISTS sysobjects AS SELECT name COLLATE NOCASE AS name, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype "
                + "FROM main.sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' AND name <> '__procedures'");
        }

        public void Dispose()
        {
            m_Db.Dispose();
        }

        /// <summary>Back to a fresh session, as SqlClient asks when it takes a pooled connection.</summary>
        public void Reset()
        {
            if (TranCount > 0) Execute("ROLLBACK");
            TranCount = 0;
            m_NoCount = false;
            m_Cursors.Clear();
        }

        public void Batch(string sql, Scope scope)
        {
            try
            {
                foreach (Stmt stmt in TSqlParser.ParseBatch(sql))
                {
                    if (Run(stmt, scope)) return;
                }
            }
            finally
            {
                foreach (string table in scope.Tables)
                {
                    Execute("DROP TABLE IF EXISTS temp.\"" + table + "\"");
                }
            }
        }

        /// <summary>Runs a statement; true when it was RETURN.</summary>
        bool Run(Stmt stmt, Scope scope)
        {
            switch (stmt)
            {
                case BlockStmt block:
                    foreach (Stmt s in block.Body)
                    {
                        if (Run(s, scope)) return true;
                    }
                    return false;
                case IfStmt branch:
                    bool yes = Values.ToInteger(Eval(Wrap(branch.Condition, "CASE WHEN", "THEN 1 ELSE 0 END"), scope)) == 1;
                    Stmt chosen = yes ? branch.Then : branch.Else;
                    return chosen != null && Run(chosen, scope);
                case WhileStmt loop:
                    while (Values.ToInteger(Eval(Wrap(loop.Condition, "CASE WHEN", "THEN 1 ELSE 0 END"), scope)) == 1)
                    {
                        if (Run(loop.Body, scope)) return true;
                    }
                    return false;
                case DeclareTableStmt table:
                    Execute("DROP TABLE IF EXISTS temp.\"" + table.Name + "\"");
                    scope.Tables.Add(table.Name);
                    var definition = Lexer.Read("CREATE TABLE temp.");
                    definition.Add(new Token(Tk.Quoted, table.Name));
                    definition.AddRange(table.Columns);
                    RunSql(definition, scope);
                    return false;
                case DeclareStmt declare:
                    foreach (Param p in declare.Variables)
                    {
                        scope.Variables[p.Name] = new Variable { Type = p.Type, Value = p.Default == null ? null : Values.Coerce(Eval(p.Default, scope), p.Type) };
                    }
                    return false;
                case SetStmt set:
                    if (set.Variable == null)
                    {
                        if (set.Option.Equals("NOCOUNT", StringComparison.OrdinalIgnoreCase)) m_NoCount = set.Value[0].Is("ON");
                        return false;
                    }
                    Variable v = Lookup(scope, set.Variable);
                    v.Value = Values.Coerce(Eval(set.Value, scope), v.Type);
                    return false;
                case ReturnStmt ret:
                    scope.ReturnStatus = ret.Value == null ? 0 : (int)Values.ToInteger(Eval(ret.Value, scope));
                    return true;
                case TranStmt tran:
                    if (tran.Kind == "BEGIN") Begin();
                    else if (tran.Kind == "COMMIT") Commit();
                    else Rollback();
                    return false;
                case ExecStmt exec:
                    Exec(exec, scope);
                    return false;
                case CreateProcStmt create:
                    TSqlParser.ParseProcedure(create.Text);
                    if (!create.Alter && Definition(create.Name) != null)
                    {
                        throw new TSqlException(2714, "There is already an object named '" + create.Name + "' in the database.");
                    }
                    Execute("INSERT OR REPLACE INTO __procedures (name, definition) VALUES (@name, @text)", ("@name", create.Name), ("@text", create.Text));
                    return false;
                case DropProcStmt drop:
                    Execute("DELETE FROM __procedures WHERE name = @name", ("@name", drop.Name));
                    return false;
                default:
                    RunSql(((SqlStmt)stmt).Tokens, scope);
                    return false;
            }
        }

        void Exec(ExecStmt exec, Scope scope)
        {
            if (exec.Dynamic != null)
            {
                // EXEC (string) runs in a batch of its own, which sees none of the caller's variables.
                Batch(Values.ToText(Eval(exec.Dynamic, scope)), new Scope { Procedure = scope.Procedure });
                return;
            }
            var args = exec.Args.Select((a, i) => new Arg
            {
                Name = a.Name,
                Value = Eval(a.Value, scope),
                Output = a.Output,
                Ordinal = i,
                Variable = a.Output && a.Value.Count == 1 && a.Value[0].Kind == Tk.Var ? a.Value[0].Text : null
            }).ToList();
            int status = Call(exec.Procedure, args);
            foreach (Arg a in args.Where(a => a.Variable != null))
            {
                Variable v = Lookup(scope, a.Variable);
                v.Value = Values.Coerce(a.Value, v.Type);
            }
            if (exec.ReturnVariable != null)
            {
                Lookup(scope, exec.ReturnVariable).Value = (long)status;
            }
        }

        /// <summary>Calls a procedure (by RPC or EXEC); its statements report as within a procedure. Gives its return status.</summary>
        public int Call(string name, List<Arg> args)
        {
            name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
            m_Depth++;
            bool noCount = m_NoCount;
            try
            {
                switch (name.ToLowerInvariant())
                {
                    case "sp_executesql":
                        ExecuteSql(args);
                        return 0;
                    case "sp_cursoropen":
                        CursorOpen(args);
                        return 0;
                    case "sp_cursorfetch":
                        CursorFetch(args);
                        return 0;
                    case "sp_cursorclose":
                        m_Cursors.Remove((int)Values.ToInteger(ArgAt(args, 0, "@cursor").Value));
                        return 0;
                }
                string text = Definition(name);
                if (text == null)
                {
                    throw new TSqlException(2812, "Could not find stored procedure '" + name + "'.");
                }
                Procedure proc = s_Procedures.GetOrAdd(text, TSqlParser.ParseProcedure);
                var scope = new Scope { Procedure = proc.Name };
                try
                {
                    Bind(proc, args, scope);
                    Run(proc.Body, scope);
                }
                catch (TSqlException e)
                {
                    e.Procedure = e.Procedure ?? proc.Name;
                    throw;
                }
                GiveBack(args, scope);
                return scope.ReturnStatus;
            }
            finally
            {
                m_Depth--;
                m_NoCount = noCount;
            }
        }

        /// <summary>The parameters of a procedure as variables: the argument of that name or place, else the default.</summary>
        void Bind(Procedure proc, List<Arg> args, Scope scope)
        {
            foreach (Arg a in args.Where(a => a.Name != null && !proc.Params.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase))))
            {
                throw new TSqlException(8145, a.Name + " is not a parameter for procedure " + proc.Name + ".");
            }
            for (int i = 0; i < proc.Params.Count; i++)
            {
                Param p = proc.Params[i];
                Arg a = ArgAt(args, i, p.Name);
                if (a == null && p.Default == null)
                {
                    throw new TSqlException(201, "Procedure or function '" + proc.Name + "' expects parameter '" + p.Name + "', which was not supplied.");
                }
                object value = a != null ? a.Value : Eval(p.Default, scope);
                scope.Variables[p.Name] = new Variable { Type = p.Type, Value = Values.Coerce(value, p.Type) };
                if (a != null) a.Param = p;
            }
        }

        /// <summary>sp_executesql: the statement, the definitions of its parameters, then their values.</summary>
        void ExecuteSql(List<Arg> args)
        {
            string sql = Values.ToText(ArgAt(args, 0, "@stmt").Value);
            Arg definitions = ArgAt(args, 1, "@params");
            List<Param> list = definitions == null ? new List<Param>() : TSqlParser.ParseParams(Values.ToText(definitions.Value));
            var scope = new Scope();
            for (int i = 0; i < list.Count; i++)
            {
                Param p = list[i];
                Arg a = ArgAt(args, i + 2, p.Name);
                scope.Variables[p.Name] = new Variable { Type = p.Type, Value = a == null ? null : Values.Coerce(a.Value, p.Type) };
                if (a != null) a.Param = p;
            }
            Batch(sql, scope);
            GiveBack(args, scope);
        }

        static void GiveBack(List<Arg> args, Scope scope)
        {
            foreach (Arg a in args.Where(a => a.Output && a.Param != null && a.Param.Output))
            {
                a.Value = scope.Variables[a.Param.Name].Value;
            }
        }

        static Arg ArgAt(List<Arg> args, int position, string name)
        {
            return args.FirstOrDefault(a => a.Name != null && a.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                ?? (position < args.Count && args[position].Name == null ? args[position] : null);
        }

        /// <summary>sp_cursoropen: runs the query, sends its columns as an empty result and keeps the rows.</summary>
        void CursorOpen(List<Arg> args)
        {
            var stmt = TSqlParser.ParseBatch(Values.ToText(ArgAt(args, 1, "@stmt").Value)).FirstOrDefault() as SqlStmt;
            if (stmt == null || !stmt.Tokens[0].Is("SELECT"))
            {
                throw new TSqlException(16937, "A server cursor is not allowed on a remote stored procedure or stored procedure with more than one SELECT statement.");
            }
            ResultSet rows = Query(stmt.Tokens, new Scope());
            Send(new ResultSet { Names = rows.Names, Types = rows.Types });
            m_Cursors[++m_Cursor] = rows;
            SetOutput(args, 0, "@cursor", (long)m_Cursor);
            SetOutput(args, 4, "@rowcount", (long)rows.Rows.Count);
        }

        /// <summary>sp_cursorfetch: sends @nrows rows from row @rownum (counted from 1).</summary>
        void CursorFetch(List<Arg> args)
        {
            ResultSet rows;
            if (!m_Cursors.TryGetValue((int)Values.ToInteger(ArgAt(args, 0, "@cursor").Value), out rows))
            {
                throw new TSqlException(16955, "Could not create an acceptable cursor.");
            }
            int from = Math.Max(0, (int)Values.ToInteger(ArgAt(args, 2, "@rownum").Value) - 1);
            int count = (int)Math.Min(int.MaxValue, Values.ToInteger(ArgAt(args, 3, "@nrows").Value));
            Send(new ResultSet { Names = rows.Names, Types = rows.Types, Rows = rows.Rows.Skip(from).Take(count).ToList() });
        }

        static void SetOutput(List<Arg> args, int position, string name, object value)
        {
            Arg a = ArgAt(args, position, name);
            if (a != null) a.Value = value;
        }

        void RunSql(List<Token> tokens, Scope scope)
        {
            tokens = TableVariables(tokens, scope);
            List<string> targets = Targets(tokens);
            var names = new HashSet<string>();
            string sql = Translator.Translate(tokens, names);
            bool query = tokens[0].Is("SELECT") && !sql.TrimStart().StartsWith("CREATE");
            using (SqliteCommand command = Command(sql, names, scope))
            {
                if (query)
                {
                    ResultSet result = Read(command, Translator.CastTypes(tokens));
                    if (targets == null)
                    {
                        Send(result);
                        return;
                    }
                    foreach (object[] row in result.Rows)
                    {
                        for (int i = 0; i < targets.Count; i++)
                        {
                            Variable v = Lookup(scope, targets[i]);
                            v.Value = Values.Coerce(row[i], v.Type);
                        }
                    }
                    return;
                }
                int count = Sqlite(command.ExecuteNonQuery);
                bool rows = tokens[0].Is("INSERT") || tokens[0].Is("UPDATE") || tokens[0].Is("DELETE");
                Done(rows && !m_NoCount ? count : -1, 0);
            }
        }

        /// <summary>The variables of SELECT @a = x, @b = y ...; the assignments are taken out of the tokens.</summary>
        static List<string> Targets(List<Token> tokens)
        {
            if (!tokens[0].Is("SELECT")) return null;
            List<string> targets = null;
            int depth = 0;
            bool itemStart = true;
            for (int i = 1; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (depth == 0 && (t.Is("FROM") || t.Is("WHERE") || t.Is("GROUP") || t.Is("ORDER") || t.Is("UNION") || t.Is("INTO"))) break;
                if (itemStart && depth == 0 && t.Kind == Tk.Var && i + 1 < tokens.Count && tokens[i + 1].IsOp("="))
                {
                    (targets = targets ?? new List<string>()).Add(t.Text);
                    tokens.RemoveRange(i, 2);
                    t = tokens[i];
                }
                itemStart = depth == 0 && (t.IsOp(",") || t.Is("TOP") || t.Is("DISTINCT") || t.Kind == Tk.Number && tokens[i - 1].Is("TOP"));
                depth += t.IsOp("(") ? 1 : t.IsOp(")") ? -1 : 0;
            }
            return targets;
        }

        /// <summary>A copy of the tokens in which each table variable stands as the name of its table.</summary>
        static List<Token> TableVariables(List<Token> tokens, Scope scope)
        {
            return tokens.Select(t => t.Kind == Tk.Var && scope.Tables.Contains(t.Text) ? new Token(Tk.Quoted, t.Text, t.Position) : t).ToList();
        }

        ResultSet Query(List<Token> tokens, Scope scope)
        {
            tokens = TableVariables(tokens, scope);
            var names = new HashSet<string>();
            using (SqliteCommand command = Command(Translator.Translate(tokens, names), names, scope))
            {
                return Read(command);
            }
        }

        object Eval(List<Token> tokens, Scope scope)
        {
            if (tokens.Count == 1 && tokens[0].Kind == Tk.Var && !tokens[0].Text.StartsWith("@@")) return Lookup(scope, tokens[0].Text).Value;
            if (tokens.Count == 1 && tokens[0].Kind == Tk.String) return tokens[0].Text;
            if (tokens.Count == 1 && tokens[0].Is("NULL")) return null;
            ResultSet result = Query(Wrap(tokens, "SELECT", null), scope);
            return result.Rows[0][0];
        }

        static List<Token> Wrap(List<Token> tokens, string before, string after)
        {
            var list = Lexer.Read(before);
            list.AddRange(tokens);
            if (after != null) list.AddRange(Lexer.Read(after));
            return list;
        }

        static Variable Lookup(Scope scope, string name)
        {
            Variable v;
            if (!scope.Variables.TryGetValue(name, out v))
            {
                throw new TSqlException(137, "Must declare the scalar variable \"" + name + "\".");
            }
            return v;
        }

        SqliteCommand Command(string sql, IEnumerable<string> names, Scope scope)
        {
            SqliteCommand command = m_Db.CreateCommand();
            command.CommandText = sql;
            if (Environment.GetEnvironmentVariable("SQLSERVER_TRACE") != null) Console.Error.WriteLine(sql);
            foreach (string name in names)
            {
                command.Parameters.AddWithValue(name, Values.ToSqlite(Lookup(scope, name).Value));
            }
            return command;
        }

        void Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using (SqliteCommand command = m_Db.CreateCommand())
            {
                command.CommandText = sql;
                foreach (var p in parameters) command.Parameters.AddWithValue(p.Name, p.Value);
                Sqlite(command.ExecuteNonQuery);
            }
        }

        string Definition(string name)
        {
            using (SqliteCommand command = m_Db.CreateCommand())
            {
                command.CommandText = "SELECT definition FROM __procedures WHERE name = @name";
                command.Parameters.AddWithValue("@name", name);
                return command.ExecuteScalar() as string;
            }
        }

        /// <summary>Reads all rows and gives each column the SQL Server type of its declaration, else of its values.</summary>
        static ResultSet Read(SqliteCommand command, Dictionary<string, string> castTypes = null)
        {
            var result = new ResultSet();
            string[] declared = null;
            Sqlite(() =>
            {
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // A column with no name of its own is named by its expression, which SQL Server leaves out.
                    result.Names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).Select(n => n.IndexOfAny(new[] { '(', ' ' }) >= 0 ? "" : n).ToArray();
                    string[] unread = Declared(reader);
                    while (reader.Read())
                    {
                        declared = declared ?? Declared(reader);
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        result.Rows.Add(row);
                    }
                    declared = declared ?? unread;
                }
                return 0;
            });
            // A column computed as CAST(x AS type) (or CASE ... CAST(x AS type) ... END) AS name has that type.
            if (castTypes != null)
            {
                declared = declared.Select((d, i) => d.Length == 0 && castTypes.TryGetValue(result.Names[i], out string t) ? t : d).ToArray();
            }
            result.Types = declared.Select((d, i) => ColumnType(d, result.Rows.Select(r => r[i]).Where(v => v != null).ToList())).ToArray();
            return result;
        }

        /// <summary>
        /// The declared types of the columns; for a column that is no table's, SQLite gives the storage class
        /// of the value in the row read (INTEGER, REAL, TEXT, BLOB), and the type follows the values.
        /// </summary>
        static string[] Declared(SqliteDataReader reader)
        {
            return Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName)
                .Select(d => d == "INTEGER" || d == "REAL" || d == "TEXT" || d == "BLOB" ? "" : d.ToLowerInvariant()).ToArray();
        }

        static TdsType ColumnType(string declared, List<object> values)
        {
            switch (declared)
            {
                case "int": case "smallint": case "tinyint": case "integer":
                    return values.All(v => !(v is long) || (long)v >= int.MinValue && (long)v <= int.MaxValue) ? new TdsType(TdsType.IntN, 4) : new TdsType(TdsType.IntN, 8);
                case "bigint": return new TdsType(TdsType.IntN, 8);
                case "bit": return new TdsType(TdsType.BitN, 1);
                case "float": case "real": case "double": return new TdsType(TdsType.FltN, 8);
                case "datetime": case "smalldatetime": case "date": case "datetime2": return new TdsType(TdsType.DateTimeN, 8);
                case "uniqueidentifier": return new TdsType(TdsType.GuidN, 16);
                case "image": case "varbinary": case "binary":
                    return new TdsType(TdsType.VarBinary, 0xFFFF);
                case "decimal": case "numeric": case "money": case "smallmoney":
                    int scale = values.Select(v => Values.ToDecimal(v)).Select(d => (decimal.GetBits(d)[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max();
                    return new TdsType(TdsType.DecimalN, 17, 38, (byte)Math.Min(scale, 10));
                case "text": case "ntext": case "varchar": case "nvarchar": case "char": case "nchar": case "sysname":
                    return Text(values);
            }
            object first = values.FirstOrDefault();
            if (first is double) return new TdsType(TdsType.FltN, 8);
            if (first is string && values.All(v => v is string && Values.StoredDate.IsMatch((string)v))) return new TdsType(TdsType.DateTimeN, 8);
            if (first is string) return Text(values);
            if (first is byte[]) return new TdsType(TdsType.VarBinary, 0xFFFF);
            return ColumnType("int", values);
        }

        static TdsType Text(List<object> values)
        {
            return new TdsType(TdsType.NVarChar, values.Any(v => Values.ToText(v).Length > 4000) ? 0xFFFF : 8000);
        }

        /// <summary>Sends a result set: COLMETADATA, ROW tokens and DONE with the count of rows.</summary>
        void Send(ResultSet result)
        {
            Out.Byte(Tds.ColMetadata);
            Out.UInt16(result.Names.Length);
            for (int i = 0; i < result.Names.Length; i++)
            {
                Out.Int32(0);
                Out.UInt16(0x0001);
                result.Types[i].Write(Out);
                Out.BVarChar(result.Names[i]);
            }
            foreach (object[] row in result.Rows)
            {
                Out.Byte(Tds.Row);
                for (int i = 0; i < row.Length; i++) result.Types[i].WriteValue(Out, row[i]);
            }
            Done(result.Rows.Count, Tds.CmdSelect);
        }

        void Done(long count, ushort command)
        {
            Out.Done(m_Depth > 0 ? Tds.DoneInProc : Tds.Done, (ushort)(Tds.DoneMore | (count >= 0 ? Tds.DoneCount : 0)), command, Math.Max(count, 0));
        }

        public void Begin()
        {
            if (TranCount++ > 0) return;
            Execute("BEGIN");
            Out.EnvChange(8, BitConverter.GetBytes(++m_TransactionId), new byte[0]);
        }

        public void Commit()
        {
            if (TranCount == 0) throw new TSqlException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount > 0) return;
            Execute("COMMIT");
            Out.EnvChange(9, new byte[0], BitConverter.GetBytes(m_TransactionId));
        }

        public void Rollback()
        {
            if (TranCount == 0) throw new TSqlException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            Execute("ROLLBACK");
            Out.EnvChange(10, new byte[0], BitConverter.GetBytes(m_TransactionId));
        }

        /// <summary>Runs an SQLite call; its errors come back with the numbers SQL Server gives them.</summary>
        static T Sqlite<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException e)
            {
                string message = e.Message;
                int quote = message.IndexOf('\'');
                if (quote >= 0) message = message.Substring(quote + 1).TrimEnd('.', '\'');
                if (message.StartsWith("no such table: ")) throw new TSqlException(208, "Invalid object name '" + message.Substring(15) + "'.");
                if (message.StartsWith("no such column: ")) throw new TSqlException(207, "Invalid column name '" + message.Substring(16) + "'.");
                if (message.StartsWith("UNIQUE constraint failed")) throw new TSqlException(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key (" + message.Substring(26) + ").");
                if (message.StartsWith("NOT NULL constraint failed: ")) throw new TSqlException(515, "Cannot insert the value NULL into column '" + message.Substring(28) + "'; column does not allow nulls.");
                if (message.StartsWith("near \"")) throw new TSqlException(102, "Incorrect syntax near '" + message.Substring(6, Math.Max(0, message.IndexOf("\": ", 6) - 6)) + "'.");
                throw new TSqlException(50000, message);
            }
        }
    }
}
