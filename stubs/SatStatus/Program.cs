// Stand-in for the SAT (Mexican tax authority) CFDI status web service, operation Consulta of
// IConsultaCFDIService (written for this project, not SAT's code). It answers the SOAP 1.1 call
// from a plain data file instead of the SAT's records.
//   dotnet run --project stubs/SatStatus -- --port 14380 --data <file>
// Data file, one CFDI per line ('#' starts a comment):  UUID|RFC emisor|RFC receptor|total|Estado
// The file is read again on every request.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

int port = 14380;
string dataFile = null;
for (int i = 0; i < args.Length - 1; i++)
{
    if (args[i] == "--port") port = int.Parse(args[++i], CultureInfo.InvariantCulture);
    else if (args[i] == "--data") dataFile = Path.GetFullPath(args[++i]);
}
if (dataFile == null)
{
    Console.Error.WriteLine("usage: SatStatus --port <port> --data <file>");
    return 2;
}

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"SatStatus listening on http://127.0.0.1:{port}/ (data: {dataFile})");

while (true)
{
    HttpListenerContext ctx = await listener.GetContextAsync();
    try { Handle(ctx, dataFile); }
    catch (Exception ex) { Console.Error.WriteLine("request failed: " + ex.Message); }
    finally { ctx.Response.Close(); }
}

static void Handle(HttpListenerContext ctx, string dataFile)
{
    string body;
    using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
        body = reader.ReadToEnd();

    string expresion = null;
    try
    {
        var doc = new XmlDocument();
        doc.LoadXml(body);
        var node = doc.GetElementsByTagName("expresionImpresa", "http://tempuri.org/");
        if (node.Count > 0) expresion = node[0].InnerText; // CDATA y entidades ya resueltos
    }
    catch (XmlException) { }

    if (expresion == null)
    {
        Write(ctx, 500, Fault("Se esperaba Consulta con expresionImpresa."));
        return;
    }

    // Puede venir escapada dos veces (p. ej. &amp; dentro de CDATA).
    expresion = WebUtility.HtmlDecode(expresion).Trim();
    var q = ParseQuery(expresion);
    string estado = Lookup(dataFile, q);
    Console.WriteLine($"Consulta {expresion} -> {estado ?? "No Encontrado"}");
    Write(ctx, 200, Response(estado));
}

// Reads re, rr, tt, id; a value may hold '&' (RFCs can), so only "&key=" of a known key splits.
static Dictionary<string, string> ParseQuery(string s)
{
    var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    foreach (Match m in Regex.Matches(s, @"(?:^|[?&])(re|rr|tt|id|fe)=(.*?)(?=&(?:re|rr|tt|id|fe)=|$)", RegexOptions.IgnoreCase))
        q[m.Groups[1].Value] = Uri.UnescapeDataString(m.Groups[2].Value).Trim();
    return q;
}

static string Lookup(string dataFile, Dictionary<string, string> q)
{
    if (!q.TryGetValue("id", out var id) || !q.TryGetValue("re", out var re) || !q.TryGetValue("rr", out var rr)
        || !q.TryGetValue("tt", out var tt)
        || !decimal.TryParse(tt, NumberStyles.Number, CultureInfo.InvariantCulture, out var total))
        return null;
    if (!File.Exists(dataFile)) return null;

    foreach (string raw in File.ReadAllLines(dataFile))
    {
        string line = raw.Trim();
        if (line.Length == 0 || line.StartsWith('#')) continue;
        string[] f = line.Split('|');
        if (f.Length < 5) continue;
        if (!string.Equals(f[0].Trim(), id, StringComparison.OrdinalIgnoreCase)) continue;
        if (!string.Equals(f[1].Trim(), re, StringComparison.OrdinalIgnoreCase)) continue;
        if (!string.Equals(f[2].Trim(), rr, StringComparison.OrdinalIgnoreCase)) continue;
        if (!decimal.TryParse(f[3].Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var t)) continue;
        if (Math.Abs(t - total) > 0.005m) continue;
        return f[4].Trim();
    }
    return null;
}

// ConsultaResult children in the data-contract order (alphabetical), as the real service sends them.
static string Response(string estado)
{
    bool found = estado != null;
    string codigo = found ? "S - Comprobante obtenido satisfactoriamente." : "N - 602: Comprobante no encontrado.";
    string esCancelable = found ? "Cancelable sin aceptación" : "";
    string estatusCancelacion = found && estado.Equals("Cancelado", StringComparison.OrdinalIgnoreCase) ? "Cancelado sin aceptación" : "";
    return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
        + "<ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult"
        + " xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\""
        + " xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">"
        + $"<a:CodigoEstatus>{Esc(codigo)}</a:CodigoEstatus>"
        + $"<a:EsCancelable>{Esc(esCancelable)}</a:EsCancelable>"
        + $"<a:Estado>{Esc(found ? estado : "No Encontrado")}</a:Estado>"
        + $"<a:EstatusCancelacion>{Esc(estatusCancelacion)}</a:EstatusCancelacion>"
        + "</ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";
}

static string Fault(string message)
{
    return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault>"
        + $"<faultcode>s:Client</faultcode><faultstring xml:lang=\"es-MX\">{Esc(message)}</faultstring>"
        + "</s:Fault></s:Body></s:Envelope>";
}

static string Esc(string s) => System.Security.SecurityElement.Escape(s);

static void Write(HttpListenerContext ctx, int status, string xml)
{
    byte[] bytes = new UTF8Encoding(false).GetBytes(xml);
    ctx.Response.StatusCode = status;
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    ctx.Response.ContentLength64 = bytes.Length;
    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
}
