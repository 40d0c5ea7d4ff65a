/*
 * Caches leaderboard results for three boards (star scores, hero lists and endless highest
 * scores), each split into a friend range and a global range. The Get...FromServer methods only
 * send a request through HttpNetManager and return nothing. When a load-success message for a
 * board is dispatched, the matching Set...Data handler registered in Awake casts the payload to
 * that board's response type. It then replaces the cached top list and the player's own rank for
 * the range the response names. Callers read the lists through the Get...Data accessors, which
 * return null until that board and range have loaded. The Post methods submit the player's own
 * entries and leave the cache alone.
 */
using System;
using System.Collections.Generic;
using PBMessage;
using UnityEngine;

public class RankManager : SingletonMonoBehaviour<RankManager>
{
	/// <summary>
	/// Each list field is null until its board and range first load, and every later response
	/// replaces it with a new list rather than merging.
	/// </summary>
	private List<StarScore> FriendStarScores;

	private List<StarScore> GlobalStarScores;

	private List<HeroScore> FriendHeroScores;

	private List<HeroScore> GlobalHeroScores;

	private List<EndlessScore> FriendHighestScores;

	private List<EndlessScore> GlobalHighestScores;

	/// <summary>
	/// Each rank field copies myRank from the latest response for its board and range, and stays 0
	/// until then.
	/// </summary>
	private long globalStarScoreRanking;

	private long friendsStarScoreRanking;

	private long globalHeroesRanking;

	private long friendsHerosRanking;

	private long globalHighestScoreRanking;

	private long friendsHighestScoreRanking;

	/// <summary>
	/// None of the loading or lookup methods here read this value; they take the range as a
	/// parameter instead.
	/// </summary>
	private ERankRangeType rankRangeType;

	public long GlobalStarScoreRanking
	{
		get
		{
			return this.globalStarScoreRanking;
		}
	}

	public long FriendsStarScoreRanking
	{
		get
		{
			return this.friendsStarScoreRanking;
		}
	}

	public long GlobalHeroesRanking
	{
		get
		{
			return this.globalHeroesRanking;
		}
	}

	public long FriendsHerosRanking
	{
		get
		{
			return this.friendsHerosRanking;
		}
	}

	public long GlobalHighestScoreRanking
	{
		get
		{
			return this.globalHighestScoreRanking;
		}
	}

	public long FriendsHighestScoreRanking
	{
		get
		{
			return this.friendsHighestScoreRanking;
		}
	}

	public ERankRangeType RankRangeType
	{
		get
		{
			return this.rankRangeType;
		}
		// Assigns only on change and triggers nothing else, so setting it does not start a reload.
		set
		{
			if (this.rankRangeType != value)
			{
				this.rankRangeType = value;
			}
		}
	}

