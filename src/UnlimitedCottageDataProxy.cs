/*
 * Holds a second, separate list of cottage templates, looked up by ChapterID or by index,
 * returning the first match or null.
 */
using UnityEngine;
using UNetPkg;
public class UnlimitedCottageDataProxy : FrontTemplateProxy<UNetPkg.CottageTemplate>
{
	public UnlimitedCottageDataProxy():base("UnlimitedCottageDataProxy")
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
