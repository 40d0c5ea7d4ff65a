/* Stand-in for the iOS player's native side that the game reaches through [DllImport("__Internal")]:
   the HDC analytics SDK, the hero ad SDK and the online parameters request. Each function prints its
   name and arguments; a hero ad is always available, so the game's own rules decide. Built into
   lib__Internal.so. */
#include <stdarg.h>
#include <stdio.h>

static void show(const char *call, const char *format, ...)
{
	va_list args;
	va_start(args, format);
	printf("[iOS] %s(", call);
	vprintf(format, args);
	printf(")\n");
	fflush(stdout);
	va_end(args);
}

void SetUserInfo(const char *serverId, const char *roleId, const char *channeluserId, const char *gameuserId, const char *roleName)
{
	show("SetUserInfo", "%s, %s, %s, %s, %s", serverId, roleId, channeluserId, gameuserId, roleName);
}

void PostPlayerOrderStart(const char *orderId)
{
	show("PostPlayerOrderStart", "%s", orderId);
}

void PostPlayerOrderFinish(const char *orderId, const char *thirdOrderId, const char *state, const char *orderAmount,
	const char *currency, const char *charge, const char *goldType, const char *orderType, const char *roleName,
	const char *level, const char *vipLevel)
{
	show("PostPlayerOrderFinish", "%s, %s, %s, %s, %s, %s, %s, %s, %s, %s, %s", orderId, thirdOrderId, state, orderAmount,
		currency, charge, goldType, orderType, roleName, level, vipLevel);
}

void PostGoldObtain(const char *roleName, const char *reason, const char *goldDetailFree, const char *goldCurrentGold, const char *totalAmount)
{
	show("PostGoldObtain", "%s, %s, %s, %s, %s", roleName, reason, goldDetailFree, goldCurrentGold, totalAmount);
}

void PostPlayerTask(const char *taskType, const char *taskId, const char *subTaskId, const char *taskProgr)
{
	show("PostPlayerTask", "%s, %s, %s, %s", taskType, taskId, subTaskId, taskProgr);
}

void PostPlayerStageStart(const char *stageType, const char *stageId, const char *stageCount)
{
	show("PostPlayerStageStart", "%s, %s, %s", stageType, stageId, stageCount);
}

void PostPlayerStageFinish(const char *stageType, const char *stageId, const char *stageCount, const char *resultType)
{
	show("PostPlayerStageFinish", "%s, %s, %s, %s", stageType, stageId, stageCount, resultType);
}

void HDCPlayerFightData(const char *fightType, const char *fightMode, const char *fightMap, const char *fightMusic, const char *fightLevel)
{
	show("HDCPlayerFightData", "%s, %s, %s, %s, %s", fightType, fightMode, fightMap, fightMusic, fightLevel);
}

void PostCustomEvent(const char *eventType, const char *eventSubType, const char *eventState)
{
	show("PostCustomEvent", "%s, %s, %s", eventType, eventSubType, eventState);
}

int HeroAdAvaliable(void)
{
	show("HeroAdAvaliable", "%s", "");
	return 1;
}

void ShowAdViewByHero(void)
{
	show("ShowAdViewByHero", "%s", "");
}

void RequestUnmengParamOnlineRuntime(void)
{
	show("RequestUnmengParamOnlineRuntime", "%s", "");
}
