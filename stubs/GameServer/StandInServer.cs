// Stand-in for the game's servers (the HTTP game API and the TCP matching and battle servers).
// It answers the client from data files and listens on 127.0.0.1 only.
//
// Data folder (default: stubs/GameServer/data, copied beside the program):
//   api/<Name>.json     the map answering POST /api/<Name>/ (no file: an empty map). The response header
//                       fields the file leaves out are filled: result 0 (OK), status 0, date (now, UNIX
//                       seconds), session (the request's session-id, else this server's), userId (the
//                       request's user-id, else 0), masterVersion 0.
//   files/<path>        served as is by GET /files/<path> (master CSV, replay files, images).
//   files/bundles/      the asset server GameStart names: Standalone/AssetBundleList.xml and the placeholder bundles.
//   socket/<P>.json     for a TCP packet with id P, the packets sent back: [{"id": <pid>, "body": {map}}, ...].
//                       A battle's notices come in ActNotify packets (id 20000, body {"seqId", "force", "noticelist"}),
//                       each notice a map of its "header" and the fields that header uses. Every notice carries
//                       "remainTurnTime", the seconds left in the turn: the time board takes it from each notice,
//                       and a notice without it ends the player's turn at once (TurnEnd 2006, timeoutFlag 1).
//                       A card in a notice's "cardList", either side's, carries a "mid" that the master CSV has.
//                       A choice notice (header 33) offers a played card's places, or a spell's target places,
//                       in "positionList", and an attack's targets in "cardList".
// The GameStart answer holds "resumeInfo" ({"battle_type": 0}: no battle left open), which a board notice (header
// 20, the answer to a Resume 2014) reads.
// Placeholders in JSON strings: {base} = "http://127.0.0.1:<httpPort>/", {host} = "127.0.0.1",
// {httpPort} and {tcpPort} = the ports; a string that is only "{httpPort}" or "{tcpPort}" is sent as an integer.
// JSON objects are packed as MsgPack maps with string keys, integers as integers, other numbers as doubles.
// Request and response bodies go through the client's own CryptUtil.CryptBytes, as ProtocolManager and
// SocketManager do. Each request is printed ("[GameServer] POST /api/Login/ {...}") and kept in the lists
// below (ApiCalls: API names in order; Requests and Packets: what came with them). POSTs to
// ".../public/index.php/error" (ErrorManager's reports) are kept in ErrorReports and answered 200.
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using MessagePack;
using Zallezo;

namespace GameServer
{
	public class StandInServer : IDisposable
	{
		/// <summary>One request the server got: the API name or packet id, the unpacked map and its JSON,
		/// and for HTTP the user-id and session-id headers (null when not sent).</summary>
		public class Call
		{
			public string Name;
			public Dictionary<object, object> Map;
			public string Json;
			public string UserId;
			public string SessionId;
		}

		public const string Host = "127.0.0.1";

		public string DataFolder { get; private set; }
		public int HttpPort { get; private set; }
		public int TcpPort { get; private set; }
		public string BaseUrl { get { return "http://" + Host + ":" + HttpPort + "/"; } }
		public string SessionId { get; private set; }

		// Logs, in order of arrival. Lock a list to read it while the server runs.
		public List<string> ApiCalls = new List<string>();
		public List<Call> Requests = new List<Call>();
		public List<Call> Packets = new List<Call>();
		public List<string> FileRequests = new List<string>();
		public List<string> ErrorReports = new List<string>();

		private HttpListener http;
		private TcpListener tcp;
		private List<TcpClient> clients = new List<TcpClient>();
		private bool running;

		public StandInServer(string dataFolder = null, int httpPort = 0, int tcpPort = 0)
		{
			DataFolder = Path.GetFullPath(dataFolder ?? DefaultDataFolder());
			HttpPort = httpPort;
			TcpPort = tcpPort;
			SessionId = Guid.NewGuid().ToString("N");
		}

