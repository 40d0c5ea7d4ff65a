/*
 * Fills each table proxy with a few hand-made rows through AddElement and checks its lookups: by
 * id or another key, counts, index access, and misses that return null or zero. Two further tests
 * cover VIP values derived from the shared VIP table, and the shop's hero item list together with
 * the product registrations it prints.
 */
using System.Collections.Generic;
using UNetPkg;
using Xunit;

public class TableTests
{
	[Fact]
	public void LookupsReadTheRowsAddedToEachTable()
	{
		TaskDataProxy tasks = new TaskDataProxy();
		// The expected counts of one like task and two invite tasks among four rows can depend
		// only on these ids, since the rows set nothing else.
		foreach (int id in new[] { 1, 200001, 200002, 300001 })
		{
			tasks.AddElement(new TaskTemplate { Id = id });
		}
		Assert.Equal(200002, tasks.GetTemplateById(200002).Id);
		Assert.True(tasks.ExistTemplateById(300001));
		Assert.False(tasks.ExistTemplateById(5));
		Assert.Equal(1, tasks.GetLikeTaskCount());
		Assert.Equal(2, tasks.GetInviteTaskCount());
		Assert.Equal(4, tasks.GetDataCount());
		Assert.Equal(1, tasks.GetTemplateByIndex(0).Id);
		// Index 4 is one past the last of four rows and yields null, as does the unknown id 7
		// below.
		Assert.Null(tasks.GetTemplateByIndex(4));
		Assert.Null(tasks.GetTemplateById(7));

		AchivementDataProxy achievements = new AchivementDataProxy();
		achievements.AddElement(new TaskTemplate { Id = 9 });
		Assert.Equal(9, achievements.GetTemplateById(9).Id);

		CottageDataProxy cottages = new CottageDataProxy();
		cottages.AddElement(new CottageTemplate { ChapterID = 3 });
		Assert.NotNull(cottages.GetTemplateById(3));
		UnlimitedCottageDataProxy unlimited = new UnlimitedCottageDataProxy();
		unlimited.AddElement(new CottageTemplate { ChapterID = 4 });
		Assert.NotNull(unlimited.GetTemplateById(4));
		// Proxies keep separate rows: chapter 3 went into cottages, so the unlimited table misses
		// it.
		Assert.Null(unlimited.GetTemplateById(3));

		DataConfigProxy config = new DataConfigProxy();
		config.AddElement(new DataConfigTemplate { ID = "a", DATA = "10" });
		config.AddElement(new DataConfigTemplate { ID = "b", DATA = "20" });
		// Enum value 1 is expected to resolve to "b", the second row added, while the string
		// lookup goes straight by ID.
		Assert.Equal("20", config.GetDataConfigByID((DATA_CONFIG_DEFINES.ID)1));
		Assert.Equal("10", config.GetTemplateById("a").DATA);

		MonsterDataProxy monsters = new MonsterDataProxy();
		monsters.AddElement(new MonsterTemplate { Type = 2, Resources = "slime" });
		Assert.Equal(2, monsters.GetTemplateByResname("slime").Type);
		// Monsters, heroes and pets are keyed by Type, lottery and VIP rows by ID, and tower rows
		// by Id reached through GetTemplateByType.
		Assert.NotNull(monsters.GetTemplateById(2));
		// Resource names match case-sensitively, so "Slime" misses "slime".
		Assert.Null(monsters.GetTemplateByResname("Slime"));

		HeroDataProxy heroes = new HeroDataProxy();
		heroes.AddElement(new HeroTemplate { Type = 5 });
		Assert.NotNull(heroes.GetTemplateById(5));
		PetDataProxy pets = new PetDataProxy();
		pets.AddElement(new PetTemplate { Type = 6 });
		Assert.NotNull(pets.GetTemplateById(6));
		LotteryDataProxy lottery = new LotteryDataProxy();
		lottery.AddElement(new LotteryTemplate { ID = 7 });
		Assert.NotNull(lottery.GetTemplateById(7));
		VIPSubscriptionProxy vip = new VIPSubscriptionProxy();
		vip.AddElement(new VIPSubscriptionTemplate { ID = 8 });
		Assert.NotNull(vip.GetTemplateById(8));
		TowerDefenceDataProxy towers = new TowerDefenceDataProxy();
		towers.AddElement(new TowerDefenceTemplate { Id = 11 });
		Assert.NotNull(towers.GetTemplateByType(11));

		UnlockTemplateProxy unlocks = new UnlockTemplateProxy();
		unlocks.AddElement(new UnlockTemplate { Id = 1, Type = 2, Target = 30 });
		unlocks.AddElement(new UnlockTemplate { Id = 2, Type = 2, Target = 31 });
		// Both rows share type 2, so the target chooses between them; type 3 has no rows at all.
		Assert.Equal(2, unlocks.GetTemplate((UnlockType)2, 31).Id);
		Assert.Null(unlocks.GetTemplate((UnlockType)3, 31));
		Assert.Equal(2, unlocks.GetTemplateByUnlockType((UnlockType)2).Count);

		ShopDataProxy shop = new ShopDataProxy();
		shop.AddElement(new ShopTemplate { Id = 1, Type = 4, Itemsid = 40, ProductIdentifier = "gems", PropId = "p1", CurrencyPrice = 4.99f });
		Assert.Equal("gems", shop.GetProductIdentifierByPropId("p1"));
		Assert.Equal("gems", shop.GetProductIdentifierByHeroId(40));
		Assert.Equal("p1", shop.GetPropIdByProductIdentifier("gems"));
		Assert.Equal(4.99f, shop.GetLocalPriceByProductIdentifier("gems"));
		// An unknown product gives a price of 0 rather than failing.
		Assert.Equal(0, shop.GetLocalPriceByProductIdentifier("none"));
		Assert.Equal(1, shop.GetTemplateByType(4).Id);
		Assert.Equal(1, shop.GetTemplateByItemid(40).Id);
		Assert.Equal(1, shop.GetTemplateByProductIdentifier("gems").Id);
		Assert.Null(shop.GetTemplateByShopId(2));
	}

