/*
 * Holds VIP subscription templates, found by a linear scan on ID that returns the first match or
 * null.
 */
using UnityEngine;
using UNetPkg;

public class VIPSubscriptionProxy : FrontTemplateProxy<UNetPkg.VIPSubscriptionTemplate>
{
	public VIPSubscriptionProxy():base("VIPSubscriptionTemplate")
	{
		
	}

	public VIPSubscriptionTemplate GetTemplateById (int id)
	{
		for(int i=0;i<mData.Count;i++)
		{
			if(mData[i].ID == id)
			{
				return mData[i];
			}
		}
		return null;
	}
}
