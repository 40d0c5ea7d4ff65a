/*
 * Keeps cottage templates keyed by ChapterID. Lookups scan in order and return the first match, or
 * null on a miss or an index past the end.
 */
using UnityEngine;
using UNetPkg;

public class CottageDataProxy : FrontTemplateProxy<UNetPkg.CottageTemplate>
{
	public CottageDataProxy():base("CottageDataProxy")
	{
		
	}

	public CottageTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].ChapterID == id) {
				return mData[i];
			}
		}
		return null;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public CottageTemplate GetTemplateByIndex(int index)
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
