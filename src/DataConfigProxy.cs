/*
 * Holds config templates keyed by a string ID, found by scan, by index, or by enum position.
 */
using UnityEngine;
using UNetPkg;
public class DataConfigProxy : FrontTemplateProxy<DataConfigTemplate>
{
	public DataConfigProxy():base("DataConfigTemplate")
	{
		
	}

	public DataConfigTemplate GetTemplateById (string id)
	{
		for (int i = 0; i < mData.Count; i++) {
			if (mData[i].ID == id) {
				return mData[i];
			}
		}
		return null;
	}

	public string GetDataConfigByID (DATA_CONFIG_DEFINES.ID id)
	{
		// Indexes by position, assuming each enum value equals its entry's index in the list. A
		// value past the end throws ArgumentOutOfRangeException.
		return mData[(int)id].DATA;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public DataConfigTemplate GetTemplateByIndex(int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}
		return null;
	}
}
