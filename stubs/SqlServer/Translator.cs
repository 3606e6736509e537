// Stand-in for SQL Server: turns one T-SQL statement into SQLite. Bracketed names and N'' strings, TOP,
// ISNULL, @@IDENTITY/SCOPE_IDENTITY, CONVERT/CAST, the date parts of DATEADD/DATEDIFF/DATEPART, '+' on
// strings, DELETE t / INSERT t without FROM/INTO, SELECT ... INTO #t, the column types of CREATE TABLE and
// ALTER TABLE ... ADD, sys.tables (every table in the schema dbo) and the select items name = value. The
// functions it calls (getdate, tsql_add, tsql_convert, charindex, quotename, ...) are made by Functions in Values.cs.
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
            Index(nodes);
            if (nodes.Count > 2 && nodes[0].Is("ALTER") && nodes[1].Is("TABLE"))
            {
                nodes = AlterTable(nodes);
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
                if (n.Is("SELECT"))
                {
                    SelectAliases(nodes, i + 1);
                }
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
                else if (n.Token != null && n.Token.Kind == Tk.Var && n.Token.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))
                {
                    // The rows of the last INSERT, UPDATE or DELETE, as EF's "WHERE @@ROWCOUNT > 0" reads it.
                    nodes[i] = Node.Raw("changes()");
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

        /// <summary>The items name = value of a select list (T-SQL's name before the value) become value AS name.</summary>
        static void SelectAliases(List<Node> nodes, int at)
        {
            int start = at;
            for (int i = at; i <= nodes.Count; i++)
            {
                bool end = i == nodes.Count || nodes[i].Is("FROM") || nodes[i].Is("WHERE") || nodes[i].Is("INTO") || nodes[i].Is("UNION")
                    || nodes[i].Is("GROUP") || nodes[i].Is("ORDER");
                if (!end && !nodes[i].IsOp(","))
                {
                    continue;
                }
                if (i - start > 2 && nodes[start + 1].IsOp("=") && nodes[start].Token != null
                    && (nodes[start].Token.Kind == Tk.Word || nodes[start].Token.Kind == Tk.Quoted))
                {
                    Node name = nodes[start];
                    nodes.RemoveRange(start, 2);
                    nodes.Insert(i - 2, Node.Keyword("AS"));
                    nodes.Insert(i - 1, name);
                }
                if (end)
                {
                    return;
                }
                start = i + 1;
            }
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
        /// The types of the named items of a query that are computed by CAST(x AS type) or CONVERT(type, x), also within
        /// CASE ... END (as EF writes its booleans: CASE WHEN ... THEN cast(1 as bit) ... END AS [C1]); found at any depth,
        /// so that a column of an outer query named as the inner item has its type.
        /// </summary>
        public static Dictionary<string, string> CastTypes(List<Token> tokens)
        {
            var types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var itemStart = new Stack<int>();
            itemStart.Push(0);
            for (int i = 0; i < tokens.Count; i++)
            {
                Token t = tokens[i];
                if (t.IsOp("(")) itemStart.Push(i + 1);
                else if (t.IsOp(")") && itemStart.Count > 1) itemStart.Pop();
                else if (t.IsOp(",") || t.Is("SELECT")) { itemStart.Pop(); itemStart.Push(i + 1); }
                else if (t.Is("AS") && i + 1 < tokens.Count && tokens[i + 1].IsName && !(i + 2 < tokens.Count && tokens[i + 2].IsOp("(")))
                {
                    string type = FirstCastType(tokens, itemStart.Peek(), i);
                    if (type != null) types[tokens[i + 1].Text] = type;
                }
            }
            return types;
        }

        static string FirstCastType(List<Token> tokens, int from, int to)
        {
            for (int i = from; i + 1 < to; i++)
            {
                if (tokens[i + 1].IsOp("(") && (tokens[i].Is("CAST") || tokens[i].Is("CONVERT")))
                {
                    if (tokens[i].Is("CONVERT")) return tokens[i + 2].Text.ToLowerInvariant();
                    int depth = 0;
                    for (int j = i + 1; j < to; j++)
                    {
                        depth += tokens[j].IsOp("(") ? 1 : tokens[j].IsOp(")") ? -1 : 0;
                        if (depth == 1 && tokens[j].Is("AS") && j + 1 < to) return tokens[j + 1].Text.ToLowerInvariant();
                        if (depth == 0) break;
                    }
                }
            }
            return null;
        }

        /// <summary>A table's name without its schema: [dbo].[t] and dbo.t are t. The nodes of the name are taken out.</summary>
        static Node TableName(List<Node> nodes, int at)
        {
            while (at + 2 < nodes.Count && nodes[at + 1].IsOp("."))
            {
                nodes.RemoveRange(at, 2);
            }
            return nodes[at];
        }

        static Node Name(string text) { return new Node(new Token(Tk.Quoted, text)); }

        /// <summary>
        /// An index's name is the table's own in SQL Server and the database's in SQLite: CREATE [UNIQUE] [NONCLUSTERED]
        /// INDEX i ON t (...) and DROP INDEX i ON t name it "t.i".
        /// </summary>
        static void Index(List<Node> nodes)
        {
            int index = nodes.FindIndex(n => n.Is("INDEX"));
            bool create = nodes.Count > 0 && nodes[0].Is("CREATE"), drop = nodes.Count > 0 && nodes[0].Is("DROP");
            if (index < 1 || index > 3 || !create && !drop || index + 3 >= nodes.Count || !nodes[index + 2].Is("ON")) return;
            nodes.RemoveAll(n => n.Is("CLUSTERED") || n.Is("NONCLUSTERED"));
            index = nodes.FindIndex(n => n.Is("INDEX"));
            Node table = TableName(nodes, index + 3);
            nodes[index + 1] = Name(table.Token.Text + "." + nodes[index + 1].Token.Text);
            if (drop) nodes.RemoveRange(index + 2, nodes.Count - index - 2);
            else nodes.RemoveRange(nodes.FindIndex(index + 3, n => n.IsGroup) + 1, nodes.Count - nodes.FindIndex(index + 3, n => n.IsGroup) - 1);
        }

        /// <summary>
        /// ALTER TABLE as SQLite has it. ADD column (the column as CREATE TABLE writes it); ALTER COLUMN does nothing (SQLite's
        /// columns take any type and size); ADD CONSTRAINT ... FOREIGN KEY (c) REFERENCES p (k) becomes a trigger on p, named
        /// as the constraint, that deletes the rows referring to a deleted row (ON DELETE CASCADE) or refuses to delete it
        /// while rows refer to it, as SQL Server's error 547; DROP CONSTRAINT drops that trigger.
        /// </summary>
        static List<Node> AlterTable(List<Node> nodes)
        {
            Node table = TableName(nodes, 2);
            Node action = nodes.Count > 3 ? nodes[3] : null;
            Node next = nodes.Count > 4 ? nodes[4] : null;
            if (action == null) return nodes;
            if (action.Is("ADD") && next != null && next.Is("CONSTRAINT") && nodes.Count > 6 && nodes[6].Is("FOREIGN"))
            {
                string name = nodes[5].Token.Text;
                List<string> columns = nodes[8].Items.Where(n => !n.IsOp(",")).Select(n => n.Token.Text).ToList();
                int references = nodes.FindIndex(n => n.Is("REFERENCES"));
                Node parent = TableName(nodes, references + 1);
                List<string> keys = nodes[references + 2].Items.Where(n => !n.IsOp(",")).Select(n => n.Token.Text).ToList();
                int on = nodes.FindIndex(n => n.Is("DELETE"));
                bool cascade = on > 0 && on + 1 < nodes.Count && nodes[on + 1].Is("CASCADE");
                string match = string.Join(" AND ", columns.Select((c, i) => Quote(c) + " = OLD." + Quote(keys[i])));
                string body = cascade
                    ? "AFTER DELETE ON " + Quote(parent.Token.Text) + " BEGIN DELETE FROM " + Quote(table.Token.Text) + " WHERE " + match + "; END"
                    : "BEFORE DELETE ON " + Quote(parent.Token.Text) + " WHEN EXISTS (SELECT 1 FROM " + Quote(table.Token.Text) + " WHERE " + match
                      + ") BEGIN SELECT RAISE(ABORT, 'The DELETE statement conflicted with the REFERENCE constraint \"" + name.Replace("'", "''") + "\".'); END";
                return new List<Node> { Node.Raw("CREATE TRIGGER " + Quote(name) + " " + body) };
            }
            if (action.Is("DROP") && next != null && next.Is("CONSTRAINT"))
            {
                return new List<Node> { Node.Raw("DROP TRIGGER IF EXISTS " + Quote(nodes[5].Token.Text)) };
            }
            if (action.Is("ALTER") && next != null && next.Is("COLUMN"))
            {
                return new List<Node> { Node.Raw("SELECT 1 WHERE 0") };
            }
            if (action.Is("ADD") && next != null && !next.Is("CONSTRAINT"))
            {
                var create = new List<Node> { Node.Keyword("CREATE"), Node.Keyword("TABLE"), table,
                    new Node(new Token(Tk.Op, "("), nodes.GetRange(4, nodes.Count - 4), new Token(Tk.Op, ")")) };
                CreateTable(create);
                var added = new List<Node> { Node.Keyword("ALTER TABLE"), table, Node.Keyword("ADD COLUMN") };
                added.AddRange(create[3].Items);
                return added;
            }
            return nodes;
        }

        static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }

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
