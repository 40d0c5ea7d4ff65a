using System;

public enum FrontTemplateState
{
}

public static class DATA_CONFIG_DEFINES
{
	// Numbered as the rows of the data config table.
	public enum ID
	{
	}
}

public enum ShopItemType
{
	HERO,
}

public enum UnlockType
{
}

public enum VIP_EFFICIENT_TYPE
{
	DAILY_DISCOUNT = 1,
	REWARD = 2,
	ACCUMULATED_GOLD = 3,
}

[Flags]
public enum ANALYTICS_TYPE
{
	UMENG = 1,
	TALKINGDATA = 2,
	FLURRY = 4,
	APPSFLYBER = 8,
}

public enum ENTER_TYPE
{
	INFINITE,
}

public enum RSMessageType
{
	KTplayIcon,
	KTPlayShowNewTip,
	LoadRankStarsSucess,
	LoadRankHeroesSucess,
	LoadRankHigestScoreSucess,
}

public enum ERankRangeType
{
	Friend,
	Global,
}

// The rank messages' protocol codes: each get is answered by the RE message of its code.
public enum MsgType
{
	RankPostEndLessLevelScore = 22007,
	RankGetHighestScore = 22008,
	RankPostStars = 22009,
	RankGetStars = 22010,
	RankPostHeroes = 22011,
	RankGetHeroes = 22012,
}

public enum EnumActorState
{
	Idle,
	Weak,
}

public enum SkillType
{
	Run,
	Buff,
	Summon,
	Tired,
	Dark,
	StageChange,
}

public enum Buffer_Type
{
	GOLD_ADD,
	POINT_ADD,
	HP_ADD,
	GOOD2PERFECT,
}
