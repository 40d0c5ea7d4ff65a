/*
 * Drives the AI component through scene frames and checks two kinds of behaviour. First, skills
 * found by id change the monster's state and beat, one type at once and another after a delay.
 * Second, buffs scale a value by their type until their time runs out. Each test builds its own
 * scene, adds components, and moves it forward with Scene.Frames between calls and asserts.
 */
using System.Collections.Generic;
using UNetPkg;
using Xunit;

public class AITests
{
	[Fact]
	public void RunActsAtOnceAndTiredAfterHalfASecond()
	{
		using (Scene scene = new Scene())
		{
			Monster monster = scene.Add<Monster>();
			AICommpnent ai = scene.Add<AICommpnent>();
			ai.mParent = monster;
			// Id 1 has two entries, a Run and a Tired, so one search starts both. Ids 2 and 3 have
			// one entry each.
			ai.mSkillInfors = new List<SkillInfor>
			{
				new SkillInfor { mSkillId = 1, mSkillType = SkillType.Run, mSkillBeat = 2 },
				new SkillInfor { mSkillId = 1, mSkillType = SkillType.Tired, mSkillBeat = 3 },
				new SkillInfor { mSkillId = 2, mSkillType = SkillType.Tired, mSkillBeat = 4 },
				new SkillInfor { mSkillId = 3, mSkillType = SkillType.Run, mSkillBeat = 5 },
			};
			Scene.Frames(1);
			// Weak is set first so the search's effect can be seen: Run turns the state to Idle
			// with its beat 2 at once.
			monster.SetState(EnumActorState.Weak);
			ai.SearchSkill(1);
			Assert.Equal(EnumActorState.Idle, monster.mState);
			Assert.Equal(2, monster.BeatType);
			// Four frames are still inside Tired's delay. Two more pass it, and then the state
			// turns Weak and the beat becomes Tired's 3.
			Scene.Frames(4);
			Assert.Equal(EnumActorState.Idle, monster.mState);
			Scene.Frames(2);
			Assert.Equal(EnumActorState.Weak, monster.mState);
			Assert.Equal(3, monster.BeatType);

			// A skill started during Tired's delay leaves Tired its own beat.
			ai.SearchSkill(2);
			ai.SearchSkill(3);
			// Run from id 3 sets beat 5 at once. Six frames later the pending Tired from id 2
			// still sets its beat 4.
			Assert.Equal(5, monster.BeatType);
			Scene.Frames(6);
			Assert.Equal(EnumActorState.Weak, monster.mState);
			Assert.Equal(4, monster.BeatType);
		}
	}

	[Fact]
	public void BuffsScaleTheirTypeWhileTheyLast()
	{
		// The templates go into the shared buff proxy before the scene exists. Each has a type, a
		// duration and a value.
		ProxyManager.buffDataProxy.AddElement(new BuffTemplate { Id = 501, Type = (int)Buffer_Type.GOLD_ADD, Duration = 1f, Value = 1.5f });
		ProxyManager.buffDataProxy.AddElement(new BuffTemplate { Id = 502, Type = (int)Buffer_Type.HP_ADD, Duration = 9f, Value = 2f });
		ProxyManager.buffDataProxy.AddElement(new BuffTemplate { Id = 503, Type = (int)Buffer_Type.GOOD2PERFECT, Duration = 9f, Value = 2f });
		ProxyManager.buffDataProxy.AddElement(new BuffTemplate { Id = 504, Type = (int)Buffer_Type.GOLD_ADD, Duration = 0.25f, Value = 2f });
		ProxyManager.buffDataProxy.AddElement(new BuffTemplate { Id = 505, Type = (int)Buffer_Type.POINT_ADD, Duration = 0.45f, Value = 2f });
		using (Scene scene = new Scene())
		{
			AICommpnent ai = scene.Add<AICommpnent>();
			Scene.Frames(1);
			ai.AddBuffer(501, false);
			// 15 under the 1.5 gold buff gives 22, that is 22.5 with the fraction dropped. Point
			// values are left at 15.
			Assert.Equal(22, ai.BufferWork(Buffer_Type.GOLD_ADD, 15));
			Assert.Equal(15, ai.BufferWork(Buffer_Type.POINT_ADD, 15));
			// A second add with false keeps the result at 22. The later add with true and 2 makes
			// it 30, that is 15 × 2, until enough frames have passed.
			ai.AddBuffer(501, false, 3f);
			Assert.Equal(22, ai.BufferWork(Buffer_Type.GOLD_ADD, 15));
			Scene.Frames(5);
			ai.AddBuffer(501, true, 2f);
			Assert.Equal(30, ai.BufferWork(Buffer_Type.GOLD_ADD, 15));
			Scene.Frames(8);
			Assert.Equal(30, ai.BufferWork(Buffer_Type.GOLD_ADD, 15));
			Scene.Frames(3);
			Assert.Equal(15, ai.BufferWork(Buffer_Type.GOLD_ADD, 15));
			ai.AddBuffer(502, false);
			ai.AddBuffer(503, false);
			// For these two types the result for 15 is 0 while their buffs last, unlike the gold
			// type.
			Assert.Equal(0, ai.BufferWork(Buffer_Type.HP_ADD, 15));
			Assert.Equal(0, ai.BufferWork(Buffer_Type.GOOD2PERFECT, 15));

			// A buff that runs out leaves the next one's tick in that frame.
			ai.AddBuffer(504, false);
			ai.AddBuffer(505, false);
			// Four frames keep the point buff doubling 15 to 30, and the fifth ends it.
			Scene.Frames(4);
			Assert.Equal(30, ai.BufferWork(Buffer_Type.POINT_ADD, 15));
			Scene.Frames(1);
			Assert.Equal(15, ai.BufferWork(Buffer_Type.POINT_ADD, 15));
		}
	}
}
