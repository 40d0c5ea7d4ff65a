/*
 * Plain field holders for table rows, with no behavior of their own.
 */
namespace UNetPkg
{
	// Table rows, with the fields that the proxies and the game read.
	public class BuffTemplate
	{
		public int Id;
		/// <summary>
		/// BuffInfor casts this to Buffer_Type, so 0 to 3 map to GOLD_ADD, POINT_ADD, HP_ADD and
		/// GOOD2PERFECT in that order.
		/// </summary>
		public int Type;		// Buffer_Type
		/// <summary>
		/// BuffInfor copies this into its mBuffTime as it stands.
		/// </summary>
		public float Duration;	// seconds
		/// <summary>
		/// BuffInfor uses this only when the effect it is given is 0: with Value 5, an effect of 0
		/// gives 5, and an effect of 8 gives 8.
		/// </summary>
		public float Value;
	}

	public class TaskTemplate
	{
		public int Id;
	}

	public class CottageTemplate
	{
		public int ChapterID;
	}

	public class GiftTemplate
	{
		public int Id;
	}

	public class HeroTemplate
	{
		public int Type;
	}

	public class ItemTemplate
	{
		public int Id;
	}

	public class LotteryTemplate
	{
		public int ID;
	}

	public class MonsterTemplate
	{
		public int Type;
		public string Resources;
	}

	public class MusicBeatTemplate
	{
		public int Id;
	}

	public class PetTemplate
	{
		public int Type;
	}

	public class ShopTemplate
	{
		public int Id;
		public int Type;
		public int Itemsid;
		public string ProductIdentifier;
		public int Consume;
		public string PropId;
		public float CurrencyPrice;
	}

	public class SkillTemplate
	{
		public int Id;
	}

	public class TalentTemplate
	{
		public int Id;
	}

	public class TowerDefenceTemplate
	{
		public int Id;
	}

	public class UnlockTemplate
	{
		public int Id;
		public int Type;
		public int Target;
	}

	public class VIPSubscriptionTemplate
	{
		public int ID;
		public int Type;
		public string Effect;
	}

	public class DataConfigTemplate
	{
		public string ID;
		public string DATA;
	}
}
