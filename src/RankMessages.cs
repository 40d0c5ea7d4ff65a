using System.Collections.Generic;
using PBMessage;
using ProtoBuf;
using UNetPkg;

/// <summary>
/// A rank get: asks for one range of a ranking and posts the answer, of type T, to the observers of
/// its message.
/// </summary>
public abstract class RankGetMsg<T> : HttpManager
{
	private RSMessageType mAnswerMessage;

	protected RankGetMsg(RSMessageType answerMessage)
	{
		mAnswerMessage = answerMessage;
	}

	// args: the range type, then the friends' user ids or null.
	protected override object BuildRequest(object[] args)
	{
		RankRequest request = new RankRequest();
		request.type = (int)args[0];
		if (args[1] != null)
		{
			request.userIds.AddRange((List<string>)args[1]);
		}
		return request;
	}

	public override void AnalyzeContent(ByteStreamReader reader)
	{
		MessageDispatcher.PostMessage(mAnswerMessage, Serializer.Deserialize<T>(reader.BaseStream));
	}
}

public class RankGetStarsMsg : RankGetMsg<RE22010>
{
	public RankGetStarsMsg() : base(RSMessageType.LoadRankStarsSucess)
	{
	}
}

public class RankGetHeroesMsg : RankGetMsg<RE22012>
{
	public RankGetHeroesMsg() : base(RSMessageType.LoadRankHeroesSucess)
	{
	}
}

public class RankGetHighestScoreMsg : RankGetMsg<RE22008>
{
	public RankGetHighestScoreMsg() : base(RSMessageType.LoadRankHigestScoreSucess)
	{
	}
}

// args: the StarScore, then the player's name.
public class RankPostStarsMsg : HttpManager
{
}

// args: the EndlessScore.
public class RankPostEndLessLevelScoreMsg : HttpManager
{
}

// args: the player's name, then the hero ids.
public class RankPostHerosMsg : HttpManager
{
	protected override object BuildRequest(object[] args)
	{
		HeroScore score = new HeroScore();
		score.name = (string)args[0];
		score.heroId.AddRange((List<int>)args[1]);
		return score;
	}
}
