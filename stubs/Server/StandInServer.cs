// Stand-in for the game's server and auth server (not rebuilt), answering on 127.0.0.1.
// Every call is an HTTP POST with a JSON object body; replies are JSON.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace StubServer
{
	/// <summary>One answer: an HTTP status code and a JSON body.</summary>
	public sealed class Reply
	{
		/// <summary>HTTP status code.</summary>
		public int Status { get; }

		/// <summary>JSON body text.</summary>
		public string Json { get; }

		/// <summary>Makes a reply from a status and a JSON text.</summary>
		public Reply(int status, string json)
		{
			Status = status;
			Json = json;
		}

		/// <summary>200 with the given body (a JsonNode, or any object serialized as JSON).</summary>
		public static Reply Ok(object body)
		{
			if (body is JsonNode node)
				return new Reply(200, node.ToJsonString());
			return new Reply(200, JsonSerializer.Serialize(body));
		}

		/// <summary>An error reply with the body the client expects.</summary>
		public static Reply Error(int httpStatus, string code, string message)
		{
			JsonObject body = new JsonObject
			{
				["code"] = code,
				["message"] = message,
				["gameServerResponseCode"] = 0,
				["gameServerResponseMessage"] = "",
			};
			return new Reply(httpStatus, body.ToJsonString());
		}
	}

	/// <summary>
	/// The stand-in server. Start it with <see cref="Start"/>, call it at <see cref="Url"/>, dispose it to stop.
	/// Routes are kept in <see cref="Routes"/>, keyed by request path; handlers run under <see cref="Gate"/>.
	/// </summary>
	public sealed partial class StandInServer : IDisposable
	{
		/// <summary>Handlers keyed by request path, e.g. "/user/register". Add routes here.</summary>
		internal readonly Dictionary<string, Func<JsonObject, Reply>> Routes = new Dictionary<string, Func<JsonObject, Reply>>();

		/// <summary>Asked with the path when no route matches (under <see cref="Gate"/>); null leaves the plain 404.</summary>
		internal Func<string, JsonObject, Reply> Fallback;

		/// <summary>The one lock around all state; every handler runs while holding it.</summary>
		internal readonly object Gate = new object();

		private readonly HttpListener listener;
		private readonly int port;

		/// <summary>Base address, e.g. "http://127.0.0.1:5123" (no trailing slash).</summary>
		public string Url => "http://127.0.0.1:" + port;

		private StandInServer(int port)
		{
			this.port = port;
			AddAuthRoutes();
			AddGameRoutes();
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
		}

		/// <summary>Picks a free port on 127.0.0.1, starts listening and serves requests in the background.</summary>
		public static StandInServer Start()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			StandInServer server = new StandInServer(port);
			server.listener.Start();
			Task.Run(server.Loop);
			return server;
		}

		/// <summary>Stops the listener.</summary>
		public void Dispose()
		{
			try
			{
				listener.Close();
			}
			catch (ObjectDisposedException)
			{
			}
		}

		private async Task Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
					if (!listener.IsListening)
						return;
					continue;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		private void Serve(HttpListenerContext context)
		{
			Reply reply;
			try
			{
				reply = Handle(context.Request);
			}
			catch (Exception e)
			{
				reply = Reply.Error(500, "E1000", "internal error: " + e.Message);
			}
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(reply.Json ?? "{}");
				HttpListenerResponse response = context.Response;
				response.StatusCode = reply.Status;
				response.ContentType = "application/json; charset=utf-8";
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
				response.Close();
			}
			catch (Exception)
			{
				// The client went away; nothing to do.
			}
		}

		private Reply Handle(HttpListenerRequest request)
		{
			string text;
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
				text = reader.ReadToEnd();

			JsonObject body;
			if (string.IsNullOrWhiteSpace(text))
			{
				body = new JsonObject();
			}
			else
			{
				try
				{
					body = JsonNode.Parse(text) as JsonObject;
				}
				catch (JsonException)
				{
					body = null;
				}
				if (body == null)
					return Reply.Error(400, "E1001", "invalid request");
			}

			Func<JsonObject, Reply> route;
			lock (Gate)
			{
				Reply down = MaintenanceReply(request.Url.AbsolutePath);
				if (down != null)
					return down;
				if (Routes.TryGetValue(request.Url.AbsolutePath, out route))
					return route(body);
				return Fallback?.Invoke(request.Url.AbsolutePath, body) ?? Reply.Error(404, "E1006", "not found");
			}
		}

		/// <summary>Reads a field as a string, whether it came as a JSON string, number or bool; null if missing.</summary>
		internal static string Field(JsonObject body, string name)
		{
			JsonNode node;
			if (!body.TryGetPropertyValue(name, out node) || node == null)
				return null;
			if (node is JsonValue value)
			{
				string s;
				if (value.TryGetValue(out s))
					return s;
				return value.ToJsonString();
			}
			return node.ToJsonString();
		}
	}
}
