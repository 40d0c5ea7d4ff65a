using System.Collections.Generic;
using ProtoBuf;

namespace PBMessage
{
	[ProtoContract]
	public class StarScore
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public int score;
	}

	[ProtoContract]
	public class HeroScore
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public List<int> heroId = new List<int>();
	}

	[ProtoContract]
	public class EndlessScore
	{
		[ProtoMember(1)] public string name;
		[ProtoMember(2)] public int heroId;
		[ProtoMember(3)] public int score;
	}

	// The request of the three rank gets: the range, and for Friend the user ids of the friends.
	[ProtoContract]
	public class RankRequest
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public List<string> userIds = new List<string>();
	}

	// Answer of RankGetStars: the top 20 star scores and the asking player's rank.
	[ProtoContract]
	public class RE22010
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public long myRank;
		[ProtoMember(3)] public List<StarScore> top20 = new List<StarScore>();
	}

	// Answer of RankGetHeroes.
	[ProtoContract]
	public class RE22012
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public long myRank;
		[ProtoMember(3)] public List<HeroScore> top20 = new List<HeroScore>();
	}

	// Answer of RankGetHighestScore: endless level scores.
	[ProtoContract]
	public class RE22008
	{
		[ProtoMember(1)] public int type;
		[ProtoMember(2)] public long myRank;
		[ProtoMember(3)] public List<EndlessScore> top20 = new List<EndlessScore>();
	}
}
