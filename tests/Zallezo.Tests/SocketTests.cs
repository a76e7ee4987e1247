/*
 * Tests the client's socket layer against real TCP peers on the loopback address. The first test
 * acts as the server with its own TcpListener. It reads the header and encrypted MessagePack body
 * that sendData writes, then sends packets built by Packet in awkward pieces and collects what the
 * parse handlers report. The second test drives InviteBattleWorker against a closed port, a
 * scripted reply from client.Server and then silence. It counts onConnectionError calls and reads
 * the newest DialogBelt message each time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameServer;
using MsgPack;
using UnityEngine;
using Xunit;
using Zallezo.data;

namespace Zallezo.Tests
{
	/// <summary>The socket's packet format, its parse by id and SocketWorker's error paths.</summary>
	public class SocketTests
	{
		[Fact]
		public void PacketsCarryTheHeaderAndAreParsedByIdWhetherSplitJoinedOrAfterStrayBytes()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
				var listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				SocketManager soc = SocketManager.Instance;
				var parsed = new List<CommonSocketData>();
				var failed = new List<string>();
				soc.onParseFinishHandler += d => { if (d != null) parsed.Add((CommonSocketData)d); };
				soc.onParseFailHandler += m => failed.Add(m);
				Assert.True(soc.Connect(StandInServer.Host, ((IPEndPoint)listener.LocalEndpoint).Port));
				using (TcpClient peer = listener.AcceptTcpClient()) {
					NetworkStream stream = peer.GetStream();
					soc.sendData(1000, 7, new MatchingRequest { user_id = 7, matchingCond = 1 });
					// The header as read here: a 4-byte ASCII tag at offset 0, the socket version
					// at 4, the body length at 10, the packet id at 14, and sendData's second
					// argument at 18.
					byte[] head = Read(stream, 22);
					Assert.Equal("GLPH", Encoding.ASCII.GetString(head, 0, 4));
					Assert.Equal(new[] { SystemSetting.socketVersion, 1000, 7 }, new[] { BitConverter.ToInt32(head, 4), BitConverter.ToInt32(head, 14), BitConverter.ToInt32(head, 18) });
					MatchingRequest sent = (MatchingRequest)new ObjectPacker().Unpack(typeof(MatchingRequest), CryptUtil.CryptBytes(Read(stream, BitConverter.ToInt32(head, 10))));
					Assert.Equal(new[] { 7, 1 }, new[] { sent.user_id, sent.matchingCond });

					byte[] matched = Packet(30000, new NtfMatchingResponse { battle_id = "b1", connect_port = 9 });
					// Three stray bytes followed by only the first 30 bytes of a packet: nothing
					// may parse until the rest arrives.
					stream.Write(new byte[] { 1, 2, 3 }.Concat(matched.Take(30)).ToArray());
					client.Run(0.3f);
					Assert.Empty(parsed);
					stream.Write(matched.Skip(30).ToArray());
					// Two packets in a single write must both be parsed.
					stream.Write(Packet(40000, new ErrorNotifyResponse { status = 3 }).Concat(Packet(30001, new NtfNotMatchResponse { battle_id = "b2" })).ToArray());
					// An id with no known type goes to onParseFailHandler, whose message names the
					// id.
					stream.Write(Packet(12345, new CommonResponse()));
					Assert.True(client.RunUntil(() => parsed.Count == 3 && failed.Count == 1, 5));
				}
				listener.Stop();
				Assert.Equal(new[] { 30000, 40000, 30001 }, parsed.Select(d => d.id).ToArray());
				Assert.Equal(new[] { typeof(NtfMatchingResponse), typeof(ErrorNotifyResponse), typeof(NtfNotMatchResponse) }, parsed.Select(d => d.dataType).ToArray());
				Assert.Equal(9, parsed[0].getData<NtfMatchingResponse>().connect_port);
				Assert.Equal(3, parsed[1].getData<ErrorNotifyResponse>().status);
				Assert.Equal("b2", parsed[2].getData<NtfNotMatchResponse>().battle_id);
				Assert.Contains("12345", failed[0]);
			}
		}

		[Fact]
		public void ARefusedConnectionAnUnknownReplyAndTenSecondsWithoutAReplyEachShowTheErrorBelt()
		{
			using (var client = new Client()) {
				client.StartToMainMenu();
				InviteBattleWorker worker = UnityEngine.Object.FindObjectOfType<MainMenuSubScene>().GetComponent<InviteBattleWorker>();
				int errors = 0;
				worker.onConnectionError = () => errors++;
				client.Run(0.1f);
				var closed = new TcpListener(IPAddress.Loopback, 0);
				closed.Start();
				// The listener is started and stopped only to obtain a port nobody listens on.
				// Connect is then refused at once, and the error count reaches 1 without any
				// frames running.
				int port = ((IPEndPoint)closed.LocalEndpoint).Port;
				closed.Stop();
				worker.Connect(StandInServer.Host, port);
				Assert.Equal(1, errors);
				Assert.Equal(ClientTextDefs.BattleConnect_ConnectionError, Belt());

				Directory.CreateDirectory(Path.Combine(client.Server.DataFolder, "socket"));
				// The file's single entry has id 12345, which the client cannot parse, so the
				// second error is a parse error.
				File.WriteAllText(Path.Combine(client.Server.DataFolder, "socket", "1004.json"), "[{\"id\": 12345, \"body\": {}}]");
				worker.Connect(StandInServer.Host, client.Server.TcpPort);
				worker.SendRequest();
				Assert.True(client.RunUntil(() => errors == 2, 5));
				Assert.Equal(ClientTextDefs.BattleConnect_ParseError, Belt());

				Stopwatch watch = Stopwatch.StartNew();
				// SendConfirmOK gets no reply. The timeout error must fire 9.5–12.5 seconds later;
				// 1000 is only RunUntil's upper bound.
				worker.SendConfirmOK();
				Assert.True(client.RunUntil(() => errors == 3, 1000));
				Assert.InRange(watch.Elapsed.TotalSeconds, 9.5, 12.5);
				Assert.Equal(ClientTextDefs.BattleConnect_Timeout, Belt());
				// The server logged exactly two packets, 1004 and then 1005.
				lock (client.Server.Packets) Assert.Equal(new[] { "1004", "1005" }, client.Server.Packets.Select(p => p.Name).ToArray());
			}
		}

		static byte[] Packet(int pid, object body)
		{
			// The body is packed with MessagePack and encrypted with CryptBytes, then prefixed
			// with a header from Header.getHeader carrying the body length and pid.
			byte[] data = CryptUtil.CryptBytes(new ObjectPacker().Pack(body), "");
			return Header.getHeader(data.Length, pid, 0).Concat(data).ToArray();
		}

		static byte[] Read(NetworkStream stream, int size)
		{
			byte[] buffer = new byte[size];
			// NetworkStream.Read can return fewer bytes than asked, so reading repeats until size
			// bytes are in.
			for (int n = 0; n < size; ) {
				n += stream.Read(buffer, n, size - n);
			}
			return buffer;
		}

		static string Belt()
		{
			// Returns the message text of the newest belt dialog with data, or null when none is
			// shown.
			DialogBelt belt = UnityEngine.Object.FindObjectsOfType<DialogBelt>().LastOrDefault(d => d.dialogData != null);
			return belt == null ? null : belt.dialogData.textData["Message"];
		}
	}
}
