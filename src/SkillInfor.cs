/// <summary>
/// One skill a monster holds: which skill, what it does and the beat type it sets.
/// </summary>
public class SkillInfor
{
	public int mSkillId;
	public SkillType mSkillType;
	public int mSkillBeat;
}