	[Fact]
	public void VipDataTakesGoldenThenDiamondValuesFromTheVipTable()
	{
		// Each type gets two rows in the static VipConfigProxy: golden first, with effect "1" plus
		// the type number, then diamond with "2". The asserts imply DAILY_DISCOUNT is 1, REWARD 2
		// and ACCUMULATED_GOLD 3.
		VIP_EFFICIENT_TYPE[] types = { VIP_EFFICIENT_TYPE.DAILY_DISCOUNT, VIP_EFFICIENT_TYPE.REWARD, VIP_EFFICIENT_TYPE.ACCUMULATED_GOLD };
		foreach (VIP_EFFICIENT_TYPE type in types)
		{
			ProxyManager.VipConfigProxy.AddElement(new VIPSubscriptionTemplate { Type = (int)type, Effect = "1" + (int)type });
			ProxyManager.VipConfigProxy.AddElement(new VIPSubscriptionTemplate { Type = (int)type, Effect = "2" + (int)type });
		}
		VIPSubscriptionDataProxy data = new VIPSubscriptionDataProxy();
		Assert.Equal(11, data.GoldenVIPDiscount);
		Assert.Equal(21, data.DiamondVIPDiscount);
		Assert.Equal(13, data.GoldenVIPGoldAdded);
		Assert.Equal(23, data.DiamondVIPGoldAdded);
		// Reward text is expected as "12", the first REWARD row's effect, on the diamond side, and
		// empty on the golden side.
		Assert.Equal("12", data.DiamondVIPRewardData);
		Assert.Equal(string.Empty, data.GoldenVIPRewardData);
	}

	[Fact]
	public void InitHeroItemDataKeepsHeroRowsAndRegistersEverySku()
	{
		ShopDataProxy shop = new ShopDataProxy();
		shop.AddElement(new ShopTemplate { Type = (int)ShopItemType.HERO, Itemsid = 7, ProductIdentifier = "hero_7", Consume = 0 });
		shop.AddElement(new ShopTemplate { Type = 5, Itemsid = 8, ProductIdentifier = "gem_pack", Consume = 1 });
		// Only the hero-type row stays in HeroItemData, yet every row's product id is registered
		// with its Consume flag, followed by a single query.
		string output = Scene.Output(shop.InitHeroItemData);
		Assert.Equal("Id:7,Product:hero_7", Assert.Single(shop.HeroItemData).ToString());
		Assert.Equal("[Android] AddSKU(hero_7,0)\n[Android] AddSKU(gem_pack,1)\n[Android] QueryWithSkus()\n", output);
	}
}
