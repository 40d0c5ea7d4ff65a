/*
 * Keeps the task templates used for achievements and finds one by Id with a linear scan or by
 * position, returning null when nothing matches or the index is past the end.
 */
using UnityEngine;
using UNetPkg;

public class AchivementDataProxy : FrontTemplateProxy<UNetPkg.TaskTemplate>
{
	public AchivementDataProxy():base("AchivementDataProxy")
	{
		
	}

	public TaskTemplate GetTemplateById (int id)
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

	public TaskTemplate GetTemplateByIndex(int index)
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
