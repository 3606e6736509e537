// Stand-in for SQL Server: turns one T-SQL statement into SQLite. Bracketed names and N'' strings, TOP,
// ISNULL, @@IDENTITY/SCOPE_IDENTITY, CONVERT/CAST, the date parts of DATEADD/DATEDIFF/DATEPART, '+' on
// strings, DELETE t / INSERT t without FROM/INTO, SELECT ... INTO #t, the column types of CREATE TABLE and
// ALTER TABLE ... ADD, and sys.tables (every table in the schema dbo). The functions it calls (getdate, tsql_add,
// tsql_convert, charindex, quotename, ...) are made by Functions in Values.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>A token, or a bracketed group: ( ... ) or CASE ... END.</summary>
    sealed class Node
    {
        public Token Token;
        public Token Open, Close;
        public List<Node> Items;

        public Node(Token token) { Token = token; }
        public Node(Token open, List<Node> items, Token close) { Open = open; Items = items; Close = close; }

        public bool IsGroup { get { return Items != null && Open.IsOp("("); } }
        public bool Is(string word) { return Token != null && Token.Is(word); }
        public bool IsOp(string op) { return Token != null && Token.IsOp(op); }
        /// <summary>Text that stands as a value (a call, a function name).</summary>
        public static Node Raw(string text) { return new Node(new Token(Tk.Raw, text)); }
        /// <summary>Keywords put in by the translation.</summary>
        public static Node Keyword(string text) { return new Node(new Token(Tk.Op, text)); }
    }

    static class Translator
    {
        static readonly HashSet<string> CharTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname"
        };

        static readonly Regex DateLiteral = new Regex(
            @"^(\d{4}[-/.]\d{1,2}[-/.]\d{1,2}|\d{1,2}/\d{1,2}/\d{4})( +\d{1,2}:\d{1,2}(:\d{1,2}(\.\d{1,7})?)?)?$");

        /// <summary>Translates a statement; the variables it names are added to <paramref name="variables"/>.</summary>
        public static string Translate(List<Token> tokens, ISet<string> variables)
        {
            int at = 0;
            List<Node> nodes = Tree(tokens, ref at, null);
            if (nodes.Count > 1 && nodes[0].Is("CREATE") && nodes[1].Is("TABLE"))
            {
                CreateTable(nodes);
            }
            int add = nodes.FindIndex(n => n.Is("ADD"));
            if (nodes.Count > 1 && nodes[0].Is("ALTER") && nodes[1].Is("TABLE") && add > 0 && add + 2 < nodes.Count)
            {
                // ALTER TABLE t ADD column type ...: the column as CREATE TABLE gives it.
                List<Node> column = nodes.GetRange(add + 1, nodes.Count - add - 1);
                Column(column);
                nodes.RemoveRange(add + 1, nodes.Count - add - 1);
                nodes.AddRange(column);
            }
            SelectInto(nodes);
            Rewrite(nodes);
            var sb = new StringBuilder();
            Emit(nodes, sb, variables);
            return sb.ToString();
        }

        static List<Node> Tree(List<Token> tokens, ref int at, string close)
        {
            var list = new List<Node>();
            while (at < tokens.Count)
            {
                Token t = tokens[at++];
                if (close != null && (close == ")" ? t.IsOp(")") : t.Is("END")))
                {
                    return list;
                }
                if (t.IsOp("(") || t.Is("CASE"))
                {
                    List<Node> items = Tree(tokens, ref at, t.IsOp("(") ? ")" : "END");
                    list.Add(new Node(t, items, tokens[at - 1]));
                }
                else
                {
                    list.Add(new Node(t));
                }
            }
            if (close != null)
            {
                throw new TSqlException(102, "Incorrect syntax near the end of the statement: '" + close + "' expected.");
            }
            return list;
        }

        /// <summary>SELECT ... INTO #t FROM ... becomes CREATE TEMP TABLE "#t" AS SELECT ... FROM ...</summary>
        static void SelectInto(List<Node> nodes)
        {
            if (nodes.Count == 0 || !nodes[0].Is("SELECT"))
            {
                return;
            }
            int into = nodes.FindIndex(n => n.Is("INTO"));
            if (into < 0 || into + 1 >= nodes.Count)
            {
                return;
            }
            Node table = nodes[into + 1];
            nodes.RemoveRange(into, 2);
            nodes.InsertRange(0, new[] { Node.Keyword(table.Token.Text.StartsWith("#") ? "CREATE TEMP TABLE" : "CREATE TABLE"), table, Node.Keyword("AS") });
        }

        static void Rewrite(List<Node> nodes)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                Node n = nodes[i];
                Node next = i + 1 < nodes.Count ? nodes[i + 1] : null;
                bool call = next != null && next.IsGroup;
                if (n.Token != null && n.Token.Kind == Tk.Word && call)
                {
                    string name = n.Token.Text.ToUpperInvariant();
                    if (name == "CONVERT" || name == "CAST")
                    {
                        Convert(n, next, name == "CAST");
                    }
                    else if ((name == "DATEADD" || name == "DATEDIFF" || name == "DATEPART" || name == "DATENAME") && next.Items.Count > 0)
                    {
                        next.Items[0] = new Node(new Token(Tk.String, next.Items[0].Token.Text.ToLowerInvariant()));
                    }
                    else if (name == "ISNULL")
                    {
                        n.Token = new Token(Tk.Raw, "IFNULL");
                    }
                    else if (name == "SCOPE_IDENTITY")
                    {
                        n.Token = new Token(Tk.Raw, "last_insert_rowid");
                    }
                    else if (name == "IDENTITY")
                    {
                        nodes[i] = Node.Raw("ROW_NUMBER() OVER ()");
                        nodes.RemoveAt(i + 1);
                        continue;
                    }
                }
                if (n.Is("sys") && next != null && next.IsOp(".") && i + 2 < nodes.Count && nodes[i + 2].Is("tables"))
                {
                    nodes[i] = Node.Raw("(SELECT name, 1 AS schema_id FROM sqlite_master WHERE type = 'table' AND name NOT LIKE '\\_\\_%' ESCAPE '\\' AND name NOT LIKE 'sqlite\\_%' ESCAPE '\\')");
                    nodes.RemoveRange(i + 1, 2);
                    continue;
                }
                if (n.Token != null && n.Token.Kind == Tk.Var && n.Token.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                {
                    nodes[i] = Node.Raw("last_insert_rowid()");
                }
                else if ((n.Is("dbo") || n.Token != null && n.Token.Kind == Tk.Quoted && n.Token.Text == "dbo") && next != null && next.IsOp("."))
                {
                    nodes.RemoveRange(i, 2);
                    i--;
                    continue;
                }
                else if (n.Is("DELETE") && next != null && !next.Is("FROM"))
                {
                    nodes.Insert(i + 1, Node.Keyword("FROM"));
                }
                else if (n.Is("INSERT") && next != null && !next.Is("INTO"))
                {
                    nodes.Insert(i + 1, Node.Keyword("INTO"));
                }
                else if (n.Token != null && n.Token.Kind == Tk.String && DateLiteral.IsMatch(n.Token.Text) && Values.TryDate(n.Token.Text, out DateTime date))
                {
                    // A date written as text compares with the stored ones as SQL Server compares dates.
                    n.Token = new Token(Tk.String, Values.DateText(date));
                }
                if (n.Items != null)
                {
                    Rewrite(n.Items);
                }
            }
            Top(nodes);
            Plus(nodes);
        }

        /// <summary>CONVERT(type, x[, style]) and CAST(x AS type) become tsql_convert('type', x[, style]).</summary>
        static void Convert(Node name, Node args, bool cast)
        {
            List<Node> items = args.Items;
            int typeStart, typeEnd;
            if (cast)
            {
                typeStart = items.FindLastIndex(n => n.Is("AS")) + 1;
                typeEnd = items.Count;
            }
            else
            {
                typeStart = 0;
                typeEnd = items.FindIndex(n => n.IsOp(","));
            }
            if (typeStart <= 0 && cast || typeEnd < 0)
            {
                throw new TSqlException(102, "Incorrect syntax near '" + name.Token.Text + "'.");
            }
            var type = new StringBuilder();
            foreach (Node n in items.GetRange(typeStart, typeEnd - typeStart))
            {
                type.Append(n.Token != null ? n.Token.Text : "(" + string.Join("", n.Items.Select(i => i.Token.Text)) + ")");
            }
            var typeNode = new Node(new Token(Tk.String, type.ToString().ToLowerInvariant()));
            if (cast)
            {
                items.RemoveRange(typeStart - 1, typeEnd - typeStart + 1);
                items.Insert(0, typeNode);
                items.Insert(1, new Node(new Token(Tk.Op, ",")));
            }
            else
            {
                items.RemoveRange(0, typeEnd);
                items.Insert(0, typeNode);
            }
            name.Token = new Token(Tk.Raw, "tsql_convert");
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n at the end of its level.</summary>
        static void Top(List<Node> nodes)
        {
            int top = nodes.FindIndex(n => n.Is("TOP"));
            if (top < 1 || top + 1 >= nodes.Count || !(nodes[top - 1].Is("SELECT") || nodes[top - 1].Is("DISTINCT")))
            {
                return;
            }
            Node count = nodes[top + 1];
            int remove = top + 2 < nodes.Count && nodes[top + 2].Is("PERCENT") ? 3 : 2;
            nodes.RemoveRange(top, remove);
            nodes.Add(Node.Keyword("LIMIT"));
            nodes.Add(count);
        }

        /// <summary>
        /// a + b, which T-SQL reads as a sum or as strings joined by the types of a and b, becomes
        /// tsql_add(a, b), which decides when the values are known. Terms are scanned left to right;
        /// '*', '/' and '%' bind tighter and stay inside a term.
        /// </summary>
        static void Plus(List<Node> nodes)
        {
            int i = 0;
            while (i < nodes.Count)
            {
                int start = i;
                int end = Term(nodes, i);
                if (end == i)
                {
                    i++;
                    continue;
                }
                var folded = new List<Node>(nodes.GetRange(start, end - start));
                bool plus = false;
                i = end;
                while (i < nodes.Count && (nodes[i].IsOp("+") || nodes[i].IsOp("-")))
                {
                    int next = Term(nodes, i + 1);
                    if (next == i + 1)
                    {
                        break;
                    }
                    List<Node> term = nodes.GetRange(i + 1, next - i - 1);
                    if (nodes[i].IsOp("+"))
                    {
                        var args = new List<Node>(folded) { new Node(new Token(Tk.Op, ",")) };
                        args.AddRange(term);
                        folded = new List<Node> { Node.Raw("tsql_add"), new Node(new Token(Tk.Op, "("), args, new Token(Tk.Op, ")")) };
                        plus = true;
                    }
                    else
                    {
                        folded.Add(nodes[i]);
                        folded.AddRange(term);
                    }
                    i = next;
                }
                if (plus)
                {
                    nodes.RemoveRange(start, i - start);
                    nodes.InsertRange(start, folded);
                    i = start + folded.Count;
                }
            }
        }

        /// <summary>The end of the term that starts at i (i itself when none starts there).</summary>
        static int Term(List<Node> nodes, int i)
        {
            int start = i;
            while (i < nodes.Count && (nodes[i].IsOp("-") || nodes[i].IsOp("+") || nodes[i].IsOp("~")))
            {
                i++;
            }
            if (i >= nodes.Count || !IsOperand(nodes[i]))
            {
                return start;
            }
            i++;
            while (i < nodes.Count)
            {
                if (nodes[i].IsGroup && (nodes[i - 1].Token != null && nodes[i - 1].Token.Kind != Tk.Op || nodes[i - 1].Is("OVER")))
                {
                    i++;
                }
                else if (nodes[i].Is("OVER") && nodes[i - 1].IsGroup)
                {
                    i++;
                }
                else if ((nodes[i].IsOp(".") || nodes[i].IsOp("*") || nodes[i].IsOp("/") || nodes[i].IsOp("%")) && i + 1 < nodes.Count)
                {
                    int next = nodes[i].IsOp(".") ? i + 2 : Term(nodes, i + 1);
                    if (next == i + 1) return i;
                    i = next;
                }
                else
                {
                    break;
                }
            }
            return i;
        }

        static bool IsOperand(Node n)
        {
            if (n.Items != null) return true;
            Token t = n.Token;
            return t.Kind == Tk.String || t.Kind == Tk.Number || t.Kind == Tk.Var || t.Kind == Tk.Quoted || t.Kind == Tk.Raw
                || t.Kind == Tk.Word && (!TSqlParser.Reserved.Contains(t.Text) || t.Is("LEFT") || t.Is("RIGHT")) || t.Is("NULL");
        }

        /// <summary>
        /// CREATE TABLE: T-SQL types stay (SQLite takes its affinity from the name), strings compare without case
        /// as SQL Server's default collation does, IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT, and the
        /// storage clauses (CLUSTERED, ON [PRIMARY], WITH (...)) go.
        /// </summary>
        static void CreateTable(List<Node> nodes)
        {
            Node body = nodes.FirstOrDefault(n => n.IsGroup);
            if (body == null) return;
            nodes.RemoveRange(nodes.IndexOf(body) + 1, nodes.Count - nodes.IndexOf(body) - 1);
            var columns = new List<List<Node>>();
            var current = new List<Node>();
            foreach (Node n in body.Items)
            {
                if (n.IsOp(",")) { columns.Add(current); current = new List<Node>(); }
                else current.Add(n);
            }
            columns.Add(current);
            string identity = null;
            foreach (List<Node> column in columns)
            {
                identity = Column(column) ?? identity;
            }
            // A table key on the identity column is the column itself now.
            columns.RemoveAll(c => identity != null && (c[0].Is("CONSTRAINT") || c[0].Is("PRIMARY")) && c.Any(n => n.Is("PRIMARY"))
                && c.Last().IsGroup && c.Last().Items.Count(n => !n.Is("ASC") && !n.Is("DESC")) == 1
                && c.Last().Items[0].Token.Text.Equals(identity, StringComparison.OrdinalIgnoreCase));
            body.Items = new List<Node>();
            foreach (List<Node> column in columns)
            {
                if (body.Items.Count > 0) body.Items.Add(new Node(new Token(Tk.Op, ",")));
                body.Items.AddRange(column);
            }
        }

        /// <summary>A column of CREATE TABLE or ALTER TABLE ... ADD; gives its name where it is the identity.</summary>
        static string Column(List<Node> column)
        {
            column.RemoveAll(n => n.Is("CLUSTERED") || n.Is("NONCLUSTERED"));
            for (int i = 0; i < column.Count; i++)
            {
                if (i + 1 < column.Count && (column[i].Is("WITH") && column[i + 1].IsGroup
                    || column[i].Is("ON") && column[i + 1].Token != null && column[i + 1].Token.Text.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)))
                {
                    column.RemoveRange(i--, 2);
                }
            }
            if (column.Count < 2 || column[0].Is("CONSTRAINT") || column[0].Is("PRIMARY") || column[0].Is("UNIQUE") || column[0].Is("FOREIGN") || column[0].Is("CHECK"))
            {
                return null;
            }
            string type = column[1].Token.Text;
            column[1] = Node.Keyword(type);
            // SQLite takes only numbers as a type's size: (max) goes.
            if (column.Count > 2 && column[2].IsGroup && column[2].Items.Any(n => n.Is("max"))) column.RemoveAt(2);
            int idx = column.FindIndex(n => n.Is("IDENTITY"));
            if (idx >= 0)
            {
                column.RemoveRange(idx, idx + 1 < column.Count && column[idx + 1].IsGroup ? 2 : 1);
                int pk = column.FindIndex(n => n.Is("PRIMARY"));
                if (pk >= 0) column.RemoveRange(pk, 2);
                column[1] = Node.Keyword("INTEGER PRIMARY KEY AUTOINCREMENT");
                if (column.Count > 2 && column[2].IsGroup) column.RemoveAt(2);
                return column[0].Token.Text;
            }
            if (CharTypes.Contains(type))
            {
                column.Insert(column.Count > 2 && column[2].IsGroup ? 3 : 2, Node.Keyword("COLLATE NOCASE"));
            }
            return null;
        }

        static void Emit(List<Node> nodes, StringBuilder sb, ISet<string> variables)
        {
            foreach (Node n in nodes)
            {
                if (n.Items != null)
                {
                    sb.Append(n.Open.IsOp("(") ? "(" : " CASE ");
                    Emit(n.Items, sb, variables);
                    sb.Append(n.Open.IsOp("(") ? ")" : " END ");
                    continue;
                }
                Token t = n.Token;
                switch (t.Kind)
                {
                    case Tk.Quoted:
                        sb.Append(" \"").Append(t.Text.Replace("\"", "\"\"")).Append('"');
                        break;
                    case Tk.Word:
                        if (t.Text.StartsWith("#")) sb.Append(" \"").Append(t.Text).Append('"');
                        else sb.Append(' ').Append(t.Text);
                        break;
                    case Tk.String:
                        sb.Append(" '").Append(t.Text.Replace("'", "''")).Append('\'');
                        break;
                    case Tk.Var:
                        if (t.Text.StartsWith("@@")) throw new TSqlException(137, "Must declare the scalar variable \"" + t.Text + "\".");
                        string name = t.Text.ToLowerInvariant();
                        variables.Add(name);
                        sb.Append(' ').Append(name);
                        break;
                    default:
                        sb.Append(' ').Append(t.Text);
                        break;
                }
            }
        }
    }
}
