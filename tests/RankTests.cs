/*
 * Exercises RankManager over HTTP: a local rank server takes star, hero and highest-score posts
 * from several device ids, and returns ranked lists along with the reading device's own rank. A
 * hand-written socket reply covers an unusual status line, and a closed port covers a failed
 * connection. Requests finish asynchronously, so each check first waits by stepping frames.
 */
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
using UnityEngine;
using Xunit;

public class RankTests
{
	/// <summary>
	/// Alternates 20 ms sleeps with single frames until done is true or the tries run out; it never
	/// fails by itself, so a timeout surfaces in the asserts that follow.
	/// </summary>
	static void WaitFor(Func<bool> done, int frames = 100)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Thread.Sleep(20);
			Scene.Frames(1);
		}
	}

	[Fact]
	public void ScoresPostedByPlayersComeBackRanked()
	{
		using (RankServer server = new RankServer(0))
		using (Scene scene = new Scene())
		{
			GameDefine.SERVER_URL = "http://127.0.0.1:" + server.Port;
			scene.Add<HttpNetManager>();
			RankManager rank = scene.Add<RankManager>();
			int[] stars = { 30, 50, 10 };
			for (int i = 0; i < 3; i++)
			{
				SystemInfo.deviceUniqueIdentifier = "p" + i;
				rank.PostStarScoreData("n" + i, stars[i]);
				rank.PostHeroScoreData("n" + i, Enumerable.Range(1, i + 1).ToList());
				rank.PostHighestScoreData("n" + i, i, 100 - stars[i]);
			}
			// p3 posts an empty name and a null hero list, yet the expected lists below still hold
			// only n0 to n2.
			SystemInfo.deviceUniqueIdentifier = "p3";
			rank.PostStarScoreData("", 99);
			rank.PostHeroScoreData("n3", null);
			// Reads run as p0, so each rank below is p0's: 30 stars is second behind 50, one hero
			// is third, and its highest score of 100 - 30 = 70 is second after 90.
			SystemInfo.deviceUniqueIdentifier = "p0";
			rank.GetStarScoreDataFromServer(ERankRangeType.Global);
			rank.GetHeroScoreDataFromServer(ERankRangeType.Global);
			rank.GetHighestScoreDataFromServer(ERankRangeType.Global);
			rank.GetStarScoreDataFromServer(ERankRangeType.Friend, new List<string> { "p0", "p2" });
			WaitFor(() => rank.GetStarScoreData(ERankRangeType.Friend) != null);

			Assert.Equal(new[] { "n1", "n0", "n2" }, rank.GetStarScoreData(ERankRangeType.Global).Select(s => s.name));
			Assert.Equal(2, rank.GlobalStarScoreRanking);
			Assert.Equal(new[] { "n2", "n1", "n0" }, rank.GetHeroScoreData(ERankRangeType.Global).Select(s => s.name));
			Assert.Equal(3, rank.GlobalHeroesRanking);
			Assert.Equal(new[] { 90, 70, 50 }, rank.GetHighestScoreData(ERankRangeType.Global).Select(s => s.score));
			Assert.Equal(2, rank.GlobalHighestScoreRanking);
			Assert.Equal(new[] { "n0", "n2" }, rank.GetStarScoreData(ERankRangeType.Friend).Select(s => s.name));
			Assert.Equal(1, rank.FriendsStarScoreRanking);

			// An answer whose status line has no reason phrase is still read.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			GameDefine.SERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			MemoryStream body = new MemoryStream();
			Serializer.Serialize(body, new RE22010 { type = (int)ERankRangeType.Global, myRank = 7 });
			Thread answer = new Thread(() =>
			{
				using (Socket client = listener.AcceptSocket())
				{
					// Content-Length matches the protobuf body exactly; Shutdown ends the reply,
					// and the loop drains the request until the client closes its side.
					client.Send(Encoding.ASCII.GetBytes("HTTP/1.0 200\r\nContent-Length: " + body.Length + "\r\n\r\n").Concat(body.ToArray()).ToArray());
					client.Shutdown(SocketShutdown.Send);
					while (client.Receive(new byte[1024]) > 0) { }
				}
			});
			answer.Start();
			rank.GetStarScoreDataFromServer(ERankRangeType.Global);
			WaitFor(() => rank.GlobalStarScoreRanking == 7);
			listener.Stop();
			Assert.Equal(7, rank.GlobalStarScoreRanking);
		}
	}

	[Fact]
	public void AGetWithNoServerEndsInItsErrorPath()
	{
		// Binding port 0 and then stopping leaves a port number nothing listens on, so the request
		// fails to connect.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		GameDefine.SERVER_URL = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();
		using (Scene scene = new Scene())
		{
			scene.Add<HttpNetManager>();
			RankManager rank = scene.Add<RankManager>();
			string output = Scene.Output(() =>
			{
				rank.GetStarScoreDataFromServer(ERankRangeType.Global);
				// done is never true, so this simply runs 20 frames for the failure to surface.
				WaitFor(() => false, 20);
			});
			Assert.Contains("[Error] HttpMessage RankGetStars failed:ConnErr", output);
			Assert.Null(rank.GetStarScoreData(ERankRangeType.Global));
		}
	}
}