		/// <summary>The data folder copied beside the program, else the one in the source tree.</summary>
		public static string DefaultDataFolder()
		{
			string copied = Path.Combine(AppContext.BaseDirectory, "data");
			if (Directory.Exists(copied))
			{
				return copied;
			}
			return Path.Combine(SourceFolder(), "data");
		}

		private static string SourceFolder([CallerFilePath] string file = "")
		{
			return Path.GetDirectoryName(file);
		}

		public void Start()
		{
			tcp = new TcpListener(IPAddress.Loopback, TcpPort);
			tcp.Start();
			TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;

			// HttpListener cannot take port 0: a free port is found first and taken at once.
			for (int tries = 0; http == null; tries++)
			{
				int port = HttpPort != 0 ? HttpPort : FreePort();
				var listener = new HttpListener();
				listener.Prefixes.Add("http://" + Host + ":" + port + "/");
				try
				{
					listener.Start();
					http = listener;
					HttpPort = port;
				}
				catch (HttpListenerException)
				{
					listener.Close();
					if (HttpPort != 0 || tries >= 5)
					{
						throw;
					}
				}
			}
			running = true;
			new Thread(HttpLoop) { IsBackground = true, Name = "GameServer HTTP" }.Start();
			new Thread(TcpLoop) { IsBackground = true, Name = "GameServer TCP" }.Start();
			Log("listening: http " + BaseUrl + " tcp " + Host + ":" + TcpPort + " data " + DataFolder);
		}

		public void Stop()
		{
			if (!running)
			{
				return;
			}
			running = false;
			http.Close();
			tcp.Stop();
			lock (clients)
			{
				foreach (TcpClient c in clients)
				{
					c.Close();
				}
				clients.Clear();
			}
		}

		public void Dispose()
		{
			Stop();
		}

		private static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		private static void Log(string line)
		{
			Console.WriteLine("[GameServer] " + line);
		}

		// ---------------- HTTP ----------------

