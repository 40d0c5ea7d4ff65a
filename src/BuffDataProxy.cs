/*
 * Keeps buff templates and finds one by Id, where the first match wins, or by position. Both
 * lookups return null on a miss, and a negative index throws.
 */
using UnityEngine;
using UNetPkg;
public class BuffDataProxy : FrontTemplateProxy<UNetPkg.BuffTemplate>
{
	public BuffDataProxy():base("BuffDataProxy")
	{
		
	}

	public BuffTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].Id == id) {
				return mData[i];
			}
		}
		return null;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public BuffTemplate GetTemplateByIndex(int index)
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
