/*
 * Checks the narrower rules beneath the jobs: collisions, scrolling and encounters on the map;
 * command, skill, defense, escape and defeat handling in battle; and skipping on the result
 * screen. Each test starts from Play.NewGame or Play.Fight, with Dice fixing the rolls where exact
 * numbers are asserted.
 */
using System.Linq;
using Xunit;
using Key = KeyAction.Key;

// The rules and branches that the jobs rest on: the map, the battle, the result.
public class MapRuleTests
{
	[Fact]
	public void WallsAndObjectsStopTheHero()
	{
		Play.NewGame();
		// Sixty ticks would cover 240 pixels, but from 320 the hero stops at 508 against an
		// obstacle.
		Play.Hold(Key.Down, 60);
		Assert.Equal(508, Chara.Charas[0].mPY[0]);
		Play.Hold(Key.Right, 120);
		Assert.Equal(828, Chara.Charas[0].mPX[0]);

		Play.NewGame();
		Play.Hold(Key.Left, 60);
		Assert.Equal(288, Chara.Charas[0].mPX[0]);
	}

	[Fact]
	public void NearTheEdgeOfALargerFloorTheMapScrolls()
	{
		Play.NewGame();
		Map.MapIdx = 1;
		Play.Hold(Key.Right, 120);
		// On floor 1 the hero stops at 764 while the map scroll reaches 6. Walking back left long
		// enough returns both scroll fields to 0.
		Assert.Equal(764, Chara.Charas[0].mPX[0]);
		Assert.Equal(6, MapImage.Map_x);
		Play.Hold(Key.Down, 60);
		Assert.Equal(444, Chara.Charas[0].mPY[0]);
		Assert.True(MapImage.Map_y > 0);
		Play.Hold(Key.Left, 200);
		Assert.Equal(0, MapImage.Map_x);
		Assert.Equal(0, MapImage.Map_xF);
	}

	[Fact]
	public void EnemiesAreMetOnlyOffTheFirstFloorAndOnlyWalking()
	{
		Play.NewGame();
		// With Dice(0) every encounter roll would succeed. So no meeting on floor 0, or while
		// standing still on floor 1, shows that those cases are excluded.
		Map.r = new Play.Dice(0);
		Play.Hold(Key.Down);
		Assert.False(Map.MeetEnemy);
		Map.MapIdx = 1;
		Play.Hold(Key.Ace);
		Assert.False(Map.MeetEnemy);
		Play.Hold(Key.Right);
		Assert.True(Map.MeetEnemy);
	}
}

public class BattleRuleTests
{
	[Fact]
	public void ASkillWithoutEnoughMPIsRefusedAndやめるGoesBack()
	{
		Play.Fight(1);
		Character enemy = Battle.mEnemy[0];
		CharaGenerate hero = Chara.Charas[0];
		// 6 MP is below the cost of the first skill, so choosing it leaves the skill list open and
		// the enemy untouched.
		hero.mMP = 6;
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		Assert.True(MessageLog.mSkillChoice);
		Assert.False(MessageLog.mEnemyChoice);
		Assert.Equal(enemy.mMHP, enemy.mHP);
		// Going one entry past all the skills reaches やめる, which closes the list without spending
		// MP or the turn.
		for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
		{
			Play.Hold(Key.Down);
		}
		Play.Hold(Key.Ace);
		Assert.False(MessageLog.mSkillChoice);
		Assert.True(Battle.PlayerTurn);
		Assert.Equal(6, hero.mMP);
	}

	[Fact]
	public void ASingleTargetSkillAsksForTheEnemyAndCostsMP()
	{
		Play.Fight(2);
		Character enemy = Battle.mEnemy[1];
		CharaGenerate hero = Chara.Charas[0];
		enemy.mHP = enemy.mMHP = 1000;
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Assert.True(MessageLog.mEnemyChoice);
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		// The second skill costs 15 MP, deals twice the hero's attack and asks for a target; Down
		// picks enemy 1.
		Assert.Equal(1000 - 2 * hero.mAtk, enemy.mHP);
		Assert.Equal(hero.mMMP - 15, hero.mMP);
		Assert.Equal(Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP);
	}

