/*
 * Stores tower defence templates and finds one by Id or by index, with null on a miss or an index
 * past the end.
 */
using UnityEngine;
using UNetPkg;
public class TowerDefenceDataProxy : FrontTemplateProxy<UNetPkg.TowerDefenceTemplate>
{
	public TowerDefenceDataProxy():base("TowerDefenceDataProxy")
	{
		
	}

	public TowerDefenceTemplate GetTemplateById (int id)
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

	public TowerDefenceTemplate GetTemplateByIndex(int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}else
		{
			return null;
		}		
	}

	/// <summary>
	/// Matches Id, not a type field, so it returns the same entry as GetTemplateById.
	/// </summary>
	public TowerDefenceTemplate GetTemplateByType(int id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].Id == id) {
				return mData[i];
			}
		}
		return null;
	}
}
