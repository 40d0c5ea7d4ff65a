/*
 * Stores lottery templates, found by their ID field or by index. The first match is returned, and
 * null when nothing matches.
 */
using UnityEngine;
using UNetPkg;

public class LotteryDataProxy : FrontTemplateProxy<UNetPkg.LotteryTemplate>
{
	public LotteryDataProxy():base("LotteryTemplate")
	{
		
	}

	public LotteryTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].ID == id) {
				return mData[i];
			}
		}
		return null;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public LotteryTemplate GetTemplateByIndex(int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}else
		{
			return null;
		}		
	}
}