	[Fact]
	public void AnAllTargetSkillHitsEveryLivingEnemy()
	{
		Play.Fight(3);
		CharaGenerate hero = Chara.Charas[0];
		foreach (Character e in Battle.mEnemy)
		{
			e.mHP = e.mMHP = 1000;
		}
		// The middle enemy is set dead, and a tick lets the battle register it before the
		// all-target skill is used.
		Battle.mEnemy[1].mHP = 0;
		Play.Tick();
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Play.Hold(Key.Down);
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Assert.False(MessageLog.mEnemyChoice);
		// The third skill costs 25 MP and deals three times the attack to each living enemy. The
		// dead one's MP stays 0.
		Assert.Equal(1000 - 3 * hero.mAtk, Battle.mEnemy[0].mHP);
		Assert.Equal(1000 - 3 * hero.mAtk, Battle.mEnemy[2].mHP);
		Assert.Equal(0, Battle.mEnemy[1].mMP);
		Assert.Equal(hero.mMMP - 25, hero.mMP);
	}

	[Fact]
	public void DefenseHalvesTheNextTwoHits()
	{
		Play.Fight(1);
		CharaGenerate hero = Chara.Charas[0];
		BattleEvent.r = new Play.Dice(7);
		Play.Hold(Key.Down);
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Assert.True(hero.mDefense);
		Play.TickUntil(() => Battle.PlayerTurn, 60);
		// The hit is mAtk + 4 and is halved with integer division. The next Damage(20) is also
		// halved to 10, and the third takes the full 20.
		int hit = Battle.mEnemy[0].mAtk + 4;
		Assert.Equal(hero.mMHP - hit / 2, hero.mHP);
		int hp = hero.mHP;
		hero.Damage(20);
		Assert.Equal(hp - 10, hero.mHP);
		hero.Damage(20);
		Assert.Equal(hp - 30, hero.mHP);
	}

	[Fact]
	public void EscapeLeavesTheBattleForTheMap()
	{
		Play.Fight(2);
		// Escape is the fourth command.
		for (int i = 0; i < 3; i++)
		{
			Play.Hold(Key.Down);
		}
		Play.Hold(Key.Ace);
		Assert.True(Result.Escape);
		Play.TickUntil(() => Program.MapScene, 40);
		Assert.False(Program.BattleScene);
		Assert.False(Program.ResultScene);
		Assert.False(Result.Escape);
		// After escaping, the battle's entries are removed, leaving the 3 base ones.
		Assert.Equal(3, Battle.mBattleDraw.Count);
		Assert.False(Play.Playing(Program.BattleMP));
		Assert.True(Play.Playing(Program.MapMP[0]));
	}

	[Fact]
	public void ADefeatedEnemyFlashesOutAndDoesNotAnswer()
	{
		Play.Fight(2);
		Battle.mEnemy[0].mHP = 1;
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		Play.TickUntil(() => Battle.PlayerTurn, 60);
		// Ten more ticks let the defeated enemy's flash finish before its images are checked.
		Play.Tick(10);
		Assert.Equal(0, Battle.mEnemy[0].Image_S);
		Assert.Equal(0, Battle.mHPBar[1].Image_S);
		Assert.Equal(1, Battle.mEnemy[1].Image_S);
		// Only enemy 1 remains targetable, and the hero's HP is still full.
		Assert.Equal(new[] { 1 }, Battle.mMessageLog.enemyidx);
		Assert.Equal(Chara.Charas[0].mMHP, Chara.Charas[0].mHP);
		Assert.False(Result.Win);
	}
}

public class ResultRuleTests
{
	[Fact]
	public void EnterSkipsTheCurtainAndThenTheCount()
	{
		Play.Fight(1);
		Battle.mEnemy[0].mHP = 1;
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		// 350 experience takes the hero from level 1 to 3 with 50 left over, and the second member
		// to level 5 keeping all 350.
		ResultEvent.GetExp = 350;
		Play.TickUntil(() => Program.ResultScene && !Program.BattleScene, 40);
		// The first Enter skips the curtain; the second skips the count.
		Play.Hold(Key.Ace);
		Assert.True(Result.AfterResult);
		Play.Hold(Key.Ace);
		Assert.Equal(3, Chara.Charas[0].mLv);
		Assert.Equal(50, Chara.Charas[0].mExp);
		Assert.Equal(5, Chara.Charas[1].mLv);
		Assert.Equal(350, Chara.Charas[1].mExp);
	}
}
