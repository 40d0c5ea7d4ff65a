/*
 * Stores hero templates. GetTemplateById compares against Type, so callers pass a hero type, and
 * like the index lookup it returns null on a miss.
 */
using UnityEngine;
using UNetPkg;

public class HeroDataProxy : FrontTemplateProxy<UNetPkg.HeroTemplate>
{
	public HeroDataProxy():base("HeroDataProxy")
	{
		
	}

	public HeroTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].Type == id) {
				return mData[i];
			}
		}
		return null;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public HeroTemplate GetTemplateByIndex(int index)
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
