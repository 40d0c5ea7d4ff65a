// Stand-in for the game server's leaderboard. It answers the game's HTTP/1.0 requests on a loopback
// port (header "Code": the MsgType, "Device": the asking player), keeps posted scores in memory per
// player, and answers a get with the top 20 of its range, best first, and the asking player's rank.
// Run: RankServer [port]; or in-process: new RankServer(0).Port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PBMessage;
using ProtoBuf;

public sealed class RankServer : IDisposable
{
	private class Player
	{
		public StarScore Stars;
		public HeroScore Heroes;
		public EndlessScore Endless;
	}

	private TcpListener mListener;
	private Dictionary<string, Player> mPlayers = new Dictionary<string, Player>();

	public int Port { get; private set; }

	public RankServer(int port)
	{
		mListener = new TcpListener(IPAddress.Loopback, port);
		mListener.Start();
		Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public static void Main(string[] args)
	{
		using (RankServer server = new RankServer(args.Length > 0 ? int.Parse(args[0]) : 8090))
		{
			Console.WriteLine("RankServer listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}

	// One connection at a time, so requests are handled in the order they were sent.
	private void Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = mListener.AcceptTcpClient();
			}
			catch (SocketException)
			{
				return;
			}
			catch (ObjectDisposedException)
			{
				return;
			}
			try
			{
				using (client)
				{
					Handle(client.GetStream());
				}
			}
			catch (IOException)
			{
				// A post's sender does not wait for the answer.
			}
		}
	}

	private void Handle(NetworkStream stream)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		string line;
		ReadLine(stream);
		while ((line = ReadLine(stream)).Length > 0)
		{
			int split = line.IndexOf(':');
			headers[line.Substring(0, split)] = line.Substring(split + 1).Trim();
		}
		byte[] body = new byte[int.Parse(headers["Content-Length"])];
		for (int read = 0; read < body.Length;)
		{
			read += stream.Read(body, read, body.Length - read);
		}
		byte[] answer = Answer((MsgType)int.Parse(headers["Code"]), headers["Device"], new MemoryStream(body));
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + answer.Length + "\r\n\r\n");
		stream.Write(head, 0, head.Length);
		stream.Write(answer, 0, answer.Length);
	}

	private static string ReadLine(Stream stream)
	{
		StringBuilder line = new StringBuilder();
		int c;
		while ((c = stream.ReadByte()) != -1 && c != '\n')
		{
			if (c != '\r')
			{
				line.Append((char)c);
			}
		}
		return line.ToString();
	}

	private byte[] Answer(MsgType code, string device, Stream body)
	{
		Console.WriteLine("RankServer: " + code + " from " + device);
		Player player;
		if (!mPlayers.TryGetValue(device, out player))
		{
			player = mPlayers[device] = new Player();
		}
		switch (code)
		{
		case MsgType.RankPostStars:
			player.Stars = Serializer.Deserialize<StarScore>(body);
			return new byte[0];
		case MsgType.RankPostHeroes:
			player.Heroes = Serializer.Deserialize<HeroScore>(body);
			return new byte[0];
		case MsgType.RankPostEndLessLevelScore:
			player.Endless = Serializer.Deserialize<EndlessScore>(body);
			return new byte[0];
		}
		RankRequest request = Serializer.Deserialize<RankRequest>(body);
		long myRank;
		switch (code)
		{
		case MsgType.RankGetStars:
			RE22010 stars = new RE22010 { type = request.type };
			stars.top20 = Rank(request, device, p => p.Stars, s => s.score, out myRank);
			stars.myRank = myRank;
			return ToBytes(stars);
		case MsgType.RankGetHeroes:
			RE22012 heroes = new RE22012 { type = request.type };
			heroes.top20 = Rank(request, device, p => p.Heroes, s => s.heroId.Count, out myRank);
			heroes.myRank = myRank;
			return ToBytes(heroes);
		default:
			RE22008 endless = new RE22008 { type = request.type };
			endless.top20 = Rank(request, device, p => p.Endless, s => s.score, out myRank);
			endless.myRank = myRank;
			return ToBytes(endless);
		}
	}

	// The players of the range (Friend: the user ids asked for) that posted this score, best first;
	// myRank is the asking player's place among them, 0 when not among them.
	private List<T> Rank<T>(RankRequest request, string device, Func<Player, T> score, Func<T, int> value, out long myRank) where T : class
	{
		List<KeyValuePair<string, T>> ranked = mPlayers
			.Where(p => request.type != (int)ERankRangeType.Friend || request.userIds.Contains(p.Key))
			.Select(p => new KeyValuePair<string, T>(p.Key, score(p.Value)))
			.Where(p => p.Value != null)
			.OrderByDescending(p => value(p.Value))
			.ToList();
		myRank = ranked.FindIndex(p => p.Key == device) + 1;
		return ranked.Take(20).Select(p => p.Value).ToList();
	}

	private static byte[] ToBytes(object message)
	{
		MemoryStream stream = new MemoryStream();
		Serializer.NonGeneric.Serialize(stream, message);
		return stream.ToArray();
	}

	public void Dispose()
	{
		mListener.Stop();
	}
}
