// Stand-in for the game server, the CDN and the login web server: answers the client's HTTP paths, CDN
// text files and WebSocket routes on 127.0.0.1 from a JSON data file (body to answer, pushes after it).
using System;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 5100;
            string data = Path.Combine(AppContext.BaseDirectory, "data.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
            }
            WebApplication app = Start(port, data);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (ws://127.0.0.1:" + port + "/), data " + data);
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }

        /// <summary>Starts the stand-in on 127.0.0.1:port with the given data file; stop it with StopAsync.</summary>
        public static WebApplication Start(int port, string dataPath)
        {
            // "$host" and "$port" in the data file stand for this server's own address
            string text = File.ReadAllText(dataPath).Replace("\"$port\"", port.ToString()).Replace("$port", port.ToString()).Replace("$host", "127.0.0.1");
            JsonObject data = JsonNode.Parse(text, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).AsObject();
            JsonObject http = data["http"]?.AsObject() ?? new JsonObject();
            JsonObject routes = data["routes"]?.AsObject() ?? new JsonObject();
            JsonNode fallback = data["default"] ?? JsonNode.Parse("{\"result\":0,\"code\":0}");

            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.WebHost.UseShutdownTimeout(TimeSpan.FromSeconds(1));   // open sockets do not hold up a stop
            WebApplication app = builder.Build();
            app.UseWebSockets();
            app.Run(async context =>
            {
                if (context.WebSockets.IsWebSocketRequest)
                {
                    using WebSocket socket = await context.WebSockets.AcceptWebSocketAsync();
                    try
                    {
                        await Serve(socket, routes, fallback);
                    }
                    catch (WebSocketException)
                    {
                        // the client went away without a close handshake
                    }
                    return;
                }
                // a path answers by its exact name, or by the end of it (CDN files sit under a versioned folder)
                string path = context.Request.Path.Value ?? "/";
                JsonNode body = http[path] ?? http.Where(p => path.EndsWith(p.Key, StringComparison.Ordinal)).Select(p => p.Value).FirstOrDefault();
                Console.WriteLine("http " + context.Request.Method + " " + path + (body == null ? " (not in the data: 404)" : ""));
                if (body == null)
                {
                    // payment, SDK sign-in and other web services are not served: the client takes its error path
                    context.Response.StatusCode = 404;
                    return;
                }
                // a string body is a text file (agreement, language table, hot-fix file): sent as it is
                bool text = body.GetValueKind() == JsonValueKind.String;
                context.Response.ContentType = text ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
                await context.Response.WriteAsync(text ? (string)body : body.ToJsonString());
            });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        // one JSON text frame a message: {"id","route","body"} in, {"id","body"} back, then the pushes {"route","body"}
        // an entry's "after" ({route: entry}) is what those routes answer from then on, on this connection
        static async Task Serve(WebSocket socket, JsonObject routes, JsonNode fallback)
        {
            JsonObject changed = new JsonObject();
            byte[] buffer = new byte[64 * 1024];
            while (socket.State == WebSocketState.Open)
            {
                MemoryStream message = new MemoryStream();
                WebSocketReceiveResult received;
                do
                {
                    received = await socket.ReceiveAsync(buffer, CancellationToken.None);
                    if (received.MessageType == WebSocketMessageType.Close)
                    {
                        await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                        return;
                    }
                    message.Write(buffer, 0, received.Count);
                } while (!received.EndOfMessage);

                JsonObject request = JsonNode.Parse(Encoding.UTF8.GetString(message.ToArray())).AsObject();
                string route = (string)request["route"];
                // a route listed as "<route> <field>=<value>" answers the requests whose body holds that value (a list or object as compact JSON)
                JsonNode entry = changed[route] ?? (request["body"] as JsonObject)?.Select(f => routes[route + " " + f.Key + "=" + (f.Value is JsonValue ? f.Value.ToString() : f.Value?.ToJsonString())]).FirstOrDefault(e => e != null) ?? routes[route];
                Console.WriteLine("ws " + route + (entry == null ? " (default)" : ""));
                if (request["id"] != null)
                {
                    JsonObject reply = new JsonObject { ["id"] = request["id"].DeepClone(), ["body"] = (entry?["body"] ?? fallback).DeepClone() };
                    await Send(socket, reply);
                }
                foreach (JsonNode push in entry?["pushes"]?.AsArray() ?? new JsonArray())
                {
                    await Send(socket, push);
                }
                foreach (var after in entry?["after"]?.AsObject() ?? new JsonObject())
                {
                    changed[after.Key] = after.Value.DeepClone();
                }
            }
        }

        static Task Send(WebSocket socket, JsonNode message)
        {
            return socket.SendAsync(Encoding.UTF8.GetBytes(message.ToJsonString()), WebSocketMessageType.Text, true, CancellationToken.None);
        }
    }
}
