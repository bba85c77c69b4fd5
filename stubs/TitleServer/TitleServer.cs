// Stand-in for the title server www.beldebex.example, which can't be had here. It serves a catalog
// folder: each title is a folder named by its ID, holding its content files and title.txt (three
// lines: name, publisher, launch file); the catalog's version.txt holds the latest version and
// feedback is appended to its feedback.txt. It listens on 127.0.0.1 and is reached as an HTTP
// proxy (http_proxy=http://127.0.0.1:PORT), so it sees the full URL in the request line.
//   usage: TitleServer.exe PORT CATALOG_FOLDER
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace TitleServer
{
    public class TitleServer
    {
        private readonly TcpListener listener;
        private readonly string catalog;

        public TitleServer(int port, string catalog)
        {
            this.listener = new TcpListener(IPAddress.Loopback, port);
            this.catalog = catalog;
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            TitleServer server = new TitleServer(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("Title server on 127.0.0.1:" + server.Port + ", catalog " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                string host = "www.beldebex.example";
                string line;
                while (!String.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring(5).Trim();
                }
                if (requestLine.Length < 2) return;
                Uri url = new Uri(new Uri("http://" + host), requestLine[1]);
                try
                {
                    Answer(stream, url);
                }
                catch (IOException)
                {
                    // The client went away (a paused download): drop the connection.
                }
                catch (Exception err)
                {
                    Respond(stream, 500, "Server error", Encoding.UTF8.GetBytes(err.Message));
                }
            }
        }

        private void Answer(Stream stream, Uri url)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                query[parts[0]] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : "";
            }
            string[] path = url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string page = String.Join("/", path);

            if (page == "infinity/download.php" && query.ContainsKey("title_id"))
            {
                string id = query["title_id"];
                string folder = TitleFolder(id);
                if (folder == null)
                {
                    Respond(stream, 404, "Unknown title ID " + id, new byte[0]);
                    return;
                }
                string[] details = File.ReadAllLines(Path.Combine(folder, "title.txt"));
                List<FileInfo> files = ContentFiles(folder);
                XElement info = new XElement("download",
                    new XElement("titleName", details[0]),
                    new XElement("publisher", details[1]),
                    new XElement("totalSize", files.Sum(f => f.Length)),
                    new XElement("titleid", id),
                    new XElement("contentFolder", id),
                    new XElement("launchFile", details[2]),
                    new XElement("files", files.Select(f => new XElement("file",
                        "http://" + url.Authority + "/infinity/files/" + Uri.EscapeDataString(id) + "/" + Uri.EscapeDataString(f.Name)))));
                Respond(stream, 200, "OK", Encoding.UTF8.GetBytes(info.ToString()));
            }
            else if (path.Length == 4 && page.StartsWith("infinity/files/") && TitleFolder(path[2]) != null
                && ContentFiles(TitleFolder(path[2])).Any(f => f.Name == path[3]))
            {
                Respond(stream, 200, "OK", File.ReadAllBytes(Path.Combine(TitleFolder(path[2]), path[3])));
            }
            else if (page == "infinity/feedback.php" && query.ContainsKey("message"))
            {
                File.AppendAllText(Path.Combine(catalog, "feedback.txt"), query["message"] + Environment.NewLine);
                Respond(stream, 200, "OK", Encoding.UTF8.GetBytes("Thank you"));
            }
            else if (page == "infinity/version.php" && File.Exists(Path.Combine(catalog, "version.txt")))
            {
                Respond(stream, 200, "OK", Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(catalog, "version.txt")).Trim()));
            }
            else
            {
                Respond(stream, 404, "Not Found", new byte[0]);
            }
        }

        /// <summary>
        /// The catalog folder of a title, or null when the ID names none.
        /// </summary>
        private string TitleFolder(string id)
        {
            if (id.Length == 0 || id.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || id.Contains("..")) return null;
            string folder = Path.Combine(catalog, id);
            return File.Exists(Path.Combine(folder, "title.txt")) ? folder : null;
        }

        private static List<FileInfo> ContentFiles(string folder)
        {
            return new DirectoryInfo(folder).GetFiles().Where(f => f.Name != "title.txt").OrderBy(f => f.Name).ToList();
        }

        private static void Respond(Stream stream, int status, string reason, byte[] body)
        {
            string head = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Length: " + body.Length
                + "\r\nContent-Type: application/octet-stream\r\nConnection: close\r\n\r\n";
            byte[] headBytes = Encoding.UTF8.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
