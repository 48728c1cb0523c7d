// Stand-in for the ad controller web service (wadctrl.php, rapc.php): a loopback HTTP server the game reaches as its http_proxy.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

// Usage: AdController [port] [config.json]; the port also comes from ADCONTROLLER_PORT (default 8080),
// the config from ADCONTROLLER_CONFIG, read on each request (default adcontroller.json beside the program).
// The config maps "wadctrl.php"/"rapc.php" to { "<name>/<type>": body, ..., "default": body }.
static class Program {
    static string configPath;

    static void Main(string[] args) {
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ADCONTROLLER_PORT") ?? "8080");
        configPath = args.Length > 1 ? args[1] : null;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Ad controller listening on 127.0.0.1:" + port);
        while (true) {
            using (var client = listener.AcceptTcpClient()) {
                try {
                    Serve(client.GetStream());
                } catch (Exception e) {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }
    }

    static void Serve(NetworkStream stream) {
        var reader = new StreamReader(stream, Encoding.ASCII);
        var requestLine = reader.ReadLine() ?? "";
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        // "GET http://host/path?query HTTP/1.1" through a proxy, "GET /path?query HTTP/1.1" directly.
        var parts = requestLine.Split(' ');
        var target = parts.Length > 1 ? parts[1] : "/";
        var uri = new Uri(target.StartsWith("/") ? "http://localhost" + target : target);
        var file = uri.AbsolutePath.Substring(uri.AbsolutePath.LastIndexOf('/') + 1);
        var query = Query(uri.Query);
        string body = Answer(file, query("name") + "/" + query("type"));
        int status = body == null ? 404 : 200;
        Console.WriteLine(requestLine + " -> " + status + " " + body);
        var bytes = Encoding.UTF8.GetBytes(body ?? "not found");
        var head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: text/plain; charset=utf-8\r\n"
            + "Content-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
        var headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(bytes, 0, bytes.Length);
    }

    static Func<string, string> Query(string query) {
        return key => {
            foreach (var pair in query.TrimStart('?').Split('&')) {
                var kv = pair.Split('=', 2);
                if (Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return "";
        };
    }

    // The entry for "<name>/<type>", else "default"; null for files the config does not list.
    static string Answer(string file, string key) {
        string path = configPath ?? Environment.GetEnvironmentVariable("ADCONTROLLER_CONFIG")
            ?? Path.Combine(AppContext.BaseDirectory, "adcontroller.json");
        using (var doc = JsonDocument.Parse(File.ReadAllText(path))) {
            JsonElement entries, body;
            if (!doc.RootElement.TryGetProperty(file, out entries)) return null;
            if (entries.TryGetProperty(key, out body) || entries.TryGetProperty("default", out body)) return body.GetString();
            return null;
        }
    }
}
