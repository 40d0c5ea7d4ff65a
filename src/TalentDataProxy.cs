/*
 * Stores talent templates, looked up by Id with a scan that stops at the first match, or by index.
 * Misses return null.
 */
using UnityEngine;
using UNetPkg;

public class TalentDataProxy : FrontTemplateProxy<UNetPkg.TalentTemplate>
{
	public TalentDataProxy():base("TalentTemplate")
	{
		
	}

	public TalentTemplate GetTemplateById (int id)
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

	public TalentTemplate GetTemplateByIndex(int index)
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