	/// <summary>
	/// Subscribes the three handlers so that dispatched server responses are written into the
	/// cache.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		MessageDispatcher.AddObserverWithParam(new Action<object>(this.SetStarScoreData), RSMessageType.LoadRankStarsSucess);
		MessageDispatcher.AddObserverWithParam(new Action<object>(this.SetHeroesData), RSMessageType.LoadRankHeroesSucess);
		MessageDispatcher.AddObserverWithParam(new Action<object>(this.SetHighestScoreData), RSMessageType.LoadRankHigestScoreSucess);
	}

	/// <summary>
	/// Removes the handlers by passing new delegates built from the same methods on this instance;
	/// C# delegates with the same target and method compare equal.
	/// </summary>
	protected override void OnDestroy()
	{
		MessageDispatcher.RemoveObserverWithParam(new Action<object>(this.SetStarScoreData), RSMessageType.LoadRankStarsSucess);
		MessageDispatcher.RemoveObserverWithParam(new Action<object>(this.SetHeroesData), RSMessageType.LoadRankHeroesSucess);
		MessageDispatcher.RemoveObserverWithParam(new Action<object>(this.SetHighestScoreData), RSMessageType.LoadRankHigestScoreSucess);
	}

	/// <summary>
	/// Handles the star-board response; a payload that is not an RE22010 makes the cast throw. The
	/// numeric type field picks the range. Friend and Global each store myRank and replace their
	/// list with a copy of top20. Any other value leaves all state unchanged. Each entry's score
	/// and name is then written to the error log.
	/// </summary>
	public void SetStarScoreData(object _data)
	{
		RE22010 re = (RE22010)_data;
		ERankRangeType type = (ERankRangeType)re.type;
		if (type != ERankRangeType.Friend)
		{
			if (type == ERankRangeType.Global)
			{
				this.globalStarScoreRanking = re.myRank;
				this.GlobalStarScores = new List<StarScore>();
				this.GlobalStarScores.AddRange(re.top20);
				Debug.LogError("RNK::__ SetStarScoreData ____ globalStarScoreRanking::" + this.globalStarScoreRanking);
				if (this.GlobalStarScores != null)
				{
					this.GlobalStarScores.ForEach(delegate(StarScore a)
					{
						Debug.LogError(a.score + "___" + a.name);
					});
				}
			}
		}
		else
		{
			this.friendsStarScoreRanking = re.myRank;
			this.FriendStarScores = new List<StarScore>();
			this.FriendStarScores.AddRange(re.top20);
			Debug.LogError("RNK::__ SetStarScoreData ____ friendsStarScoreRanking::" + this.friendsStarScoreRanking);
			if (this.FriendStarScores != null)
			{
				this.FriendStarScores.ForEach(delegate(StarScore a)
				{
					Debug.LogError(a.score + "___" + a.name);
				});
			}
		}
	}

	/// <summary>
	/// Follows the same pattern for RE22012 hero responses, but only the Friend branch logs,
	/// writing each entry's heroId count and name.
	/// </summary>
	public void SetHeroesData(object _data)
	{
		RE22012 re = (RE22012)_data;
		ERankRangeType type = (ERankRangeType)re.type;
		if (type != ERankRangeType.Friend)
		{
			if (type == ERankRangeType.Global)
			{
				this.globalHeroesRanking = re.myRank;
				this.GlobalHeroScores = new List<HeroScore>();
				this.GlobalHeroScores.AddRange(re.top20);
			}
		}
		else
		{
			this.friendsHerosRanking = re.myRank;
			this.FriendHeroScores = new List<HeroScore>();
			this.FriendHeroScores.AddRange(re.top20);
			Debug.LogError("RNK::__ SetHeroesData ____ friendsHerosRanking::" + this.friendsHerosRanking);
			if (this.FriendHeroScores != null)
			{
				this.FriendHeroScores.ForEach(delegate(HeroScore a)
				{
					Debug.LogError(a.heroId.Count + "___" + a.name);
				});
			}
		}
	}

	/// <summary>
	/// Follows the same pattern for RE22008 endless responses, and both branches log heroId, name
	/// and score for every entry.
	/// </summary>
	public void SetHighestScoreData(object _data)
	{
		RE22008 re = (RE22008)_data;
		ERankRangeType type = (ERankRangeType)re.type;
		if (type != ERankRangeType.Friend)
		{
			if (type == ERankRangeType.Global)
			{
				this.globalHighestScoreRanking = re.myRank;
				this.GlobalHighestScores = new List<EndlessScore>();
				this.GlobalHighestScores.AddRange(re.top20);
				if (this.GlobalHighestScores != null)
				{
					this.GlobalHighestScores.ForEach(delegate(EndlessScore a)
					{
						Debug.LogError(string.Concat(new object[]
						{
							a.heroId,
							"___",
							a.name,
							"_____",
							a.score
						}));
					});
				}
			}
		}
		else
		{
			this.friendsHighestScoreRanking = re.myRank;
			this.FriendHighestScores = new List<EndlessScore>();
			this.FriendHighestScores.AddRange(re.top20);
			if (this.FriendHighestScores != null)
			{
				this.FriendHighestScores.ForEach(delegate(EndlessScore a)
				{
					Debug.LogError(string.Concat(new object[]
					{
						a.heroId,
						"___",
						a.name,
						"_____",
						a.score
					}));
				});
			}
		}
	}

	/// <summary>
	/// Sends the range as its integer value, followed by the optional user id list, which may be
	/// null. The cache changes only when the load-success message later reaches SetStarScoreData.
	/// </summary>
	public void GetStarScoreDataFromServer(ERankRangeType _type, List<string> _userIds = null)
	{
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankGetStarsMsg>(MsgType.RankGetStars);
		object[] args = new object[]
		{
			(int)_type,
			_userIds
		};
		httpManager.SendMessageObjects(true, args);
	}

	/// <summary>
	/// Sends the same argument shape as the star request; the result is applied by SetHeroesData.
	/// </summary>
	public void GetHeroScoreDataFromServer(ERankRangeType _type, List<string> _userIds = null)
	{
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankGetHeroesMsg>(MsgType.RankGetHeroes);
		object[] args = new object[]
		{
			(int)_type,
			_userIds
		};
		httpManager.SendMessageObjects(true, args);
	}

	/// <summary>
	/// Sends the same argument shape as the star request; the result is applied by
	/// SetHighestScoreData.
	/// </summary>
	public void GetHighestScoreDataFromServer(ERankRangeType _type, List<string> _userIds = null)
	{
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankGetHighestScoreMsg>(MsgType.RankGetHighestScore);
		object[] args = new object[]
		{
			(int)_type,
			_userIds
		};
		httpManager.SendMessageObjects(true, args);
	}

	/// <summary>
	/// Wraps the entry in an EndlessScore and sends it with false as the first argument, where the
	/// three get requests pass true.
	/// </summary>
	public void PostHighestScoreData(string _name, int _heroId, int _score)
	{
		EndlessScore endlessScore = new EndlessScore();
		endlessScore.name = _name;
		endlessScore.heroId = _heroId;
		endlessScore.score = _score;
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankPostEndLessLevelScoreMsg>(MsgType.RankPostEndLessLevelScore);
		object[] args = new object[]
		{
			endlessScore
		};
		httpManager.SendMessageObjects(false, args);
	}

	/// <summary>
	/// Logs the hero ids before validating, so they appear even when the post is skipped. A null or
	/// empty name, or a null list, returns without sending, but an empty list is still sent.
	/// </summary>
	public void PostHeroScoreData(string _name, List<int> _heroesIds)
	{
		if (_heroesIds != null)
		{
			_heroesIds.ForEach(delegate(int a)
			{
				Debug.LogError("RNK::" + a);
			});
		}
		if (string.IsNullOrEmpty(_name))
		{
			return;
		}
		if (_heroesIds == null)
		{
			return;
		}
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankPostHerosMsg>(MsgType.RankPostHeroes);
		object[] args = new object[]
		{
			_name,
			_heroesIds
		};
		httpManager.SendMessageObjects(false, args);
	}

	/// <summary>
	/// Skips sending when the name is null or empty. Otherwise it sends the StarScore and the name
	/// as separate arguments, so the name travels twice.
	/// </summary>
	public void PostStarScoreData(string _name, int _score)
	{
		if (string.IsNullOrEmpty(_name))
		{
			return;
		}
		StarScore starScore = new StarScore();
		starScore.name = _name;
		starScore.score = _score;
		HttpManager httpManager = HttpNetManager.Instance.GetHttpMessage<RankPostStarsMsg>(MsgType.RankPostStars);
		object[] args = new object[]
		{
			starScore,
			_name
		};
		httpManager.SendMessageObjects(false, args);
	}

	/// <summary>
	/// Returns the cached list itself rather than a copy, so a caller's edits change the cache. It
	/// returns null for an unloaded range and for any value other than Friend or Global.
	/// </summary>
	public List<StarScore> GetStarScoreData(ERankRangeType _rankRangeType)
	{
		if (_rankRangeType == ERankRangeType.Friend)
		{
			return this.FriendStarScores;
		}
		if (_rankRangeType == ERankRangeType.Global)
		{
			return this.GlobalStarScores;
		}
		return null;
	}

	public List<HeroScore> GetHeroScoreData(ERankRangeType _rankRangeType)
	{
		if (_rankRangeType == ERankRangeType.Friend)
		{
			return this.FriendHeroScores;
		}
		if (_rankRangeType == ERankRangeType.Global)
		{
			return this.GlobalHeroScores;
		}
		return null;
	}

	public List<EndlessScore> GetHighestScoreData(ERankRangeType _rankRangeType)
	{
		if (_rankRangeType == ERankRangeType.Friend)
		{
			return this.FriendHighestScores;
		}
		if (_rankRangeType == ERankRangeType.Global)
		{
			return this.GlobalHighestScores;
		}
		return null;
	}

	private void LoadRankData()
	{
		List<string> list = new List<string>();
	}
}
