/*
 * Stores unlock templates and finds them by Id, by index, by an unlock type and target pair, or as
 * every entry of one unlock type.
 */
using UnityEngine;
using UNetPkg;
using System.Collections.Generic;
public class UnlockTemplateProxy : FrontTemplateProxy<UNetPkg.UnlockTemplate>
{
	public UnlockTemplateProxy():base("UnlockTemplateProxy")
	{
		
	}

	public UnlockTemplate GetTemplateById (int id)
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

	public UnlockTemplate GetTemplateByIndex(int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}else
		{
			return null;
		}		
	}	

	public UnlockTemplate GetTemplate(UnlockType _unlocktype,int _target)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			// Both Type and Target must match. The enum is compared through its int value.
			if(mData[i].Type==(int)_unlocktype && mData[i].Target == _target)
			{
				return mData[i];
			}
		}

		return null;
	}

	public List<UnlockTemplate> GetTemplateByUnlockType(UnlockType type)
	{
		// FindAll returns a new list, which is empty when nothing matches.
		return mData.FindAll(x=>x.Type == (int)type);
	}
}
