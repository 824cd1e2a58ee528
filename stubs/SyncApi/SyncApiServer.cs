// Stand-in for the QuickBooks sync API (the AccountsLive service) that 004's ApiManager calls: a
// small HTTP server on 127.0.0.1 that keeps its data as JSON files in a folder, one file per kind
// of record, named as the client names the kind in the first segment of its path:
//   GET  /<kind>?id=<id>                          the record of <kind>.json whose ListId is <id>
//   GET  /<kind>?<owner kind>=<id>&FromDate=..&EndDate=..
//                                                 the records of <kind>.json whose CustomerId is
//                                                 <id> and whose Date lies in the window (bounds
//                                                 included), paged
//   POST /<kind>?<owner kind>=<id>                adds the body to <kind>.json with a new ListId and
//                                                 CustomerId <id>; answers the new ListId
// Queries are paged: the first answer carries an iteratorID header; sending it back gives the
// next page, and an empty page ends the run. The client's key header is not checked.
// Start: mono SyncApi.exe <port> <data folder> [page size, default 50]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyncApi
{
    public partial class SyncApiServer
    {
        private const string IteratorHeader = "iteratorID";

        private readonly string dataFolder;
        private readonly int pageSize;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Queue<JToken>> iterators = new Dictionary<string, Queue<JToken>>();
        private readonly object sync = new object();

        public SyncApiServer(int port, string dataFolder, int pageSize)
        {
            this.dataFolder = dataFolder;
            this.pageSize = pageSize;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: SyncApi.exe <port> <data folder> [page size]");
                return 2;
            }
            int pageSize = args.Length > 2 ? int.Parse(args[2]) : 50;
            SyncApiServer server = new SyncApiServer(int.Parse(args[0]), args[1], pageSize);
            server.Start();
            Console.WriteLine("SyncApi listening on 127.0.0.1:" + args[0] + ", data in " + args[1]);
            server.Run();
            return 0;
        }

        public void Start()
        {
            listener.Start();
        }

        public void Run()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { break; }
                catch (ObjectDisposedException) { break; }
                try { Handle(context); }
                catch (Exception ex) { Reply(context, 500, JsonConvert.SerializeObject(ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.Trim('/');
            string[] parts = path.Split('/');
            string method = request.HttpMethod;
            string body = "";
            if (request.HasEntityBody)
                using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding))
                    body = reader.ReadToEnd();

            lock (sync)
            {
                string id = request.QueryString["id"];
                string owner = request.QueryString.Count > 0 ? request.QueryString[0] : null;
                if (parts.Length != 1 || path.Length == 0 || path.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                    Reply(context, 404, JsonConvert.SerializeObject("No route for " + method + " /" + path));
                else if (method == "GET" && id != null)
                    GetRecord(context, path + ".json", id);
                else if (method == "GET")
                    GetTransactions(context, path, owner, request.QueryString["FromDate"], request.QueryString["EndDate"], request.Headers[IteratorHeader]);
                else if (method == "POST")
                    CreateTransaction(context, path, owner, body);
                else
                    Reply(context, 404, JsonConvert.SerializeObject("No route for " + method + " /" + path));
            }
        }

        private JArray Load(string relativeFile)
        {
            string file = Path.Combine(dataFolder, relativeFile);
            return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
        }

        private void Save(string relativeFile, JArray list)
        {
            string file = Path.Combine(dataFolder, relativeFile);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, list.ToString(Formatting.Indented));
        }

        private void GetRecord(HttpListenerContext context, string file, string id)
        {
            JToken record = Load(file).FirstOrDefault(r => (string)r["ListId"] == id);
            if (record == null)
                Reply(context, 404, JsonConvert.SerializeObject("Not found: " + id));
            else
                Reply(context, 200, record.ToString(Formatting.None));
        }

        /// <summary>
        /// A query without an iterator id starts a run over the matching transactions (by owner
        /// and by date, bounds included) and answers its first page; each later call with the id
        /// answers the next page, an empty one when the run is over.
        /// </summary>
        private void GetTransactions(HttpListenerContext context, string kind, string ownerId, string fromDate, string endDate, string iteratorId)
        {
            Queue<JToken> run;
            if (string.IsNullOrEmpty(iteratorId))
            {
                DateTime from = string.IsNullOrEmpty(fromDate) ? DateTime.MinValue : DateTime.Parse(fromDate);
                DateTime end = string.IsNullOrEmpty(endDate) ? DateTime.MaxValue : DateTime.Parse(endDate);
                IEnumerable<JToken> matches = Load(kind + ".json")
                    .Where(t => (string)t["CustomerId"] == ownerId)
                    .Where(t => t["Date"] == null || (DateTimeOffset.Parse((string)t["Date"]).Date >= from.Date && DateTimeOffset.Parse((string)t["Date"]).Date <= end.Date));
                run = new Queue<JToken>(matches);
                iteratorId = Guid.NewGuid().ToString();
                iterators[iteratorId] = run;
            }
            else if (!iterators.TryGetValue(iteratorId, out run))
            {
                Reply(context, 404, JsonConvert.SerializeObject("Unknown iterator " + iteratorId));
                return;
            }

            JArray page = new JArray();
            while (page.Count < pageSize && run.Count > 0)
                page.Add(run.Dequeue());
            if (page.Count == 0)
                iterators.Remove(iteratorId);
            else
                context.Response.Headers[IteratorHeader] = iteratorId;
            Reply(context, 200, page.ToString(Formatting.None));
        }

        private void CreateTransaction(HttpListenerContext context, string kind, string customerId, string body)
        {
            JObject transaction = JObject.Parse(body);
            string listId = "TXN-" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpper();
            transaction["ListId"] = listId;
            if (!string.IsNullOrEmpty(customerId))
                transaction["CustomerId"] = customerId;
            JArray list = Load(kind + ".json");
            list.Add(transaction);
            Save(kind + ".json", list);
            Reply(context, 201, JsonConvert.SerializeObject(listId));
        }

        private static void Reply(HttpListenerContext context, int status, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
