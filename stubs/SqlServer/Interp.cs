// Stand-in for SQL Server (not Microsoft code): runs T-SQL statements. Control flow, variables,
// procedures, functions and table types run here; each data statement is rewritten into SQLite.
using System.Globalization;
using System.Text;

namespace SqlServer;

public class Var { public string Type; public object Value; }

public class Scope
{
    public Dictionary<string, Var> Vars = new(StringComparer.OrdinalIgnoreCase);
    public Dictionary<string, string> TableVars = new(StringComparer.OrdinalIgnoreCase);
    public List<string> Drops = new();
    public object ReturnValue;
    public bool Returned, Broke, Continued;
    public string ErrorMessage;
}

public class ProcParam { public string Name, Type; public List<Token> Default; public bool Output; }
public class Proc { public List<ProcParam> Params; public List<Stmt> Body; public string ReturnType; public List<Token> Columns; }

public class Interp
{
    public Database Db;
    public readonly int Session;
    public bool NoCount, FmtOnly;
    public int TranCount;
    public long RowCount;
    public List<object> Out = new();          // ResultSet, or long (rows a statement changed)
    int tableCounter;

    public Interp(int session, Database db) { Session = session; Db = db; }

    // ---------------------------------------------------------------- batches and procedures

    public void RunBatch(string sql, Scope scope)
    {
        foreach (var s in new Parser(sql).ParseBatch()) Exec(s, scope);
        Cleanup(scope);
    }

    void Cleanup(Scope sc)
    {
        foreach (var t in sc.Drops) Db.Run("DROP TABLE IF EXISTS temp." + Lexer.QuoteId(t), Param(sc));
        sc.Drops.Clear();
        Db.SchemaChanged();
    }

    public Proc GetModule(string name, string kind)
    {
        name = name.Trim('[', ']');
        if (!Db.Modules.TryGetValue(name, out var m))
        {
            var rs = Db.Run("SELECT definition, xtype FROM __modules WHERE name = @n", _ => name).rs;
            if (rs.Rows.Count == 0) return null;
            m = ((string)rs.Rows[0][0], null);
        }
        if (m.parsed == null) { m.parsed = ParseModule(m.text); Db.Modules[name] = m; }
        return (Proc)m.parsed;
    }

    /// <summary>Runs a stored procedure with named or positional arguments; returns its status.</summary>
    public int CallProc(string name, List<(string name, object value, bool output)> args, Scope caller = null)
    {
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return ExecuteSql(args);
        if (name.EndsWith("sp_tablecollations_100", StringComparison.OrdinalIgnoreCase)) return TableCollations((string)args[0].value);
        var p = GetModule(name, "P") ?? throw new SqlError($"Could not find stored procedure '{name}'.", 2812);
        var sc = new Scope();
        Bind(p, args, sc);
        // As in SQL Server, SET NOCOUNT inside a procedure lasts only until it returns.
        bool noCount = NoCount;
        try { foreach (var s in p.Body) { Exec(s, sc); if (sc.Returned) break; } }
        finally { NoCount = noCount; }
        Cleanup(sc);
        return sc.ReturnValue == null ? 0 : Convert.ToInt32(sc.ReturnValue);
    }

    void Bind(Proc p, List<(string name, object value, bool output)> args, Scope sc)
    {
        for (int k = 0; k < p.Params.Count; k++)
        {
            var pp = p.Params[k];
            int idx = args.FindIndex(a => a.name != null && a.name.Equals(pp.Name, StringComparison.OrdinalIgnoreCase));
            if (idx < 0 && k < args.Count && args[k].name == null) idx = k;
            if (idx >= 0 && args[idx].value is List<object[]> rows) { sc.TableVars[pp.Name] = LoadTable(pp.Type, rows, sc); continue; }
            if (idx < 0 && GetModule(pp.Type, "TT") != null) { sc.TableVars[pp.Name] = LoadTable(pp.Type, new List<object[]>(), sc); continue; }
            object v;
            if (idx >= 0) v = args[idx].value;
            else if (pp.Default != null) v = Eval(pp.Default, sc);
            else throw new SqlError($"Procedure or function expects parameter '{pp.Name}', which was not supplied.", 201);
            sc.Vars[pp.Name] = new Var { Type = pp.Type, Value = Coerce(pp.Type, v) };
        }
    }

    /// <summary>A table-valued parameter: a temporary table of the table type, holding the rows sent.</summary>
    string LoadTable(string typeName, List<object[]> rows, Scope sc)
    {
        var tt = GetModule(typeName, "TT") ?? throw new SqlError($"Cannot find data type {typeName}.", 2715);
        string name = NewTableVar(sc, tt.Columns);
        if (rows.Count > 0)
        {
            int n = rows[0].Length;
            string sql = "INSERT INTO temp." + Lexer.QuoteId(name) + " VALUES (" + string.Join(",", Enumerable.Range(0, n).Select(k => "@p" + k)) + ")";
            foreach (var r in rows) Db.Run(sql, pn => r[int.Parse(pn[2..])]);
        }
        return name;
    }

    string NewTableVar(Scope sc, List<Token> columns)
    {
        string name = $"@tv{Session}_{++tableCounter}";
        Db.Run("CREATE TEMP TABLE " + Lexer.QuoteId(name) + " (" + ColumnDefs(columns, sc, false) + ")", Param(sc));
        sc.Drops.Add(name);
        return name;
    }

    int ExecuteSql(List<(string name, object value, bool output)> args)
    {
        var sc = new Scope();
        string sql = (string)args[0].value;
        if (args.Count > 1 && args[1].value is string decl)
        {
            var dt = Lexer.Lex(decl);
            var p = new Proc { Params = ParseParams(dt, 0, dt.Count) };
            // OUTPUT parameters of sp_executesql exist only in the new scope and are never copied
            // back to the caller. SQL Server assigns them to the caller's variables when the batch
            // ends.
            Bind(p, args.Skip(2).ToList(), sc);
        }
        RunBatch(sql, sc);
        return 0;
    }

