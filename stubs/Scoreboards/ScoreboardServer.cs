// Replacement for the two online services the game calls (not those services): the JSON bin
// that holds the online leaderboard, and the GM scoreboard. Loopback only, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace Scoreboards
{
    public class ScoreboardServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string masterKey;
        readonly Dictionary<string, string> bins = new Dictionary<string, string>();
        readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

        public string Address { get; }

        class Score
        {
            public string player { get; set; }
            public int value;
            public string timestamp { get; set; }
            public string score { get { return value.ToString(); } }
        }

        /// <summary>
        /// Serves on 127.0.0.1 at the port; a bin is written only with the given master key.
        /// </summary>
        public ScoreboardServer(int port, string masterKey)
        {
            Address = "http://127.0.0.1:" + port;
            this.masterKey = masterKey;
            listener.Prefixes.Add(Address + "/");
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            string key = args.Length > 1 ? args[1] : "YOUR_MASTER_KEY";
            using ScoreboardServer server = new ScoreboardServer(port, key);
            // A bin id given third starts as an empty leaderboard, as the game's bin was made
            // before it first reads it.
            if (args.Length > 2) { server.bins[args[2]] = "{\"entries\":[]}"; }
            server.Start();
            Console.WriteLine("Scoreboards listening on " + server.Address);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Serve);
        }

        public void Dispose()
        {
            listener.Close();
        }

        async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch
                {
                    return;
                }
                lock (bins)
                {
                    Answer(context);
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            int status = 200;
            string body;
            if (path.StartsWith("/v3/b/") && request.HttpMethod == "GET")
            {
                if (!bins.TryGetValue(path.Substring(6), out body)) { status = 404; body = "{\"message\":\"Bin not found\"}"; }
            }
            else if (path.StartsWith("/v3/b/") && request.HttpMethod == "PUT")
            {
                body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                if (request.Headers["X-Master-Key"] == masterKey) { bins[path.Substring(6)] = body; }
                else { status = 401; body = "{\"message\":\"Invalid X-Master-Key provided\"}"; }
            }
            else if (path == "/api/set-score")
            {
                string tag = request.QueryString["tagid"] ?? "";
                if (!boards.ContainsKey(tag)) { boards[tag] = new List<Score>(); }
                boards[tag].Add(new Score { player = request.QueryString["player"], value = int.Parse(request.QueryString["score"]), timestamp = DateTime.UtcNow.ToString("o") });
                body = JsonSerializer.Serialize(new { status = "success", type = "set-score", message = "score stored" });
            }
            else if (path == "/api/get-scores")
            {
                boards.TryGetValue(request.QueryString["tagid"] ?? "", out List<Score> scores);
                int num = int.Parse(request.QueryString["num"] ?? "10");
                Score[] best = (scores ?? new List<Score>()).OrderBy(s => s.value).Take(num).ToArray();
                body = JsonSerializer.Serialize(new { status = "success", type = "get-scores", message = best.Length + " scores", scores = best });
            }
            else
            {
                status = 404;
                body = "{\"message\":\"Not found\"}";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
