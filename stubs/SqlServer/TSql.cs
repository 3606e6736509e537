// Stand-in for SQL Server: the T-SQL that the site sends, read into statements (lexer and parser).
// What SQLite runs as it is stays a plain SqlStatement; Translator.cs turns it into SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    enum Tk { Word, Quoted, Var, String, Number, Op, Raw }

    sealed class Token
    {
        public Tk Kind;
        public string Text;
        public int Position;

        public Token(Tk kind, string text, int position = -1)
        {
            Kind = kind;
            Text = text;
            Position = position;
        }

        public bool Is(string word) { return Kind == Tk.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == Tk.Op && Text == op; }
        public bool IsName { get { return Kind == Tk.Quoted || Kind == Tk.Word && !TSqlParser.Reserved.Contains(Text); } }
        public override string ToString() { return Text; }
    }

    /// <summary>An error as SQL Server reports it: number, message and the procedure it came from.</summary>
    sealed class TSqlException : Exception
    {
        public int Number;
        public string Procedure;

        public TSqlException(int number, string message) : base(message)
        {
            Number = number;
        }
    }

    static class Lexer
    {
        public static List<Token> Read(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = end < 0 ? sql.Length : end + 2;
                }
                else if (c == '\'' || (c == 'N' || c == 'n') && At(sql, i + 1) == '\'')
                {
                    // The N prefix is dropped, so N'x' and 'x' give the same String token. SQL
                    // Server types the first as nvarchar and the second as varchar.
                    i = c == '\'' ? i : i + 1;
                    tokens.Add(new Token(Tk.String, Quoted(sql, ref i, '\'', '\''), start));
                }
                else if (c == '[' || c == '"')
                {
                    // Double quotes always delimit a name here. SQL Server reads them as a string
                    // when QUOTED_IDENTIFIER is OFF.
                    tokens.Add(new Token(Tk.Quoted, Quoted(sql, ref i, c, c == '[' ? ']' : '"'), start));
                }
                else if (c == '0' && (At(sql, i + 1) == 'x' || At(sql, i + 1) == 'X'))
                {
                    // A binary constant, 0x1F8B...: SQLite writes it X'1F8B...'.
                    i += 2;
                    while (i < sql.Length && Uri.IsHexDigit(sql[i])) i++;
                    string hex = sql.Substring(start + 2, i - start - 2);
                    tokens.Add(new Token(Tk.Raw, "X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'", start));
                }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(At(sql, i + 1)))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if ((At(sql, i) == 'e' || At(sql, i) == 'E') && (char.IsDigit(At(sql, i + 1)) || "+-".IndexOf(At(sql, i + 1)) >= 0 && char.IsDigit(At(sql, i + 2))))
                    {
                        i += 2;
                        while (i < sql.Length && char.IsDigit(sql[i])) i++;
                    }
                    tokens.Add(new Token(Tk.Number, sql.Substring(start, i - start), start));
                }
                else if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '#' || sql[i] == '@' || sql[i] == '$')) i++;
                    tokens.Add(new Token(c == '@' ? Tk.Var : Tk.Word, sql.Substring(start, i - start), start));
                }
                else
                {
                    // T-SQL takes "< =" and "! =" with blanks inside the operator.
                    string op = c.ToString();
                    i++;
                    if ("<>!".IndexOf(c) >= 0)
                    {
                        int j = i;
                        while (j < sql.Length && (sql[j] == ' ' || sql[j] == '\t')) j++;
                        char d = At(sql, j);
                        if (d == '=' || c == '<' && d == '>' || c == '!' && (d == '<' || d == '>'))
                        {
                            op += d;
                            i = j + 1;
                        }
                    }
                    tokens.Add(new Token(Tk.Op, op, start));
                }
            }
            return tokens;
        }

        static char At(string s, int i) { return i < s.Length ? s[i] : '\0'; }

        static string Quoted(string sql, ref int i, char open, char close)
        {
            var sb = new StringBuilder();
            i++;
            while (true)
            {
                if (i >= sql.Length)
                {
                    throw new TSqlException(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                }
                if (sql[i] == close)
                {
                    if (At(sql, i + 1) != close)
                    {
                        i++;
                        return sb.ToString();
                    }
                    i++;
                }
                sb.Append(sql[i++]);
            }
        }
    }

    abstract class Stmt { }

    sealed class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    sealed class IfStmt : Stmt { public List<Token> Condition; public Stmt Then, Else; }
    sealed class WhileStmt : Stmt { public List<Token> Condition; public Stmt Body; }
    /// <summary>DECLARE @t TABLE (...): its column definitions, with the brackets.</summary>
    sealed class DeclareTableStmt : Stmt { public string Name; public List<Token> Columns; }
    sealed class DeclareStmt : Stmt { public List<Param> Variables = new List<Param>(); }
    sealed class SetStmt : Stmt { public string Variable, Option; public List<Token> Value; }
    sealed class ReturnStmt : Stmt { public List<Token> Value; }
    sealed class TranStmt : Stmt { public string Kind; }
    sealed class CreateProcStmt : Stmt { public string Name, Text; public bool Alter; }
    sealed class DropProcStmt : Stmt { public string Name; }
    sealed class SqlStmt : Stmt { public List<Token> Tokens; }

    sealed class ExecStmt : Stmt
    {
        public List<Token> Dynamic;
        public string Procedure, ReturnVariable;
        public List<ExecArg> Args = new List<ExecArg>();
    }

    sealed class ExecArg
    {
        public string Name;
        public List<Token> Value;
        public bool Output;
    }

    /// <summary>A declared variable or parameter: name, type, default and OUTPUT.</summary>
    sealed class Param
    {
        public string Name, Type;
        public List<Token> Default;
        public bool Output;
    }

    /// <summary>A stored procedure as created: its parameters and body.</summary>
    sealed class Procedure
    {
        public string Name;
        public List<Param> Params;
        public BlockStmt Body;
    }

    sealed class TSqlParser
    {
        public static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "AS", "ON", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "CROSS", "FULL",
            "GROUP", "BY", "ORDER", "HAVING", "UNION", "ALL", "DISTINCT", "TOP", "LIKE", "IN", "IS", "BETWEEN", "EXISTS", "CASE",
            "WHEN", "THEN", "ELSE", "END", "SET", "VALUES", "INTO", "INSERT", "UPDATE", "DELETE", "ASC", "DESC", "ESCAPE",
            "COLLATE", "WITH", "DECLARE", "IF", "BEGIN", "EXEC", "EXECUTE", "RETURN", "CREATE", "DROP", "ALTER", "TRUNCATE",
            "COMMIT", "ROLLBACK", "PRINT", "WHILE", "OUTPUT", "OUT", "EXCEPT", "INTERSECT", "PERCENT"
        };

        static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "EXEC", "EXECUTE",
            "RETURN", "CREATE", "DROP", "ALTER", "TRUNCATE", "COMMIT", "ROLLBACK", "PRINT", "WHILE"
        };

        readonly List<Token> m_Tokens;
        readonly string m_Sql;
        int m_Index;

        TSqlParser(string sql)
        {
            m_Sql = sql;
            m_Tokens = Lexer.Read(sql);
        }

        Token Peek(int ahead = 0) { return m_Index + ahead < m_Tokens.Count ? m_Tokens[m_Index + ahead] : null; }
        Token Next() { return m_Tokens[m_Index++]; }
        bool AtStart(Token t) { return t == null || t.IsOp(";") || t.Kind == Tk.Word && Starts.Contains(t.Text); }

        public static List<Stmt> ParseBatch(string sql)
        {
            var parser = new TSqlParser(sql);
            var list = new List<Stmt>();
            while (parser.SkipSemicolons())
            {
                list.Add(parser.Statement());
            }
            return list;
        }

        public static Procedure ParseProcedure(string text)
        {
            var parser = new TSqlParser(text);
            parser.m_Index = 2;
            var proc = new Procedure { Name = parser.ObjectName() };
            bool paren = parser.Peek() != null && parser.Peek().IsOp("(");
            if (paren) parser.Next();
            proc.Params = parser.Params(t => t.Is("AS") || t.Is("WITH") || t.IsOp(")"));
            if (paren) parser.Next();
            // Options between the parameters and AS, such as WITH RECOMPILE, are skipped and have
            // no effect, unlike in SQL Server.
            while (!parser.Next().Is("AS")) { }
            proc.Body = new BlockStmt();
            while (parser.SkipSemicolons())
            {
                proc.Body.Body.Add(parser.Statement());
            }
            return proc;
        }

        /// <summary>Parameter definitions as sp_executesql takes them: "@a int, @b nvarchar(50) OUTPUT".</summary>
        public static List<Param> ParseParams(string text)
        {
            return new TSqlParser(text).Params(t => false);
        }

        bool SkipSemicolons()
        {
            while (Peek() != null && Peek().IsOp(";")) m_Index++;
            return Peek() != null;
        }

        List<Param> Params(Func<Token, bool> end)
        {
            var list = new List<Param>();
            while (Peek() != null && Peek().Kind == Tk.Var && !end(Peek()))
            {
                var p = new Param { Name = Next().Text };
                if (Peek() != null && Peek().Is("AS")) Next();
                p.Type = TypeName();
                for (int depth = 0; Peek() != null && (depth > 0 || !Peek().IsOp(",") && !end(Peek())); )
                {
                    Token t = Next();
                    if (t.Is("OUTPUT") || t.Is("OUT"))
                    {
                        p.Output = true;
                    }
                    else if (p.Default != null || t.IsOp("="))
                    {
                        depth += t.IsOp("(") ? 1 : t.IsOp(")") ? -1 : 0;
                        if (p.Default == null) p.Default = new List<Token>();
                        else p.Default.Add(t);
                    }
                }
                list.Add(p);
                if (Peek() != null && Peek().IsOp(",")) Next();
            }
            return list;
        }

        string TypeName()
        {
            string type = Next().Text;
            if (Peek() != null && Peek().IsOp("("))
            {
                var sb = new StringBuilder(type);
                while (!Peek().IsOp(")")) sb.Append(Next().Text);
                type = sb.Append(Next().Text).ToString();
            }
            return type.ToLowerInvariant();
        }

        string ObjectName()
        {
            string name = Next().Text;
            // Only the last part of a dotted name is kept, so schema.name and name give the same
            // name here. SQL Server tells schemas apart.
            while (Peek() != null && Peek().IsOp(".")) { Next(); name = Next().Text; }
            return name;
        }

        Stmt Statement()
        {
            Token t = Next();
            switch (t.Text.ToUpperInvariant())
            {
                case "BEGIN":
                    if (Peek() != null && (Peek().Is("TRAN") || Peek().Is("TRANSACTION")))
                    {
                        Next();
                        SkipTransactionName();
                        return new TranStmt { Kind = "BEGIN" };
                    }
                    var block = new BlockStmt();
                    while (SkipSemicolons() && !Peek().Is("END"))
                    {
                        block.Body.Add(Statement());
                    }
                    if (Peek() == null) throw Syntax("BEGIN");
                    Next();
                    return block;
                case "IF":
                    var stmt = new IfStmt { Condition = Until(false) };
                    SkipSemicolons();
                    stmt.Then = Statement();
                    SkipSemicolons();
                    if (Peek() != null && Peek().Is("ELSE"))
                    {
                        Next();
                        SkipSemicolons();
                        stmt.Else = Statement();
                    }
                    return stmt;
                case "WHILE":
                    var loop = new WhileStmt { Condition = Until(false) };
                    SkipSemicolons();
                    loop.Body = Statement();
                    return loop;
                case "DECLARE":
                    if (Peek() != null && Peek().Kind == Tk.Var && Peek(1) != null && Peek(1).Is("TABLE"))
                    {
                        var table = new DeclareTableStmt { Name = Next().Text, Columns = new List<Token>() };
                        Next();
                        for (int depth = 0; Peek() != null && (table.Columns.Count == 0 || depth > 0); )
                        {
                            Token c = Next();
                            depth += c.IsOp("(") ? 1 : c.IsOp(")") ? -1 : 0;
                            table.Columns.Add(c);
                        }
                        return table;
                    }
                    return new DeclareStmt { Variables = Params(AtStart) };
                case "SET":
                    if (Peek().Kind == Tk.Var)
                    {
                        string name = Next().Text;
                        if (!Next().IsOp("=")) throw Syntax(name);
                        return new SetStmt { Variable = name, Value = Until(false) };
                    }
                    return new SetStmt { Option = Next().Text, Value = Until(false) };
                case "EXEC":
                case "EXECUTE":
                    return Exec();
                case "RETURN":
                    return new ReturnStmt { Value = AtStart(Peek()) ? null : Until(false) };
                case "COMMIT":
                case "ROLLBACK":
                    if (Peek() != null && (Peek().Is("TRAN") || Peek().Is("TRANSACTION") || Peek().Is("WORK"))) Next();
                    // A savepoint name after ROLLBACK is dropped, so every ROLLBACK gives the same
                    // TranStmt. SQL Server rolls back only to the named savepoint.
                    SkipTransactionName();
                    return new TranStmt { Kind = t.Text.ToUpperInvariant() };
                case "CREATE":
                case "ALTER":
                    if (Peek() != null && (Peek().Is("PROC") || Peek().Is("PROCEDURE")))
                    {
                        // CREATE PROCEDURE takes the rest of the batch.
                        Next();
                        string name = ObjectName();
                        // Nothing checks that CREATE or ALTER PROCEDURE opens the batch. SQL
                        // Server rejects it when other statements come before it.
                        string text = m_Sql.Substring(t.Position);
                        m_Index = m_Tokens.Count;
                        return new CreateProcStmt { Name = name, Text = text, Alter = t.Is("ALTER") };
                    }
                    break;
                case "DROP":
                    if (Peek() != null && (Peek().Is("PROC") || Peek().Is("PROCEDURE")))
                    {
                        Next();
                        // One name is read, so a list of names or IF EXISTS is not handled, though
                        // SQL Server accepts both.
                        return new DropProcStmt { Name = ObjectName() };
                    }
                    break;
            }
            m_Index--;
            return new SqlStmt { Tokens = Until(true) };
        }

        void SkipTransactionName()
        {
            if (Peek() != null && (Peek().Kind == Tk.Var || Peek().Kind == Tk.Word && !Starts.Contains(Peek().Text))) Next();
        }

        ExecStmt Exec()
        {
            var exec = new ExecStmt();
            if (Peek().IsOp("("))
            {
                exec.Dynamic = Until(false);
                return exec;
            }
            if (Peek().Kind == Tk.Var && Peek(1) != null && Peek(1).IsOp("="))
            {
                exec.ReturnVariable = Next().Text;
                Next();
            }
            exec.Procedure = ObjectName();
            List<Token> rest = Until(false, true);
            int i = 0;
            while (i < rest.Count)
            {
                var arg = new ExecArg { Value = new List<Token>() };
                if (rest[i].Kind == Tk.Var && i + 1 < rest.Count && rest[i + 1].IsOp("="))
                {
                    arg.Name = rest[i].Text;
                    i += 2;
                }
                for (int depth = 0; i < rest.Count && (depth > 0 || !rest[i].IsOp(",")); i++)
                {
                    depth += rest[i].IsOp("(") ? 1 : rest[i].IsOp(")") ? -1 : 0;
                    if (rest[i].Is("OUTPUT") || rest[i].Is("OUT")) arg.Output = true;
                    else arg.Value.Add(rest[i]);
                }
                i++;
                exec.Args.Add(arg);
            }
            return exec;
        }

        /// <summary>
        /// The tokens up to the start of the next statement. A statement of plain SQL may hold the keywords
        /// that start others: UPDATE ... SET, INSERT ... SELECT, UNION SELECT, CASE ... END, and any within brackets.
        /// </summary>
        List<Token> Until(bool sql, bool allowEmpty = false)
        {
            var list = new List<Token>();
            Token first = Peek();
            int depth = 0, cases = 0;
            bool setSeen = false, sourceSeen = false;
            while (Peek() != null)
            {
                Token t = Peek();
                if (depth == 0 && cases == 0 && list.Count > 0 || depth == 0 && cases == 0 && !sql)
                {
                    if (t.IsOp(";")) break;
                    // ... REFERENCES t (k) ON DELETE CASCADE: DELETE and UPDATE after ON start no statement.
                    bool start = t.Kind == Tk.Word && Starts.Contains(t.Text) && !(sql && list.Count == 0)
                        && !(list.Count > 0 && list[list.Count - 1].Is("ON") && (t.Is("DELETE") || t.Is("UPDATE")));
                    if (start && sql && t.Is("SET") && first.Is("UPDATE") && !setSeen)
                    {
                        setSeen = true;
                    }
                    else if (start && sql && t.Is("SELECT") && list.Count > 0 && (list[list.Count - 1].Is("UNION") || list[list.Count - 1].Is("ALL")
                        || list[list.Count - 1].Is("EXCEPT") || list[list.Count - 1].Is("INTERSECT")))
                    {
                    }
                    else if (start && sql && (t.Is("SELECT") || t.Is("EXEC") || t.Is("EXECUTE")) && first.Is("INSERT") && !sourceSeen)
                    {
                        sourceSeen = true;
                    }
                    else if (start)
                    {
                        break;
                    }
                }
                if (t.IsOp("(")) depth++;
                else if (t.IsOp(")")) depth--;
                else if (t.Is("CASE")) cases++;
                else if (t.Is("END") && cases > 0) cases--;
                else if (t.Is("VALUES")) sourceSeen = true;
                list.Add(Next());
            }
            if (list.Count == 0 && !allowEmpty) throw Syntax(Peek() == null ? "end of batch" : Peek().Text);
            return list;
        }

        static TSqlException Syntax(string near)
        {
            return new TSqlException(102, "Incorrect syntax near '" + near + "'.");
        }
    }
}