    /// <summary>What SqlBulkCopy asks before a bulk load: one row per column, no collation name.</summary>
    int TableCollations(string table)
    {
        string t = table.Split('.').Last().Trim('[', ']');
        var info = Db.Run("SELECT cid + 1, name, NULL, NULL FROM pragma_table_info(@t)", _ => t).rs;
        info.Columns[0].Kind = ColKind.Int; info.Columns[1].Kind = ColKind.String;
        info.Columns[2].Kind = ColKind.Binary; info.Columns[3].Kind = ColKind.String;
        Out.Add(info);
        return 0;
    }

    // ---------------------------------------------------------------- statements

    void Exec(Stmt s, Scope sc)
    {
        if (sc.Returned || sc.Broke || sc.Continued) return;
        switch (s)
        {
            case BlockStmt b:
                foreach (var x in b.Body) Exec(x, sc);
                break;
            case IfStmt f:
                if (Cond(f.Cond, sc)) Exec(f.Then, sc);
                else if (f.Else != null) Exec(f.Else, sc);
                break;
            case WhileStmt w:
                while (!sc.Returned && Cond(w.Cond, sc))
                {
                    Exec(w.Body, sc);
                    sc.Continued = false;
                    if (sc.Broke) { sc.Broke = false; break; }
                }
                break;
            case TryStmt t:
                try { Exec(t.Try, sc); }
                catch (SqlError e) { sc.ErrorMessage = e.Message; Exec(t.Catch, sc); }
                break;
            case ModuleStmt m:
                Define(m, sc);
                break;
            case WordStmt w:
                Word(w, sc);
                break;
            case SqlStmt q:
                Sql(q.T, sc);
                break;
        }
    }

    void Word(WordStmt w, Scope sc)
    {
        var t = w.T;
        switch (w.Word)
        {
            case "DECLARE":
                foreach (var part in Split(t, 1, t.Count))
                {
                    string name = part[0].Text;
                    int k = 1;
                    if (k < part.Count && part[k].Is("AS")) k++;
                    if (k < part.Count && part[k].Is("TABLE"))
                    {
                        sc.TableVars[name] = NewTableVar(sc, part.GetRange(k + 2, part.Count - k - 3));
                        continue;
                    }
                    int eq = part.FindIndex(x => x.Kind == Tk.Op && x.Text == "=");
                    string type = Text(part, k, eq < 0 ? part.Count : eq);
                    sc.Vars[name] = new Var { Type = type, Value = eq < 0 ? null : Coerce(type, Eval(part.GetRange(eq + 1, part.Count - eq - 1), sc)) };
                }
                break;
            case "SET":
                if (t.Count > 2 && t[1].Kind == Tk.Var && t[2].Kind == Tk.Op && t[2].Text is "=" or "+=" or "-=")
                {
                    var v = Lookup(t[1].Text, sc);
                    var expr = t.GetRange(3, t.Count - 3);
                    object value = Eval(expr, sc);
                    if (t[2].Text != "=")
                        value = Eval(Lexer.Lex("@__a " + t[2].Text[0] + " @__b"), sc, new() { ["@__a"] = v.Value, ["@__b"] = value });
                    v.Value = Coerce(v.Type, value);
                }
                else if (t.Count > 2 && t[1].Is("NOCOUNT")) NoCount = t[2].Is("ON");
                else if (t.Count > 2 && t[1].Is("FMTONLY")) FmtOnly = t[2].Is("ON");
                break;
            case "EXEC":
                ExecStatement(t, sc);
                break;
            case "RETURN":
                if (t.Count > 1) sc.ReturnValue = Eval(t.GetRange(1, t.Count - 1), sc);
                sc.Returned = true;
                break;
            case "BREAK": sc.Broke = true; break;
            case "CONTINUE": sc.Continued = true; break;
            case "RAISERROR":
                {
                    var args = Split(t, 2, t.Count - 1).Select(a => Eval(a, sc)).ToList();
                    string msg = Convert.ToString(args[0], CultureInfo.InvariantCulture) ?? "";
                    int ai = 3;
                    msg = System.Text.RegularExpressions.Regex.Replace(msg, "%[sdi]", _ => ai < args.Count ? Convert.ToString(args[ai++], CultureInfo.InvariantCulture) : "");
                    // A severity of 10 or less throws nothing, and the formatted message is
                    // dropped. SQL Server instead sends it to the client as an informational
                    // message. Only %s, %d and %i are replaced, without width or precision flags.
                    if (args.Count < 2 || Convert.ToInt32(args[1]) > 10) throw new SqlError(msg);
                    break;
                }
            case "THROW":
                {
                    var args = Split(t, 1, t.Count).Select(a => Eval(a, sc)).ToList();
                    // THROW with no arguments rethrows the saved message with number 50000. SQL
                    // Server's rethrow keeps the number of the error that was caught.
                    throw new SqlError(args.Count > 1 ? Convert.ToString(args[1], CultureInfo.InvariantCulture) : sc.ErrorMessage ?? "", args.Count > 0 ? Convert.ToInt32(args[0]) : 50000);
                }
            case "BEGINTRAN": Begin(); break;
            case "COMMIT": Commit(); break;
            case "ROLLBACK": Rollback(); break;
            case "USE": Db = Database.Get(t[1].Text); break;
        }
    }

    // ---------------------------------------------------------------- transactions

    public byte[] Descriptor => BitConverter.GetBytes((long)Session);

    public void Begin()
    {
        if (TranCount++ > 0) return;
        // When another session already holds the one SQLite transaction, no transaction is begun
        // for this session. In SQL Server each session has its own transaction.
        if (Db.TxnOwner == 0) { Db.Exec("BEGIN"); Db.TxnOwner = Session; }
    }

