// Stand-in for SQL Server (not Microsoft code): groups T-SQL tokens into statements and blocks.
namespace SqlServer;

public abstract class Stmt { }
public class SqlStmt : Stmt { public List<Token> T; }
public class BlockStmt : Stmt { public List<Stmt> Body = new(); }
public class IfStmt : Stmt { public List<Token> Cond; public Stmt Then, Else; }
public class WhileStmt : Stmt { public List<Token> Cond; public Stmt Body; }
public class TryStmt : Stmt { public BlockStmt Try, Catch; }
public class ModuleStmt : Stmt { public bool Alter; public string Kind, Name, Text; public List<Token> T; }
public class WordStmt : Stmt { public string Word; public List<Token> T; }   // DECLARE, SET, EXEC, RETURN, ...

public class Parser
{
    readonly List<Token> t;
    readonly string src;
    int i;

    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "TRUNCATE", "IF", "ELSE", "BEGIN",
        "END", "DECLARE", "SET", "EXEC", "EXECUTE", "PRINT", "RETURN", "WHILE", "COMMIT", "ROLLBACK",
        "RAISERROR", "THROW", "USE", "GO", "BREAK", "CONTINUE", "MERGE"
    };

    public Parser(string text) { src = text; t = Lexer.Lex(text); }

    public List<Stmt> ParseBatch()
    {
        var list = new List<Stmt>();
        while (true)
        {
            SkipSemis();
            if (i >= t.Count) break;
            if (t[i].Is("END")) throw new SqlError("Incorrect syntax near the keyword 'END'.");
            list.Add(ParseStmt());
        }
        return list;
    }

    void SkipSemis() { while (i < t.Count && t[i].Kind == Tk.Semi) i++; }
    bool At(int k, string w) => i + k < t.Count && t[i + k].Is(w);

    Stmt ParseStmt()
    {
        SkipSemis();
        if (i >= t.Count) throw new SqlError("Incorrect syntax near the end of the batch.");
        var tok = t[i];
        switch (tok.U)
        {
            case "BEGIN":
                if (At(1, "TRAN") || At(1, "TRANSACTION"))
                {
                    int s0 = i; i += 2;
                    if (i < t.Count && t[i].Kind == Tk.Word && !Starts.Contains(t[i].Text)) i++;
                    return new WordStmt { Word = "BEGINTRAN", T = t.GetRange(s0, i - s0) };
                }
                if (At(1, "TRY"))
                {
                    i += 2;
                    var tr = ParseUntilEnd("TRY");
                    if (!At(0, "BEGIN") || !At(1, "CATCH")) throw new SqlError("Incorrect syntax: BEGIN CATCH expected.");
                    i += 2;
                    return new TryStmt { Try = tr, Catch = ParseUntilEnd("CATCH") };
                }
                i++;
                return ParseUntilEnd(null);
            case "IF":
                {
                    i++;
                    var cond = ReadExpr();
                    var s = new IfStmt { Cond = cond, Then = ParseStmt() };
                    SkipSemis();
                    if (At(0, "ELSE")) { i++; s.Else = ParseStmt(); }
                    return s;
                }
            case "WHILE":
                {
                    i++;
                    var cond = ReadExpr();
                    return new WhileStmt { Cond = cond, Body = ParseStmt() };
                }
            case "CREATE":
            case "ALTER":
                {
                    int k = 1;
                    if (At(1, "OR") && At(2, "ALTER")) k = 3;
                    string what = i + k < t.Count ? t[i + k].U : null;
                    if (what is "PROC" or "PROCEDURE" or "FUNCTION" or "TYPE" or "VIEW" or "TRIGGER")
                    {
                        // The module text runs from CREATE or ALTER to the next GO token or to the
                        // batch end, and the statement may follow other statements in the batch.
                        // SQL Server has no GO keyword, requires CREATE PROCEDURE, FUNCTION, VIEW
                        // and TRIGGER to be the first statement of their batch, and takes the body
                        // to the end of that batch.
                        int s0 = i;
                        int end = i;
                        while (end < t.Count && !t[end].Is("GO")) end++;
                        var m = new ModuleStmt
                        {
                            Alter = tok.Is("ALTER") || k == 3,
                            Kind = what switch { "PROC" or "PROCEDURE" => "P", "FUNCTION" => "FN", "TYPE" => "TT", "VIEW" => "V", _ => "TR" },
                            T = t.GetRange(s0, end - s0),
                            Text = src[t[s0].Pos..(end < t.Count ? t[end].Pos : src.Length)]
                        };
                        i = end < t.Count ? end + 1 : end;
                        return m;
                    }
                    break;
                }
            // GO is taken as an empty block here. SQL Server itself does not know GO, which client
            // tools such as sqlcmd use to cut a script into batches.
            case "GO":
                i++;
                return new BlockStmt();
        }
        if (tok.U is "DECLARE" or "SET" or "EXEC" or "EXECUTE" or "RETURN" or "PRINT" or "RAISERROR" or "THROW"
            or "COMMIT" or "ROLLBACK" or "USE" or "BREAK" or "CONTINUE")
            return new WordStmt { Word = tok.U == "EXECUTE" ? "EXEC" : tok.U, T = ReadStatement() };
        return new SqlStmt { T = ReadStatement() };
    }

    BlockStmt ParseUntilEnd(string suffix)
    {
        var b = new BlockStmt();
        while (true)
        {
            SkipSemis();
            if (i >= t.Count) throw new SqlError("Incorrect syntax: END expected.");
            if (At(0, "END") && (suffix == null || At(1, suffix)))
            {
                i += suffix == null ? 1 : 2;
                return b;
            }
            b.Body.Add(ParseStmt());
        }
    }

    /// <summary>A condition: tokens until the first statement keyword outside parentheses.</summary>
    List<Token> ReadExpr()
    {
        int s0 = i, depth = 0, caseDepth = 0;
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Kind == Tk.LParen) depth++;
            else if (x.Kind == Tk.RParen) depth--;
            else if (depth == 0 && x.Is("CASE")) caseDepth++;
            else if (depth == 0 && caseDepth > 0 && x.Is("END")) caseDepth--;
            else if (depth == 0 && caseDepth == 0 && x.Kind == Tk.Word && Starts.Contains(x.Text)) break;
        }
        return t.GetRange(s0, i - s0);
    }

    /// <summary>One plain statement: ends at ';' or where the next statement begins.</summary>
    List<Token> ReadStatement()
    {
        int s0 = i;
        string kind = t[i].U;
        bool seenSet = false, seenSelect = false;
        int depth = 0, caseDepth = 0;
        i++;
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Kind == Tk.LParen) { depth++; continue; }
            if (x.Kind == Tk.RParen) { depth--; continue; }
            if (depth > 0) continue;
            if (x.Is("CASE")) { caseDepth++; continue; }
            if (caseDepth > 0) { if (x.Is("END")) caseDepth--; continue; }
            if (x.Kind == Tk.Semi) { var r = t.GetRange(s0, i - s0); i++; return r; }
            if (x.Kind != Tk.Word || !Starts.Contains(x.Text)) continue;
            var prev = t[i - 1];
            string u = x.U;
            if (u == "SELECT" && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) continue;
            if (u == "SELECT" && (kind == "INSERT" || kind == "WITH" || kind == "CREATE") && !seenSelect) { seenSelect = true; continue; }
            if ((u is "INSERT" or "UPDATE" or "DELETE") && kind == "WITH" && !seenSelect) { seenSelect = true; continue; }
            if ((u is "EXEC" or "EXECUTE") && kind == "INSERT" && !seenSelect) { seenSelect = true; continue; }
            if (u == "SET" && kind == "UPDATE" && !seenSet) { seenSet = true; continue; }
            if ((u is "UPDATE" or "DELETE") && prev.Is("ON")) continue;
            if (u == "IF" && (prev.Is("TABLE") || prev.Is("PROCEDURE") || prev.Is("PROC") || prev.Is("VIEW") || prev.Is("FUNCTION") || prev.Is("TYPE") || prev.Is("INDEX") || prev.Is("COLUMN"))) continue;
            if ((u is "DROP" or "ALTER") && kind == "ALTER" && (At(1, "COLUMN") || At(1, "CONSTRAINT"))) continue;
            break;
        }
        return t.GetRange(s0, i - s0);
    }
}
