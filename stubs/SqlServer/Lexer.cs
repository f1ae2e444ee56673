// Stand-in for SQL Server (not Microsoft code): splits T-SQL text into tokens.
using System.Text;

namespace SqlServer;

public enum Tk { Word, Quoted, Str, Num, Var, Temp, Op, LParen, RParen, Comma, Dot, Semi, Blob }

public class Token
{
    public Tk Kind;
    public string Text;
    public int Pos, End;
    public string U => Kind == Tk.Word ? Text.ToUpperInvariant() : null;
    public bool Is(string word) => Kind == Tk.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsName => Kind == Tk.Word || Kind == Tk.Quoted;
    public override string ToString() => Text;
}

public static class Lexer
{
    public static List<Token> Lex(string s)
    {
        var list = new List<Token>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                int depth = 0;
                do
                {
                    if (s[i] == '/' && i + 1 < s.Length && s[i + 1] == '*') { depth++; i += 2; }
                    else if (s[i] == '*' && i + 1 < s.Length && s[i + 1] == '/') { depth--; i += 2; }
                    else i++;
                } while (depth > 0 && i < s.Length);
                continue;
            }
            int start = i;
            Tk kind;
            string text;
            if ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'') { i++; text = ReadString(s, ref i); kind = Tk.Str; }
            else if (c == '\'') { text = ReadString(s, ref i); kind = Tk.Str; }
            else if (c == '[')
            {
                var sb = new StringBuilder(); i++;
                while (i < s.Length) { if (s[i] == ']') { if (i + 1 < s.Length && s[i + 1] == ']') { sb.Append(']'); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                text = sb.ToString(); kind = Tk.Quoted;
            }
            else if (c == '"')
            {
                // Double quotes always give a quoted name in this stub, while SQL Server does so
                // only with QUOTED_IDENTIFIER on and otherwise reads a string.
                var sb = new StringBuilder(); i++;
                while (i < s.Length) { if (s[i] == '"') { if (i + 1 < s.Length && s[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                text = sb.ToString(); kind = Tk.Quoted;
            }
            else if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
            {
                i += 2; while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                text = s[start..i]; kind = Tk.Blob;
            }
            else if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+'))
                { i += 2; while (i < s.Length && char.IsDigit(s[i])) i++; }
                text = s[start..i]; kind = Tk.Num;
            }
            else if (c == '@' || c == '#' || char.IsLetter(c) || c == '_')
            {
                i++;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                text = s[start..i];
                kind = c == '@' ? Tk.Var : c == '#' ? Tk.Temp : Tk.Word;
            }
            else if (c == '(') { i++; text = "("; kind = Tk.LParen; }
            else if (c == ')') { i++; text = ")"; kind = Tk.RParen; }
            else if (c == ',') { i++; text = ","; kind = Tk.Comma; }
            else if (c == '.') { i++; text = "."; kind = Tk.Dot; }
            else if (c == ';') { i++; text = ";"; kind = Tk.Semi; }
            else
            {
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                // Only += and -= are kept whole among compound assignments, while SQL Server also
                // has *=, /=, %=, &=, |= and ^=, which this stub splits into two operators.
                if (two is "<>" or "!=" or ">=" or "<=" or "+=" or "-=" or "||" or "!<" or "!>") { i += 2; text = two; }
                else { i++; text = c.ToString(); }
                kind = Tk.Op;
            }
            list.Add(new Token { Kind = kind, Text = text, Pos = start, End = i });
        }
        return list;
    }

    static string ReadString(string s, ref int i)
    {
        var sb = new StringBuilder(); i++;
        // A string with no closing quote simply ends at the end of the input, while SQL Server
        // rejects it as an unclosed quotation mark.
        while (i < s.Length)
        {
            if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
            sb.Append(s[i++]);
        }
        return sb.ToString();
    }

    public static string Quote(string s) => "'" + s.Replace("'", "''") + "'";
    public static string QuoteId(string s) => "\"" + s.Replace("\"", "\"\"") + "\"";
}
