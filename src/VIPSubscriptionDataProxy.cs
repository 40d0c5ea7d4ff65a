/*
 * Reads VIP effect values from ProxyManager.VipConfigProxy at construction, so that proxy must be
 * filled first. For discounts and accumulated gold, the first entry of the type fills the Golden
 * field and the next fills the Diamond field, and int.Parse throws FormatException on non-numeric
 * Effect text.
 */
using UnityEngine;
using UNetPkg;
using System;
public class VIPSubscriptionDataProxy
{
	public string GoldenVIPRewardData = string.Empty;
	public string DiamondVIPRewardData = string.Empty;
	public int GoldenVIPDiscount = 0;
	public int DiamondVIPDiscount = 0;
	public int GoldenVIPGoldAdded = 0;
	public int DiamondVIPGoldAdded = 0;
	public VIPSubscriptionDataProxy()
	{
		for (int i = 0; i < ProxyManager.VipConfigProxy.mData.Count; ++i) {
			UNetPkg.VIPSubscriptionTemplate temp =	ProxyManager.VipConfigProxy.mData[i];
			if (temp.Type == (int)VIP_EFFICIENT_TYPE.DAILY_DISCOUNT) {
				// A slot counts as empty while it is 0, so a parsed 0 leaves it open: effects "0"
				// then "15" end with Golden at 15 and Diamond still 0.
				if (0== GoldenVIPDiscount) {
					GoldenVIPDiscount = int.Parse (temp.Effect);
				}else if(0 == DiamondVIPDiscount)
				{
					DiamondVIPDiscount = int.Parse (temp.Effect);	
				}
			}

			//领取每日反馈的数据存储
			if (temp.Type == (int)VIP_EFFICIENT_TYPE.REWARD&&DiamondVIPRewardData==string.Empty) {
				DiamondVIPRewardData = temp.Effect;
			}

			//累计奖励的数据存储
			if (temp.Type == (int)VIP_EFFICIENT_TYPE.ACCUMULATED_GOLD) {
				if (GoldenVIPGoldAdded == 0) {
					GoldenVIPGoldAdded = int.Parse (temp.Effect);
				}else if(DiamondVIPGoldAdded == 0){
					DiamondVIPGoldAdded = int.Parse (temp.Effect);
				}
			}	
		}
		Debug.Log ("VIP");
	}
}
