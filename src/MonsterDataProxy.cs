/*
 * Looks up monster templates by Type, by Resources name, or by index. Each scan returns the first
 * match, and null when none matches or the index is past the end.
 */
using UnityEngine;
using UNetPkg;

public class MonsterDataProxy : FrontTemplateProxy<UNetPkg.MonsterTemplate>
{
	public MonsterDataProxy():base("MonsterDataProxy")
	{
		
	}

	public MonsterTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].Type == id) {
				return mData[i];
			}
		}
		return null;
	}

	public MonsterTemplate GetTemplateByResname(string name)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].Resources == name) {
				return mData[i];
			}
		}
		return null;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public MonsterTemplate GetTemplateByIndex(int index)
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
