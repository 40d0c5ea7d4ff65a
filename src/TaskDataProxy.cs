/*
 * Looks up task templates by Id or index, and counts two Id ranges, caching each count in a field
 * after its first nonzero result.
 */
using UnityEngine;
using UNetPkg;

public class TaskDataProxy : FrontTemplateProxy<UNetPkg.TaskTemplate>
{
	//每日任务中点赞任务模版的个数
	private int likeTaskcount = 0;
	//每日任务中邀请任务模版的个数
	private int inviteTaskcount = 0;

	public TaskDataProxy():base("TaskTemplate")
	{
		
	}

	public TaskTemplate GetTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			if (mData[i].Id == id)
			{
				return mData[i];
			}
		}
		return null;
	}

	public bool ExistTemplateById (int id)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			if (mData[i].Id == id)
			{
				return true;
			}
		}
		return false;
	}
	public int GetDataCount ()
	{
		return mData.Count;
	}

	public TaskTemplate GetTemplateByIndex (int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}
		else
		{
			return null;
		}
	}

	//读取并且返回点赞任务模版的个数
	public int GetLikeTaskCount ()
	{
		// The cache is used only when it is nonzero. With no matching tasks the list is rescanned
		// on every call, and templates added after a nonzero count are not counted.
		if (likeTaskcount > 0)
		{
			return likeTaskcount;
		}

		for (int i = 0; i < mData.Count; i++)
		{
			// Both bounds are exclusive, so Id 300000 is counted by neither method.
			if (mData[i].Id > 300000 && mData[i].Id < 400000)
			{
				likeTaskcount++;
			}
		}
		return likeTaskcount;
	}

	//读取并且返回邀请任务模版的个数
	public int GetInviteTaskCount ()
	{
		if (inviteTaskcount > 0)
		{
			return inviteTaskcount;
		}
		
		for (int i = 0; i < mData.Count; i++)
		{
			if (mData[i].Id > 200000 && mData[i].Id < 300000)
			{
				inviteTaskcount++;
			}
		}
		return inviteTaskcount;
	}

}
