/*
 * Drives a monster's skill effects and its timed buffs. SearchSkill finds skills by id and starts
 * DoSkillAction as a coroutine, which stores the skill in mCurrentSkill so DoRun and DoTired can
 * copy its beat to the parent Monster and switch its state. Buffs live in mBuffs: AddBuffer adds
 * or refreshes them from buff templates, Update counts them down each frame and drops expired
 * ones, and BufferWork scales a value by the first buff of a given type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AICommpnent : MonoBehaviour
{
    #region Common
    public Actor mParent;
	#endregion

	#region Skill
	public List<SkillInfor>	  mSkillInfors;
	#endregion

	#region Current State
	public List<BuffInfor> mBuffs;
	#endregion

	public bool AIStop = false;

    #region MonoBehavior
    void Start()
    {
        // The list is created in Start, so AddBuffer, BufferWork or Update reached before Start
        // would find mBuffs null.
        mBuffs = new List<BuffInfor>();
    }

	public void Reset()
	{
		mSkillInfors.Clear();
	}
    #endregion

    #region Shared
    public void InitSkill()
    {
    }

    public void InitTalent()
    {
    }

    /// <summary>
    /// One coroutine starts per matching entry, so a skill id listed twice runs its action twice,
    /// and no match does nothing.
    /// </summary>
    public void SearchSkill(int skillId)
    {
        for (int index = 0; index < mSkillInfors.Count; index++)
        {
            if (mSkillInfors[index].mSkillId == skillId)
            {
                StartCoroutine(DoSkillAction(mSkillInfors[index]));
            }
        }
    }

    private SkillInfor mCurrentSkill;
    public IEnumerator DoSkillAction(SkillInfor skill)
    {
        // Shared field: overlapping coroutines overwrite it, so Tired sets it again after its delay.
        mCurrentSkill = skill;
        switch (skill.mSkillType)
        {
            case SkillType.Run:
                DoRun();
            	break;
		case SkillType.Buff:
			yield return new WaitForSeconds(0.5f);
                break;
            case SkillType.Summon:
                break;
            case SkillType.Tired:
			yield return new WaitForSeconds(0.5f);
                mCurrentSkill = skill;
                DoTired();
                break;
            case SkillType.Dark:
                DoDark();
                break;
            case SkillType.StageChange:
                break;
        }
    }

    //攻击速度改变
    protected void DoRun()
    {
        // The cast throws InvalidCastException if mParent is not a Monster.
        Monster mParent_M = (Monster)mParent;

		mParent_M.BeatType = mCurrentSkill.mSkillBeat;
        mParent_M.SetState(EnumActorState.Idle);
    }
    //通过减缓增伤
    protected void DoTired()
    {
        Monster mParent_M = (Monster)mParent;

		mParent_M.BeatType = mCurrentSkill.mSkillBeat;
		mParent_M.SetState(EnumActorState.Weak);
    }
    //通过转换增伤
    protected void DoDark()
    {
    }

    void Update()
    {
		if(AIStop)
		{
			return;
		}
        for (int index = mBuffs.Count - 1; index >= 0; index--)
        {
            // Buff time is in seconds of frame time and only counts down while AIStop is false, so
            // a stopped AI keeps its buffs frozen.
            mBuffs[index].mBuffTime -= Time.deltaTime;
            if (mBuffs[index].mBuffTime <= 0)
            {
                // The loop runs backwards, so removing this buff skips none of the others.
                BufferRecover(mBuffs[index]);
            }
        }
    }

    void BufferRecover(BuffInfor infor)
    {
        if (mBuffs.Contains(infor))
        {
            mBuffs.Remove(infor);
        }
    }

    public void AddBuffer(int buffId,bool resetHave,float buffeffect = 0)
    {
        // Buffs are keyed by id: an existing one is only refreshed when resetHave is true, and it
        // is never added twice.
        BuffInfor infor = mBuffs.Find(x => x.mBuffId == buffId);
        UNetPkg.BuffTemplate temp = ProxyManager.buffDataProxy.GetTemplateById(buffId);
        if (infor!=null)
        {
            if (resetHave)
            {
                //当拿到ServerBuffer之后，可以通过此方法刷新Buff
                infor.Reset(temp,buffeffect);
            }
            return;
        }
        infor = new BuffInfor(temp,buffeffect);
        mBuffs.Add(infor);
    }

    //计算Buffer对伤害的影响
    public int BufferWork(Buffer_Type type, int source)
    {
        // Only the first buff of the type counts. For GOLD_ADD with mBuffValue 1.5, a source of
        // 101 gives 151.5, truncated to 151.
        BuffInfor temp = mBuffs.Find(x=>x.mBuffType==type);
        if (temp==null)
        {
            return source;
        }
        switch(type)
        {
            case Buffer_Type.GOLD_ADD:
            case Buffer_Type.POINT_ADD:
                return (int)(source * temp.mBuffValue);
            case Buffer_Type.HP_ADD:
                return 0;
            case Buffer_Type.GOOD2PERFECT:
                return 0;
        }
	    return source;
    }

    #endregion

}

/// <summary>
/// Plain holder for an actor's hit points and combat values.
/// </summary>
public class ActorInfor
{
    public int mHp;
	public int OriginalHp;
	public float mAttack;
	public float mDefence;
}