    public void Commit()
    {
        if (TranCount == 0) throw new SqlError("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3902);
        if (--TranCount > 0) return;
        if (Db.TxnOwner == Session) { Db.TxnOwner = 0; Db.Exec("COMMIT"); }
    }

    public void Rollback()
    {
        if (TranCount == 0) throw new SqlError("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", 3903);
        TranCount = 0;
        if (Db.TxnOwner == Session) { Db.TxnOwner = 0; Db.Exec("ROLLBACK"); Db.Modules.Clear(); Db.SchemaChanged(); }
    }

    // ---------------------------------------------------------------- EXEC

    void ExecStatement(List<Token> t, Scope sc)
    {
        int k = 1;
        string retVar = null;
        if (k + 1 < t.Count && t[k].Kind == Tk.Var && t[k + 1].Text == "=") { retVar = t[k].Text; k += 2; }
        if (k < t.Count && t[k].Kind == Tk.LParen)
        {
            string sql = Convert.ToString(Eval(t.GetRange(k + 1, t.Count - k - 2), sc), CultureInfo.InvariantCulture);
            RunBatch(sql, new Scope());
            return;
        }
        if (t[k].Kind == Tk.Var)
        {
            // EXEC @sql: the text of a variable
            RunBatch(Convert.ToString(Lookup(t[k].Text, sc).Value, CultureInfo.InvariantCulture), new Scope());
            return;
        }
        string name = t[k].Text;
        k++;
        while (k < t.Count && t[k].Kind == Tk.Dot) { k++; if (k < t.Count && t[k].IsName) name = t[k++].Text; }
        var args = new List<(string, object, bool)>();
        var outputs = new List<(int, string)>();
        foreach (var a in Split(t, k, t.Count))
        {
            string pname = null;
            var expr = a;
            if (a.Count > 2 && a[0].Kind == Tk.Var && a[1].Text == "=") { pname = a[0].Text; expr = a.GetRange(2, a.Count - 2); }
            bool output = expr.Count > 1 && (expr[^1].Is("OUTPUT") || expr[^1].Is("OUT"));
            if (output) { expr = expr.GetRange(0, expr.Count - 1); outputs.Add((args.Count, expr[0].Text)); }
            object v = expr.Count == 1 && expr[0].Kind == Tk.Var && sc.TableVars.TryGetValue(expr[0].Text, out var tv)
                ? Db.Run("SELECT * FROM temp." + Lexer.QuoteId(tv), Param(sc)).rs.Rows
                : expr.Count == 1 && expr[0].Is("DEFAULT") ? null : Eval(expr, sc);
            if (expr.Count == 1 && expr[0].Is("DEFAULT")) continue;
            args.Add((pname, v, output));
        }
        // The OUTPUT arguments collected above are never written back to the caller's variables
        // after the call. SQL Server assigns each OUTPUT parameter's final value to the caller's
        // variable. Nested calls also have no depth limit here, while SQL Server stops at 32
        // levels.
        int rc = CallProc(name, args, sc);
        if (retVar != null) Lookup(retVar, sc).Value = (long)rc;
    }

    // ---------------------------------------------------------------- modules

    void Define(ModuleStmt m, Scope sc)
    {
        var t = m.T;
        int k = 1;
        if (t[1].Is("OR")) k = 3;
        k++;
        string name = t[k].Text;
        while (k + 2 < t.Count && t[k + 1].Kind == Tk.Dot) { k += 2; name = t[k].Text; }
        string kind = m.Kind;
        if (kind == "V")
        {
            int asAt = t.FindIndex(k, x => x.Is("AS"));
            if (m.Alter) Db.Run("DROP VIEW IF EXISTS " + Lexer.QuoteId(name), Param(sc));
            Db.Run("CREATE VIEW " + Lexer.QuoteId(name) + " AS " + Translate(t.GetRange(asAt + 1, t.Count - asAt - 1), sc, out _).Single(), Param(sc));
            Db.SchemaChanged();
            return;
        }
        var exists = Db.Run("SELECT id FROM __modules WHERE name = @n", _ => name).rs.Rows.Count > 0;
        if (m.Alter && !exists && !t[1].Is("OR")) throw new SqlError($"Cannot alter '{name}' because it does not exist.", 208);
        if (!m.Alter && exists) throw new SqlError($"There is already an object named '{name}' in the database.", 2714);
        string text = m.Text;
        if (m.Alter) text = "CREATE" + text[(t[t[1].Is("OR") ? 2 : 0].End - t[0].Pos)..];
        ParseModule(text);   // a syntax error is reported now, as the server does
        Db.Run("INSERT OR REPLACE INTO __modules (name, xtype, definition, id) VALUES (@n, @x, @d, (SELECT IFNULL(MAX(id), 0) + 1 FROM __modules))",
            pn => pn == "@n" ? name : pn == "@x" ? kind : text);
        Db.Modules.Remove(name);
        if (kind == "FN") RegisterFunction(name);
    }

    /// <summary>The header (parameters, return type, table-type columns) and body of a module.</summary>
    Proc ParseModule(string text)
    {
        var t = Lexer.Lex(text);
        int k = 1;
        string kind = t[k].U;
        k++;
        while (k + 2 < t.Count && t[k + 1].Kind == Tk.Dot) k += 2;
        k++;
        var p = new Proc();
        if (kind == "TYPE")
        {
            int open = t.FindIndex(k, x => x.Kind == Tk.LParen);
            p.Columns = t.GetRange(open + 1, Close(t, open) - open - 1);
            return p;
        }
        int asAt = k, depth = 0;
        for (; asAt < t.Count; asAt++)
        {
            if (t[asAt].Kind == Tk.LParen) depth++;
            else if (t[asAt].Kind == Tk.RParen) depth--;
            else if (depth == 0 && t[asAt].Is("AS")) break;
        }
        int headEnd = asAt;
        if (kind == "FUNCTION")
        {
            int ret = t.FindLastIndex(asAt, x => x.Is("RETURNS"));
            p.ReturnType = Text(t, ret + 1, asAt);
            headEnd = ret;
        }
        int ps = k, pe = headEnd;
        if (ps < pe && t[ps].Kind == Tk.LParen && Close(t, ps) == pe - 1) { ps++; pe--; }
        p.Params = ParseParams(t, ps, pe);
        p.Body = new Parser(text[t[t.FindIndex(headEnd, x => x.Is("AS"))].End..]).ParseBatch();
        return p;
    }

    List<ProcParam> ParseParams(List<Token> t, int s, int e)
    {
        var list = new List<ProcParam>();
        foreach (var part in Split(t, s, e))
        {
            if (part.Count == 0 || part[0].Kind != Tk.Var) continue;
            var pp = new ProcParam { Name = part[0].Text };
            int k = 1;
            if (k < part.Count && part[k].Is("AS")) k++;
            int end = part.Count;
            while (end > k && (part[end - 1].Is("OUTPUT") || part[end - 1].Is("OUT") || part[end - 1].Is("READONLY")))
            {
                if (!part[end - 1].Is("READONLY")) pp.Output = true;
                end--;
            }
            int eq = part.FindIndex(k, x => x.Kind == Tk.Op && x.Text == "=");
            if (eq >= 0 && eq < end) { pp.Default = part.GetRange(eq + 1, end - eq - 1); end = eq; }
            pp.Type = Text(part, k, end);
            list.Add(pp);
        }
        return list;
    }

    void RegisterFunction(string name)
    {
        Db.Conn.CreateFunction(name, (object[] a) =>
        {
            var f = GetModule(name, "FN");
            var sc = new Scope();
            Bind(f, a.Select(v => ((string)null, v, false)).ToList(), sc);
            foreach (var s in f.Body) { Exec(s, sc); if (sc.Returned) break; }
            return Coerce(f.ReturnType, sc.ReturnValue);
        });
    }

    public void RegisterFunctions()
    {
        foreach (var r in Db.Run("SELECT name FROM __modules WHERE xtype = 'FN'", _ => null).rs.Rows) RegisterFunction((string)r[0]);
    }

    // ---------------------------------------------------------------- expressions

    Var Lookup(string name, Scope sc) =>
        sc.Vars.TryGetValue(name, out var v) ? v : throw new SqlError($"Must declare the scalar variable \"{name}\".", 137);

    Func<string, object> Param(Scope sc, Dictionary<string, object> extra = null) => name =>
    {
        if (extra != null && extra.TryGetValue(name, out var x)) return x;
        if (name.Equals("@__rowcount", StringComparison.OrdinalIgnoreCase)) return RowCount;
        if (name.Equals("@__errmsg", StringComparison.OrdinalIgnoreCase)) return sc.ErrorMessage;
        return Lookup(name, sc).Value;
    };

    object Coerce(string type, object v)
    {
        if (v is DateTime d) v = d.ToString(Database.DateFormat, CultureInfo.InvariantCulture);
        if (v is bool b) v = b ? 1L : 0L;
        if (v is int i) v = (long)i;
        if (v is decimal m) v = (double)m;
        return type == null || v == null || Database.KindOf(type) == null ? v : Database.Convert_(type, v);
    }

    object Eval(List<Token> expr, Scope sc, Dictionary<string, object> extra = null)
    {
        var sql = "SELECT " + Emit(Normalize(expr), sc);
        var rs = Db.Run(sql, Param(sc, extra)).rs;
        return rs.Rows.Count == 0 ? null : Raw(rs.Rows[0][0]);
    }

    static object Raw(object v) => v switch
    {
        int i => (long)i, bool b => b ? 1L : 0L, decimal m => (double)m,
        DateTime d => d.ToString(Database.DateFormat, CultureInfo.InvariantCulture), _ => v
    };

    bool Cond(List<Token> cond, Scope sc)
    {
        var sql = "SELECT CASE WHEN " + Emit(Normalize(cond), sc) + " THEN 1 ELSE 0 END";
        return Convert.ToInt64(Db.Run(sql, Param(sc)).rs.Rows[0][0]) == 1;
    }

    // ---------------------------------------------------------------- data statements

    void Sql(List<Token> src, Scope sc)
    {
        var t = Normalize(src);
        string first = t[0].U;
        if (first == "DROP" && t.Count > 2 && (t[1].U is "PROC" or "PROCEDURE" or "FUNCTION" or "TYPE"))
        {
            string n = t[^1].Text;
            Db.Run("DELETE FROM __modules WHERE name = @n", _ => n);
            Db.Modules.Remove(n);
            return;
        }
        // SELECT @a = x, @b = y FROM ...: assigns the values of the last row
        if (first == "SELECT" && t.Count > 2 && t[1].Kind == Tk.Var && t[2].Kind == Tk.Op && t[2].Text == "=")
        {
            var targets = new List<string>();
            var rebuilt = new List<Token> { t[0] };
            int end = ClauseEnd(t, 1);
            foreach (var item in Split(t, 1, end))
            {
                targets.Add(item[0].Text);
                if (rebuilt.Count > 1) rebuilt.Add(new Token { Kind = Tk.Comma, Text = "," });
                rebuilt.AddRange(item.Skip(2));
            }
            rebuilt.AddRange(t.Skip(end));
            var rs = Db.Run(Translate(rebuilt, sc, out _, true).Single(), Param(sc)).rs;
            RowCount = rs.Rows.Count;
            if (rs.Rows.Count > 0)
                for (int k = 0; k < targets.Count; k++) { var v = Lookup(targets[k], sc); v.Value = Coerce(v.Type, Raw(rs.Rows[^1][k])); }
            return;
        }
        if (first == "INSERT" && t.Any(x => x.Is("EXEC") || x.Is("EXECUTE")))
        {
            int ex = t.FindIndex(x => x.Is("EXEC") || x.Is("EXECUTE"));
            var saved = Out; Out = new List<object>();
            try { ExecStatement(t.GetRange(ex, t.Count - ex), sc); }
            finally { (saved, Out) = (Out, saved); }
            string head = Translate(t.GetRange(0, ex), sc, out _, true).Single();
            long n = 0;
            foreach (var rs in saved.OfType<ResultSet>())
                foreach (var row in rs.Rows)
                {
                    Db.Run(head + " VALUES (" + string.Join(",", row.Select((_, k) => "@__v" + k)) + ")", Param(sc, row.Select((v, k) => ("@__v" + k, Raw(v))).ToDictionary(x => x.Item1, x => x.Item2)));
                    n++;
                }
            Done(n);
            return;
        }
        foreach (var sql in Translate(t, sc, out var hints))
        {
            var (rs, changes) = Db.Run(sql, Param(sc), hints);
            if (rs != null)
            {
                // Under FMTONLY the statement still runs, and only the returned rows are removed.
                // So INSERT, UPDATE and DELETE still change data. SQL Server with FMTONLY ON
                // returns only metadata and executes nothing.
                if (FmtOnly) rs.Rows.Clear();
                RowCount = rs.Rows.Count;
                Out.Add(rs);
            }
            else if (first is "INSERT" or "UPDATE" or "DELETE" or "MERGE" || (first == "WITH" && t.Any(x => x.U is "INSERT" or "UPDATE" or "DELETE")))
                Done(changes);
            else if (first is "TRUNCATE") RowCount = 0;
            if (sql.StartsWith("CREATE", StringComparison.OrdinalIgnoreCase) || first is "ALTER" or "DROP") Db.SchemaChanged();
        }
    }

    void Done(long changes)
    {
        RowCount = changes;
        if (!NoCount) Out.Add(changes);
    }

    /// <summary>End of a select list: the first FROM/INTO/WHERE/... at the same depth.</summary>
    static int ClauseEnd(List<Token> t, int s)
    {
        int depth = 0;
        for (int k = s; k < t.Count; k++)
        {
            if (t[k].Kind == Tk.LParen) depth++;
            else if (t[k].Kind == Tk.RParen) { if (--depth < 0) return k; }
            else if (depth == 0 && (t[k].U is "FROM" or "INTO" or "WHERE" or "GROUP" or "ORDER" or "UNION" or "HAVING" or "EXCEPT" or "INTERSECT")) return k;
        }
        return t.Count;
    }

    // ---------------------------------------------------------------- T-SQL to SQLite

    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase)
    { "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "XLOCK", "READPAST", "NOWAIT", "INDEX", "SERIALIZABLE", "READCOMMITTED" };

    /// <summary>Drops schema prefixes (dbo., db..) and table hints; CAST(x AS t) becomes CONVERT(t, x).</summary>
    static List<Token> Normalize(List<Token> src)
    {
        var t = new List<Token>();
        for (int k = 0; k < src.Count; k++)
        {
            var x = src[k];
            if (x.IsName && k + 1 < src.Count && src[k + 1].Kind == Tk.Dot)
            {
                if (x.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { k++; continue; }
                if (k + 2 < src.Count && src[k + 2].Kind == Tk.Dot) { k += 2; continue; }
                if (k + 4 < src.Count && src[k + 3].Kind == Tk.Dot && src[k + 2].Text.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { k += 3; continue; }
            }
            // Table hints such as NOLOCK, UPDLOCK or INDEX(...) are removed and have no effect.
            // SQL Server honours them for locking and index choice.
            if ((x.Is("WITH") || x.Kind == Tk.LParen && k > 0 && src[k - 1].IsName) && HintAt(src, x.Kind == Tk.LParen ? k : k + 1))
            {
                k = Close(src, x.Kind == Tk.LParen ? k : k + 1);
                continue;
            }
            t.Add(x);
        }
        for (int k = 0; k < t.Count; k++)
        {
            if (!t[k].Is("CAST") || k + 1 >= t.Count || t[k + 1].Kind != Tk.LParen) continue;
            int close = Close(t, k + 1), depth = 0, asAt = -1;
            for (int j = k + 2; j < close; j++)
            {
                if (t[j].Kind == Tk.LParen) depth++;
                else if (t[j].Kind == Tk.RParen) depth--;
                else if (depth == 0 && t[j].Is("AS")) { asAt = j; break; }
            }
            if (asAt < 0) continue;
            var rebuilt = new List<Token> { new() { Kind = Tk.Word, Text = "CONVERT" }, t[k + 1] };
            rebuilt.AddRange(t.GetRange(asAt + 1, close - asAt - 1));
            rebuilt.Add(new Token { Kind = Tk.Comma, Text = "," });
            rebuilt.AddRange(t.GetRange(k + 2, asAt - k - 2));
            rebuilt.Add(t[close]);
            t.RemoveRange(k, close - k + 1);
            t.InsertRange(k, rebuilt);
        }
        return t;
    }

    static bool HintAt(List<Token> t, int open) =>
        open < t.Count && t[open].Kind == Tk.LParen && open + 1 < t.Count && t[open + 1].Kind == Tk.Word && Hints.Contains(t[open + 1].Text);

    static int Close(List<Token> t, int open)
    {
        int depth = 0;
        for (int k = open; k < t.Count; k++)
        {
            if (t[k].Kind == Tk.LParen) depth++;
            else if (t[k].Kind == Tk.RParen && --depth == 0) return k;
        }
        throw new SqlError("Incorrect syntax: ')' expected.");
    }

    /// <summary>Comma-separated parts of t[s..e) at depth 0.</summary>
    static List<List<Token>> Split(List<Token> t, int s, int e)
    {
        var parts = new List<List<Token>>();
        var cur = new List<Token>();
        int depth = 0;
        for (int k = s; k < e; k++)
        {
            if (t[k].Kind == Tk.LParen) depth++;
            else if (t[k].Kind == Tk.RParen) depth--;
            if (depth == 0 && t[k].Kind == Tk.Comma) { parts.Add(cur); cur = new List<Token>(); continue; }
            cur.Add(t[k]);
        }
        if (cur.Count > 0) parts.Add(cur);
        return parts;
    }

    static string Text(List<Token> t, int s, int e)
    {
        var sb = new StringBuilder();
        for (int k = s; k < e; k++) sb.Append(t[k].Kind == Tk.Str ? Lexer.Quote(t[k].Text) : t[k].Text);
        return sb.ToString();
    }

    string TempName(string name) => name.StartsWith("##") ? name : name + "~" + Session;

    /// <summary>One T-SQL statement as one or more SQLite statements.</summary>
    List<string> Translate(List<Token> t, Scope sc, out List<string> hints, bool normalized = false)
    {
        if (!normalized) t = Normalize(t);
        hints = null;
        string first = t[0].U;
        // TRUNCATE becomes a plain DELETE, so an IDENTITY (AUTOINCREMENT) column keeps counting
        // from its last value. SQL Server's TRUNCATE TABLE resets the identity seed.
        if (first == "TRUNCATE") return new() { "DELETE FROM " + Emit(t.GetRange(2, t.Count - 2), sc) };
        if (first == "DELETE" && t.Count > 1 && !t[1].Is("FROM") && !t[1].Is("TOP"))
            return new() { "DELETE FROM " + Emit(t.GetRange(1, t.Count - 1), sc) };
        if (first == "INSERT" && t.Count > 1 && !t[1].Is("INTO"))
            return new() { "INSERT INTO " + Emit(t.GetRange(1, t.Count - 1), sc) };
        if (first == "CREATE" && t.Count > 2 && t[1].Is("TABLE"))
        {
            int open = t.FindIndex(x => x.Kind == Tk.LParen);
            string name = Emit(t.GetRange(2, open - 2), sc);
            return new() { "CREATE " + (t[2].Kind == Tk.Temp ? "TEMP " : "") + "TABLE " + name + " (" + ColumnDefs(t.GetRange(open + 1, Close(t, open) - open - 1), sc, true) + ")" };
        }
        if (first == "CREATE" && t.Any(x => x.Is("INDEX")))
        {
            int on = t.FindIndex(x => x.Is("ON")), open = t.FindIndex(on, x => x.Kind == Tk.LParen), close = Close(t, open);
            bool unique = t[1].Is("UNIQUE");
            string table = Emit(t.GetRange(on + 1, open - on - 1), sc);
            string index = Lexer.QuoteId(table.Trim('"') + "_" + t[on - 1].Text);
            // IF NOT EXISTS makes creating an index that already exists a silent no-op. SQL Server
            // raises an error for a duplicate index name on the table.
            return new() { "CREATE " + (unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + index + " ON " + table + " (" + Emit(t.GetRange(open + 1, close - open - 1), sc) + ")" };
        }
        if (first == "ALTER" && t.Count > 3 && t[1].Is("TABLE"))
        {
            string table = Emit(new() { t[2] }, sc);
            int k = 3;
            if (t[k].Is("WITH")) k += 2;
            if (t[k].Is("ADD") && !(k + 1 < t.Count && t[k + 1].U is "CONSTRAINT" or "PRIMARY" or "FOREIGN" or "UNIQUE" or "CHECK" or "DEFAULT"))
                return Split(t, k + 1, t.Count).Select(c => "ALTER TABLE " + table + " ADD COLUMN " + ColumnDefs(c, sc, false, true)).ToList();
            if (t[k].Is("DROP") && t[k + 1].Is("COLUMN"))
                return Split(t, k + 2, t.Count).Select(c => "ALTER TABLE " + table + " DROP COLUMN " + Emit(c, sc)).ToList();
            return new();   // ALTER COLUMN and constraints: types are not enforced here
        }
        if (first == "SELECT")
        {
            int into = -1, depth = 0;
            for (int k = 1; k < t.Count; k++)
            {
                if (t[k].Kind == Tk.LParen) depth++;
                else if (t[k].Kind == Tk.RParen) depth--;
                else if (depth == 0 && t[k].Is("INTO")) { into = k; break; }
                else if (depth == 0 && t[k].Is("FROM")) break;
            }
            if (into > 0)
            {
                var rest = new List<Token>(t.GetRange(0, into));
                rest.AddRange(t.GetRange(into + 2, t.Count - into - 2));
                return new() { "CREATE " + (t[into + 1].Kind is Tk.Temp or Tk.Var ? "TEMP " : "") + "TABLE " + Emit(new() { t[into + 1] }, sc) + " AS " + Emit(rest, sc) };
            }
            hints = SelectHints(t);
        }
        return new() { Emit(t, sc) };
    }

    /// <summary>The declared type of each select-list item that is a CONVERT, a date function, or an aggregate of a column.</summary>
    List<string> SelectHints(List<Token> t)
    {
        int s = 1;
        if (s < t.Count && t[s].Is("DISTINCT")) s++;
        if (s < t.Count && t[s].Is("TOP")) s += t[s + 1].Kind == Tk.LParen ? Close(t, s + 1) - s + 1 : 2;
        var hints = new List<string>();
        foreach (var item in Split(t, s, ClauseEnd(t, s)))
        {
            string h = null;
            if (item.Count > 2 && item[0].Is("CONVERT")) h = Text(item, 2, item.FindIndex(x => x.Kind == Tk.Comma) is int c && c > 0 ? c : 2);
            else if (item.Count > 0 && (item[0].U is "GETDATE" or "DATEADD" or "SYSDATETIME")) h = "DATETIME";
            else if (item.Count > 2 && (item[0].U is "SUM" or "MAX" or "MIN" or "ISNULL" or "COALESCE") && item[2].IsName)
            {
                var col = item[3].Kind == Tk.Dot ? item[4] : item[2];
                var k = Db.ColumnKind(col.Text);
                if (k == "num" || k == "text") h = DeclOf(col.Text);
            }
            hints.Add(h);
        }
        return hints;
    }

    string DeclOf(string column)
    {
        var rs = Db.Run("SELECT p.type FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND p.name = @c COLLATE NOCASE LIMIT 1", _ => column).rs;
        return rs.Rows.Count > 0 ? (string)rs.Rows[0][0] : null;
    }

    /// <summary>Column definitions of CREATE TABLE / table types: IDENTITY becomes the rowid key, text compares without case.</summary>
    string ColumnDefs(List<Token> t, Scope sc, bool keys, bool adding = false)
    {
        var items = Split(t, 0, t.Count);
        bool identity = items.Any(it => it.Any(x => x.Is("IDENTITY")));
        var outp = new List<string>();
        foreach (var it in items)
        {
            int k = 0;
            if (it[0].Is("CONSTRAINT")) k = 2;
            string head = it[k].U;
            if (head is "PRIMARY" or "UNIQUE")
            {
                if (!keys || identity && head == "PRIMARY") continue;
                int open = it.FindIndex(x => x.Kind == Tk.LParen);
                var cols = Split(it, open + 1, Close(it, open)).Select(c => Emit(c.Where(x => !x.Is("ASC") && !x.Is("DESC")).ToList(), sc));
                outp.Add(head + (head == "PRIMARY" ? " KEY" : "") + " (" + string.Join(", ", cols) + ")");
                continue;
            }
            // FOREIGN KEY, CHECK and inline INDEX items are dropped, and REFERENCES below ends a
            // column's options. None of these constraints is enforced, whereas SQL Server enforces
            // foreign keys and checks.
            if (head is "FOREIGN" or "CHECK" or "INDEX") continue;
            string name = Lexer.QuoteId(it[0].Text);
            int ts = 1, te = 2;
            if (te < it.Count && it[te].Kind == Tk.LParen) te = Close(it, te) + 1;
            string type = Text(it, ts, te).Replace("(MAX)", "(-1)", StringComparison.OrdinalIgnoreCase).Replace("(max)", "(-1)");
            var kind = Database.KindOf(type);
            // Any seed and increment given to IDENTITY are ignored, and numbering follows SQLite's
            // rowid. SQL Server starts at the seed and steps by the increment, so IDENTITY(100,10)
            // gives 100, 110, … there.
            if (it.Skip(te).Any(x => x.Is("IDENTITY")))
            {
                outp.Add(name + " INTEGER PRIMARY KEY AUTOINCREMENT");
                continue;
            }
            var sb = new StringBuilder(name + " " + type);
            bool notNull = false, hasDefault = false;
            for (int j = te; j < it.Count; j++)
            {
                var x = it[j];
                if (x.Is("NOT") && j + 1 < it.Count && it[j + 1].Is("NULL")) { notNull = true; j++; }
                else if (x.Is("DEFAULT"))
                {
                    hasDefault = true;
                    int e = j + 1;
                    if (it[e].Kind == Tk.LParen) e = Close(it, e);
                    string dv = Emit(it.GetRange(j + 1, e - j), sc);
                    sb.Append(" DEFAULT (" + (dv.Contains("tsql_getdate", StringComparison.OrdinalIgnoreCase) ? "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')" : dv.Trim('(', ')')) + ")");
                    j = e;
                }
                else if (keys && x.Is("PRIMARY")) { sb.Append(" PRIMARY KEY"); j++; }
                else if (keys && x.Is("UNIQUE")) sb.Append(" UNIQUE");
                else if (x.Is("REFERENCES")) break;
            }
            if (notNull && (hasDefault || !adding)) sb.Append(" NOT NULL");
            if (kind == ColKind.String) sb.Append(" COLLATE NOCASE");
            outp.Add(sb.ToString());
        }
        return string.Join(", ", outp);
    }

    static readonly HashSet<string> StringFunctions = new(StringComparer.OrdinalIgnoreCase)
    { "SUBSTRING", "LEFT", "RIGHT", "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "REPLACE", "STR", "REPLICATE", "SPACE", "STUFF", "CONCAT", "FORMAT", "NEWID" };

    bool Stringish(List<Token> t, int k, bool back, Scope sc)
    {
        if (k < 0 || k >= t.Count) return false;
        var x = t[k];
        switch (x.Kind)
        {
            case Tk.Str: return true;
            case Tk.Var:
                if (!sc.Vars.TryGetValue(x.Text, out var v)) return false;
                return v.Value is string || Database.KindOf(v.Type ?? "") == ColKind.String;
            case Tk.RParen when back:
                {
                    int depth = 0, j = k;
                    for (; j >= 0; j--) { if (t[j].Kind == Tk.RParen) depth++; else if (t[j].Kind == Tk.LParen && --depth == 0) break; }
                    if (j > 0 && t[j - 1].Kind == Tk.Word) return FunctionIsString(t, j - 1, sc);
                    return Stringish(t, k - 1, true, sc);
                }
            case Tk.LParen when !back: return Stringish(t, k + 1, false, sc);
            case Tk.Word:
            case Tk.Quoted:
                if (!back && k + 1 < t.Count && t[k + 1].Kind == Tk.LParen) return FunctionIsString(t, k, sc);
                if (!back && k + 2 < t.Count && t[k + 1].Kind == Tk.Dot) return Stringish(t, k + 2, false, sc);
                return Db.ColumnKind(x.Text) == "text";
        }
        return false;
    }

    bool FunctionIsString(List<Token> t, int k, Scope sc)
    {
        if (t[k].Is("CONVERT")) return Database.KindOf(t[k + 2].Text) == ColKind.String;
        if (t[k].U is "ISNULL" or "COALESCE" or "MAX" or "MIN") return Stringish(t, k + 2, false, sc);
        return StringFunctions.Contains(t[k].Text);
    }

    /// <summary>Writes tokens as SQLite text: functions, variables, temporary tables, TOP, and '+' on strings.</summary>
    string Emit(List<Token> src, Scope sc)
    {
        var t = MoveTop(src);
        var sb = new StringBuilder();
        for (int k = 0; k < t.Count; k++)
        {
            var x = t[k];
            bool call = k + 1 < t.Count && t[k + 1].Kind == Tk.LParen;
            string s = x.Text;
            switch (x.Kind)
            {
                case Tk.Str: s = Lexer.Quote(x.Text); break;
                case Tk.Quoted: s = Lexer.QuoteId(x.Text); break;
                case Tk.Temp: s = (k > 0 && t[k - 1].Is("TABLE") && k > 1 && t[k - 2].Is("CREATE") ? "" : "temp.") + Lexer.QuoteId(TempName(x.Text)); break;
                case Tk.Blob: s = "X'" + x.Text[2..] + "'"; break;
                case Tk.Var:
                    // @@ERROR is always 0 and @@FETCH_STATUS always -1 here. SQL Server reports
                    // the last statement's error number and the last FETCH's status. Any other @@
                    // name, such as @@VERSION, becomes a string literal of its own name.
                    if (x.Text.StartsWith("@@"))
                        s = x.Text.ToUpperInvariant() switch
                        {
                            "@@ROWCOUNT" => "@__rowcount", "@@IDENTITY" => "last_insert_rowid()", "@@TRANCOUNT" => TranCount.ToString(),
                            "@@SPID" => Session.ToString(), "@@ERROR" => "0", "@@FETCH_STATUS" => "-1",
                            _ => "'" + x.Text + "'"
                        };
                    else if (sc.TableVars.TryGetValue(x.Text, out var tv)) s = "temp." + Lexer.QuoteId(tv);
                    break;
                case Tk.Op:
                    if (s == "+" && k > 0 && t[k - 1].Kind is not (Tk.Op or Tk.LParen or Tk.Comma) && !t[k - 1].Is("THEN") && !t[k - 1].Is("ELSE") && !t[k - 1].Is("WHEN") && !t[k - 1].Is("SELECT")
                        && (Stringish(t, k - 1, true, sc) || Stringish(t, k + 1, false, sc))) s = "||";
                    else if (s == "!<") s = ">=";
                    else if (s == "!>") s = "<=";
                    break;
                case Tk.Word:
                    if (call)
                    {
                        switch (x.U)
                        {
                            case "ISNULL": s = "IFNULL"; break;
                            case "LEN": s = "tsql_len"; break;
                            case "SUBSTRING": s = "SUBSTR"; break;
                            case "CHARINDEX": s = "tsql_charindex"; break;
                            case "LEFT": s = "tsql_left"; break;
                            case "RIGHT": s = "tsql_right"; break;
                            case "REPLICATE": s = "tsql_replicate"; break;
                            case "ISNUMERIC": s = "tsql_isnumeric"; break;
                            case "GETDATE": case "SYSDATETIME": case "GETUTCDATE": s = "tsql_getdate"; break;
                            case "NEWID": s = "tsql_newid"; break;
                            case "SCOPE_IDENTITY": s = "last_insert_rowid"; break;
                            case "ERROR_MESSAGE": s = "@__errmsg"; k += 2; break;
                            // ERROR_NUMBER() is always 50000 here, even for errors thrown with
                            // another number. SQL Server returns the number of the error that was
                            // caught.
                            case "ERROR_NUMBER": s = "50000"; k += 2; break;
                            case "YEAR": case "MONTH": case "DAY":
                                s = "tsql_datepart('" + x.U.ToLowerInvariant() + "', "; k++; break;
                            case "DATEPART": case "DATEADD": case "DATEDIFF":
                                s = "tsql_" + x.U.ToLowerInvariant() + "('" + t[k + 2].Text + "'"; k += 2; break;
                            case "CONVERT":
                                {
                                    int c = k + 2, depth = 0;
                                    for (; c < t.Count; c++)
                                    {
                                        if (t[c].Kind == Tk.LParen) depth++;
                                        else if (t[c].Kind == Tk.RParen) depth--;
                                        else if (depth == 0 && t[c].Kind == Tk.Comma) break;
                                    }
                                    s = "tsql_convert(" + Lexer.Quote(Text(t, k + 2, c));
                                    k = c - 1;
                                    break;
                                }
                        }
                    }
                    else if (x.Is("CURRENT_TIMESTAMP")) s = "tsql_getdate()";
                    break;
            }
            if (sb.Length > 0 && x.Kind is not (Tk.Comma or Tk.RParen or Tk.Dot) && !(k > 0 && t[k - 1].Kind == Tk.Dot) && !(x.Kind == Tk.LParen && k > 0 && t[k - 1].Kind == Tk.Word)) sb.Append(' ');
            sb.Append(s);
        }
        return sb.ToString();
    }

    /// <summary>SELECT TOP n ... becomes SELECT ... LIMIT n at the end of that select.</summary>
    static List<Token> MoveTop(List<Token> src)
    {
        var t = new List<Token>(src);
        for (int k = 0; k < t.Count; k++)
        {
            if (!t[k].Is("TOP") || k == 0 || !(t[k - 1].Is("SELECT") || t[k - 1].Is("DISTINCT"))) continue;
            int e = t[k + 1].Kind == Tk.LParen ? Close(t, k + 1) + 1 : k + 2;
            var count = t.GetRange(k + 1, e - k - 1);
            bool percent = e < t.Count && t[e].Is("PERCENT");
            t.RemoveRange(k, e - k + (percent ? 1 : 0));
            // TOP n PERCENT is removed with no LIMIT added, so every row is returned. SQL Server
            // returns only that percentage of the rows.
            if (percent) continue;
            int depth = 0, end = k;
            for (; end < t.Count; end++)
            {
                if (t[end].Kind == Tk.LParen) depth++;
                else if (t[end].Kind == Tk.RParen && --depth < 0) break;
                else if (depth == 0 && (t[end].Is("UNION") || t[end].Is("EXCEPT") || t[end].Is("INTERSECT"))) break;
            }
            t.Insert(end, new Token { Kind = Tk.Word, Text = "LIMIT" });
            t.InsertRange(end + 1, count);
        }
        return t;
    }
}
