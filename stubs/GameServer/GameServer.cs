// Stand-in for the game's account, ranking and cloud-save server, which can't be had here: it listens on
// 127.0.0.1, answers the requests OnlineManager sends and keeps its data in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly object gate = new object();
    private readonly Dictionary<string, string> passwords = new Dictionary<string, string>();
    private readonly Dictionary<string, int> latestScores = new Dictionary<string, int>();
    private readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();
    private readonly Dictionary<string, string> saves = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 3000;
        new GameServer(port);
        Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public GameServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Loop) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void Loop()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        // The query is form-decoded, as web servers do: a '+' is a space, so a plus must come as %2B.
        string raw = context.Request.RawUrl ?? "/";
        int mark = raw.IndexOf('?');
        string path = (mark < 0 ? raw : raw.Substring(0, mark)).Trim('/');
        var query = new Dictionary<string, string>();
        foreach (string pair in (mark < 0 ? "" : raw.Substring(mark + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            query[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        string id = query.GetValueOrDefault("id", "");
        string body;
        lock (gate)
        {
            body = context.Request.HttpMethod == "GET" ? Answer(path, id, query) : null;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
        context.Response.StatusCode = body == null ? 404 : 200;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    private string Answer(string path, string id, Dictionary<string, string> query)
    {
        string pw = query.GetValueOrDefault("pw", "");
        int score;
        bool hasScore = int.TryParse(query.GetValueOrDefault("score", ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out score);
        switch (path)
        {
            case "login":
                return passwords.TryGetValue(id, out string stored) && stored == pw ? "1" : "0";
            case "register":
                if (id == "" || passwords.ContainsKey(id))
                    return "0";
                passwords[id] = pw;
                return "1";
            case "getDate":
                return DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            case "postScore":
                if (id == "" || !hasScore)
                    return "0";
                latestScores[id] = score;
                return "1";
            case "postTopScore":
                if (id == "" || !hasScore)
                    return "0";
                bestScores[id] = bestScores.TryGetValue(id, out int best) ? Math.Max(best, score) : score;
                return "1";
            case "getTopRanking":
                if (bestScores.Count == 0)
                    return "99";
                var top = bestScores.OrderByDescending(p => p.Value).ThenBy(p => p.Key, StringComparer.Ordinal).Take(100);
                return "[" + string.Join(",", top.Select(p => "{\"id\":" + Quote(p.Key) + ",\"score\":" + Quote(p.Value.ToString(CultureInfo.InvariantCulture)) + "}")) + "]";
            case "getRankingPercentages":
                int[] scores = bestScores.Values.OrderByDescending(s => s).ToArray();
                int n = scores.Length;
                var entries = Enumerable.Range(0, 99).Select(k => n == 0 ? 0 : scores[Math.Max(0, ((k + 1) * n + 99) / 100 - 1)]);
                return "[" + string.Join(",", entries.Select(s => "{\"score\":" + Quote(s.ToString(CultureInfo.InvariantCulture)) + "}")) + "]";
            case "uploadSave":
                if (id == "")
                    return "0";
                saves[id] = query.GetValueOrDefault("data", "");
                return "1";
            case "getSave":
                return saves.TryGetValue(id, out string save) ? save : "-1";
            default:
                return null;
        }
    }

    private static string Quote(string text)
    {
        var sb = new StringBuilder("\"");
        foreach (char c in text)
        {
            if (c == '"' || c == '\\')
                sb.Append('\\').Append(c);
            else if (c < ' ')
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }
        return sb.Append('"').ToString();
    }
}
