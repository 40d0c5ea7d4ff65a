/*
 * Stores skill templates and returns the first with a given Id, or the one at an index, or null
 * when neither exists.
 */
using UnityEngine;
using UNetPkg;


public class SkillDataProxy : FrontTemplateProxy<UNetPkg.SkillTemplate>
{
	public SkillDataProxy():base("SkillTemplate")
	{
		
	}

	public SkillTemplate GetTemplateById (int id)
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

	public SkillTemplate GetTemplateByIndex(int index)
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