		private void HttpLoop()
		{
			while (running)
			{
				HttpListenerContext context;
				try
				{
					context = http.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				// A request still being answered when Stop closes the listener ends quietly.
				ThreadPool.QueueUserWorkItem(_ => { try { Answer(context); } catch (Exception) { } });
			}
		}

		private void Answer(HttpListenerContext context)
		{
			HttpListenerRequest req = context.Request;
			HttpListenerResponse res = context.Response;
			string path = req.Url.AbsolutePath;
			byte[] body;
			using (var ms = new MemoryStream())
			{
				req.InputStream.CopyTo(ms);
				body = ms.ToArray();
			}
			byte[] answer = null;
			res.StatusCode = 200;
			try
			{
				if (req.HttpMethod == "POST" && path.StartsWith("/api/"))
				{
					answer = AnswerApi(path.Substring(5).Trim('/'), body, req.Headers["user-id"], req.Headers["session-id"]);
				}
				else if (req.HttpMethod == "POST" && path.EndsWith("/public/index.php/error"))
				{
					string form = Encoding.UTF8.GetString(body);
					Log("POST " + path + " " + form);
					lock (ErrorReports) ErrorReports.Add(form);
					answer = Encoding.UTF8.GetBytes("OK");
				}
				else if (req.HttpMethod == "GET" && path.StartsWith("/files/"))
				{
					string root = Path.Combine(DataFolder, "files");
					string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path.Substring(7))));
					bool found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
					Log("GET " + path + (found ? "" : " (not found)"));
					lock (FileRequests) FileRequests.Add(path.Substring(7));
					if (found)
					{
						answer = File.ReadAllBytes(file);
					}
					else
					{
						res.StatusCode = 404;
					}
				}
				else
				{
					Log(req.HttpMethod + " " + path + " (not served)");
					res.StatusCode = 404;
				}
			}
			catch (Exception e)
			{
				Log(req.HttpMethod + " " + path + " failed: " + e.Message);
				res.StatusCode = 500;
				answer = null;
			}
			try
			{
				res.ContentType = "application/octet-stream";
				answer = answer ?? new byte[0];
				res.ContentLength64 = answer.Length;
				res.OutputStream.Write(answer, 0, answer.Length);
				res.Close();
			}
			catch (Exception)
			{
			}
		}

		private byte[] AnswerApi(string name, byte[] body, string userId, string session)
		{
			byte[] packed = CryptUtil.CryptBytes(body);
			var call = new Call { Name = name, Map = Unpack(packed), Json = MessagePackSerializer.ConvertToJson(packed), UserId = userId, SessionId = session };
			Log("POST /api/" + name + "/ " + call.Json);
			lock (Requests) Requests.Add(call);
			lock (ApiCalls) ApiCalls.Add(name);

			string file = Path.Combine(DataFolder, "api", name + ".json");
			string json = File.Exists(file) ? File.ReadAllText(file) : "{}";
			var fill = new Dictionary<string, object>();
			fill["result"] = 0;
			fill["status"] = 0;
			fill["date"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			fill["session"] = string.IsNullOrEmpty(session) ? SessionId : session;
			int uid;
			fill["userId"] = int.TryParse(userId, out uid) ? uid : 0;
			fill["masterVersion"] = 0;
			return CryptUtil.CryptBytes(Pack(json, fill));
		}

		// ---------------- TCP ----------------

		private void TcpLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = tcp.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				lock (clients) clients.Add(client);
				Log("socket connected from " + client.Client.RemoteEndPoint);
				new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer socket" }.Start();
			}
		}

		private void Serve(TcpClient client)
		{
			NetworkStream stream = client.GetStream();
			var pending = new List<byte>();
			byte[] chunk = new byte[4096];
			try
			{
				while (true)
				{
					int n = stream.Read(chunk, 0, chunk.Length);
					if (n <= 0)
					{
						break;
					}
					for (int i = 0; i < n; i++) pending.Add(chunk[i]);
					byte[] packet;
					while ((packet = TakePacket(pending)) != null)
					{
						AnswerPacket(stream, packet);
					}
				}
			}
			catch (Exception e)
			{
				if (running) Log("socket error: " + e.Message);
			}
			Log("socket closed");
			lock (clients) clients.Remove(client);
			client.Close();
		}

		/// <summary>Takes one whole packet (22-byte header and body) off the front, skipping bytes before "GLPH".</summary>
		private static byte[] TakePacket(List<byte> pending)
		{
			while (pending.Count >= 4 && Encoding.ASCII.GetString(pending.GetRange(0, 4).ToArray()) != "GLPH")
			{
				pending.RemoveAt(0);
			}
			if (pending.Count < 22)
			{
				return null;
			}
			int size = BitConverter.ToInt32(pending.GetRange(10, 4).ToArray(), 0);
			if (pending.Count < 22 + size)
			{
				return null;
			}
			byte[] packet = pending.GetRange(0, 22 + size).ToArray();
			pending.RemoveRange(0, 22 + size);
			return packet;
		}

		private void AnswerPacket(NetworkStream stream, byte[] packet)
		{
			int pver = BitConverter.ToInt32(packet, 4);
			short platform = BitConverter.ToInt16(packet, 8);
			int size = BitConverter.ToInt32(packet, 10);
			int pid = BitConverter.ToInt32(packet, 14);
			int uid = BitConverter.ToInt32(packet, 18);
			byte[] body = new byte[size];
			Buffer.BlockCopy(packet, 22, body, 0, size);

			var call = new Call { Name = pid.ToString() };
			try
			{
				byte[] packed = CryptUtil.CryptBytes(body, "");
				call.Map = Unpack(packed);
				call.Json = MessagePackSerializer.ConvertToJson(packed);
			}
			catch (Exception e)
			{
				call.Json = "(unreadable body of " + size + " bytes: " + e.Message + ")";
			}
			Log("socket packet " + pid + " uid " + uid + " " + call.Json);
			lock (Packets) Packets.Add(call);

			string file = Path.Combine(DataFolder, "socket", pid + ".json");
			if (!File.Exists(file))
			{
				return;
			}
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (JsonElement reply in doc.RootElement.EnumerateArray())
				{
					int id = reply.GetProperty("id").GetInt32();
					JsonElement replyBody;
					byte[] packed = Pack(reply.TryGetProperty("body", out replyBody) ? replyBody.GetRawText() : "{}", null);
					// ResponseParser undoes the one-argument CryptBytes.
					byte[] data = CryptUtil.CryptBytes(packed);
					byte[] header = new byte[22];
					Encoding.ASCII.GetBytes("GLPH").CopyTo(header, 0);
					BitConverter.GetBytes(pver).CopyTo(header, 4);
					BitConverter.GetBytes(platform).CopyTo(header, 8);
					BitConverter.GetBytes(data.Length).CopyTo(header, 10);
					BitConverter.GetBytes(id).CopyTo(header, 14);
					BitConverter.GetBytes(uid).CopyTo(header, 18);
					Log("socket send " + id + " " + MessagePackSerializer.ConvertToJson(packed));
					stream.Write(header, 0, header.Length);
					stream.Write(data, 0, data.Length);
				}
			}
			stream.Flush();
		}

		// ---------------- MsgPack ----------------

		private static Dictionary<object, object> Unpack(byte[] packed)
		{
			return MessagePackSerializer.Deserialize<object>(packed) as Dictionary<object, object>;
		}

		/// <summary>Packs a JSON object as a MsgPack map, adding the fill fields it lacks.</summary>
		private byte[] Pack(string json, Dictionary<string, object> fill)
		{
			var buffer = new ArrayBufferWriter<byte>();
			var writer = new MessagePackWriter(buffer);
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement root = doc.RootElement;
				var missing = new List<KeyValuePair<string, object>>();
				if (fill != null)
				{
					foreach (KeyValuePair<string, object> f in fill)
					{
						JsonElement unused;
						if (!root.TryGetProperty(f.Key, out unused)) missing.Add(f);
					}
				}
				int count = 0;
				foreach (JsonProperty p in root.EnumerateObject()) count++;
				writer.WriteMapHeader(count + missing.Count);
				foreach (JsonProperty p in root.EnumerateObject())
				{
					writer.Write(p.Name);
					Write(ref writer, p.Value);
				}
				foreach (KeyValuePair<string, object> f in missing)
				{
					writer.Write(f.Key);
					if (f.Value is int) writer.Write((int)f.Value);
					else writer.Write((string)f.Value);
				}
			}
			writer.Flush();
			return buffer.WrittenSpan.ToArray();
		}

		private void Write(ref MessagePackWriter writer, JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					int count = 0;
					foreach (JsonProperty p in e.EnumerateObject()) count++;
					writer.WriteMapHeader(count);
					foreach (JsonProperty p in e.EnumerateObject())
					{
						writer.Write(p.Name);
						Write(ref writer, p.Value);
					}
					break;
				case JsonValueKind.Array:
					writer.WriteArrayHeader(e.GetArrayLength());
					foreach (JsonElement item in e.EnumerateArray()) Write(ref writer, item);
					break;
				case JsonValueKind.String:
					string s = e.GetString();
					if (s == "{httpPort}") writer.Write(HttpPort);
					else if (s == "{tcpPort}") writer.Write(TcpPort);
					else writer.Write(s.Replace("{base}", BaseUrl).Replace("{host}", Host)
						.Replace("{httpPort}", HttpPort.ToString()).Replace("{tcpPort}", TcpPort.ToString()));
					break;
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l)) writer.Write(l);
					else writer.Write(e.GetDouble());
					break;
				case JsonValueKind.True:
					writer.Write(true);
					break;
				case JsonValueKind.False:
					writer.Write(false);
					break;
				default:
					writer.WriteNil();
					break;
			}
		}
	}
}
