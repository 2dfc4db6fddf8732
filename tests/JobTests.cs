/*
 * Runs the game's jobs end to end on the single shared window that Play builds, one test per job.
 * Each test first resets the static game state through Play.Title, NewGame or Fight, then drives
 * it with Hold, which presses a key for whole ticks, and Tick, which runs the timer and a paint.
 * The asserts read the static fields of Program, Map, Chara, Battle and Result directly. Fixed
 * Dice replace the random sources wherever an exact number is checked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;
using Key = KeyAction.Key;

// One test for each job of the game (shared/JOBS.md), in its order.
public class JobTests
{
	/// <summary>
	/// Counts fully opaque pixels whose red channel is below 128. A new Bitmap starts transparent,
	/// so pixels that were never painted have A 0 and are not counted.
	/// </summary>
	static int Ink(Bitmap bm, Rectangle r)
	{
		int n = 0;
		for (int y = r.Top; y < r.Bottom; y++)
		{
			for (int x = r.Left; x < r.Right; x++)
			{
				Color c = bm.GetPixel(x, y);
				if (c.A == 255 && c.R < 128)
				{
					n++;
				}
			}
		}
		return n;
	}

	[Fact]
	public void Job01_StartOpensTheTitleScreenWithItsMusic()
	{
		Play.Title();
		// Stops the title music so that only the new window's construction can make the next
		// assert true.
		Program.TitleMP.StopMP();
		using (Program p = new Program())
		{
			// 896 by 576 is also Play.Paint's default size.
			Assert.Equal(new Size(896, 576), p.ClientSize);
			Assert.True(Play.Playing(Program.TitleMP));
		}
		// the second window's scenes put their parts in the shared draw lists too
		Battle.mBattleDraw.RemoveRange(3, 3);
		// Constructing a second window adds its entries to the shared draw lists. Trimming them
		// back to 3 and 4 entries keeps later tests' counts right.
		Result.mResultDraw.RemoveRange(4, 4);
		// More than 200 dark pixels in this band shows the title text was drawn.
		Assert.True(Ink(Play.Paint(), new Rectangle(150, 280, 600, 40)) > 200);
	}

	[Fact]
	public void Job02_EnterOnTheTitleStartsTheMapWithItsMusic()
	{
		Play.Title();
		// Starts the title music so the assert below proves that Enter stops it.
		Program.TitleMP.RoopPlayMP();
		Play.Hold(Key.Ace);
		Assert.False(Program.TitleScene);
		Assert.True(Program.MapScene);
		Assert.Equal(0, Map.MapIdx);
		Assert.False(Play.Playing(Program.TitleMP));
		Assert.True(Play.Playing(Program.MapMP[0]));
	}

	[Fact]
	public void Job03_ArrowKeysWalkTheHeroAndThePartyFollows()
	{
		Play.NewGame();
		Play.Hold(Key.Right, 20);
		// With 4 pixels a tick, 20 ticks from 480 reach 560; 5 ticks up from 320 reach 300.
		Assert.Equal(560, Chara.Charas[0].mPX[0]);
		Assert.Equal(320, Chara.Charas[0].mPY[0]);
		Assert.Equal(3, Chara.Charas[0].CharaDirection_Y[0]);
		// The follower trails behind, somewhere between the start and the hero.
		Assert.InRange(Chara.Charas[1].mPX[0], 481, 559);
		Play.Hold(Key.Up, 5);
		Assert.Equal(300, Chara.Charas[0].mPY[0]);
	}

	[Fact]
	public void Job04_ShiftTogglesTheDash()
	{
		Play.NewGame();
		// Holding the toggle for one tick does not move the hero. The dash step is 8 (480 to 488),
		// and the walk step after the dash is turned off is 4 (488 to 492).
		Play.Hold(Key.Ctel);
		Assert.True(Map.Dash);
		Play.Hold(Key.Right);
		Assert.Equal(488, Chara.Charas[0].mPX[0]);
		Play.Hold(Key.Ctel);
		Assert.False(Map.Dash);
		Play.Hold(Key.Right);
		Assert.Equal(492, Chara.Charas[0].mPX[0]);
	}

	[Fact]
	public void Job05_StairsTakeThePartyUpAndBackDown()
	{
		Play.NewGame();
		Play.HoldUntil(Key.Up, () => Map.MapIdx == 1);
		// After the stairs, the floor is scrolled to 18 short of its height and every party slot
		// is at y 511. Going back down puts everyone at y 64 with no scroll.
		Assert.Equal(MapResource.Map_HEIGHT[1] - 18, MapImage.Map_y);
		Assert.True(Chara.Charas.All(c => c.mPY.All(y => y == 511)));
		Assert.False(Play.Playing(Program.MapMP[0]));
		Assert.True(Play.Playing(Program.MapMP[1]));

		Play.HoldUntil(Key.Left, () => Map.MapIdx == 0);
		Assert.Equal(0, MapImage.Map_y);
		Assert.True(Chara.Charas.All(c => c.mPY.All(y => y == 64)));
		Assert.False(Play.Playing(Program.MapMP[1]));
		Assert.True(Play.Playing(Program.MapMP[0]));
	}

	[Fact]
	public void Job06_TheMapMenuOpensItsItemsAndGoesBackToTheTitle()
	{
		Play.NewGame();
		MenuCommand menu = Map.mMenuCom;
		Play.Hold(Key.Spe);
		Assert.True(Program.MapMenuScene);
		Play.Hold(Key.Down);
		Assert.Equal(1, menu.ComIdx);
		// While the menu is open, Down moves the cursor and leaves the hero at 480.
		Assert.Equal(480, Chara.Charas[0].mPX[0]);
		Play.Hold(Key.Ace);
		Assert.True(menu.ComList[1].Choose);
		Play.Hold(Key.Ace);
		Assert.False(menu.ComList[1].Choose);
		Play.Hold(Key.Up);
		Play.Hold(Key.Ace);
		Assert.True(menu.ComList[0].Choose);
		Play.Hold(Key.Spe);
		Assert.False(Program.MapMenuScene);
		Assert.False(menu.ComList[0].Choose);

		// Entry 2 of the map menu returns to the title.
		Play.Hold(Key.Spe);
		Play.Hold(Key.Down);
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Assert.True(Program.TitleScene);
		Assert.False(Program.MapScene);
		Assert.False(Program.MapMenuScene);
		Assert.True(Play.Playing(Program.TitleMP));
		Assert.False(Play.Playing(Program.MapMP[0]));
	}

	[Fact]
	public void Job07_AnEncounterFlashesThenStartsABattle()
	{
		Play.NewGame();
		Map.MapIdx = 1;
		// Dice(0) makes the encounter check succeed on the first step. A real Random keeps the
		// enemy count free within 1 to 3.
		Map.r = new Play.Dice(0);
		MapEvent.r = new Random();
		Play.Hold(Key.Down);
		Assert.True(Map.MeetEnemy);
		Assert.False(Play.Playing(Program.MapMP[1]));
		Play.Tick();
		Assert.True(MapEvent.MeetEnemy_FlashLit);
		Play.TickUntil(() => Program.BattleScene, 12);
		Assert.False(Program.MapScene);
		Assert.InRange(Battle.mEnemy.Length, 1, 3);
		string[] names = { "スライム", "ゴブリン" };
		Assert.All(Battle.mEnemy, e => Assert.Contains(e.mName, names));
		// There are three base entries, plus two per enemy, plus one.
		Assert.Equal(3 + 2 * Battle.mEnemy.Length + 1, Battle.mBattleDraw.Count);
		Assert.True(Play.Playing(Program.BattleMP));
	}

	[Fact]
	public void Job08_AnAttackHitsTheChosenEnemyAndItAnswers()
	{
		Play.Fight(2);
		Character enemy = Battle.mEnemy[1];
		// This roll fixes the enemy's hit at mAtk + 4.
		BattleEvent.r = new Play.Dice(7);
		Play.Hold(Key.Ace);
		// Down moves the target to the second enemy, so the first must stay at full HP.
		Play.Hold(Key.Down);
		Play.Hold(Key.Ace);
		Assert.Equal(enemy.mMHP - Chara.Charas[0].mAtk, enemy.mHP);
		Assert.Equal(15, enemy.mMP);
		Assert.False(Battle.PlayerTurn);
		Play.TickUntil(() => Battle.PlayerTurn, 60);
		Assert.Equal(Chara.Charas[0].mMHP - enemy.mAtk - 4, Chara.Charas[0].mHP);
		Assert.Equal(Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP);
	}

	[Fact]
	public void Job09_AWonBattleCountsExperienceAndLevelsUp()
	{
		Play.Fight(1);
		CharaGenerate hero = Chara.Charas[0];
		Battle.mEnemy[0].mHP = 1;
		// The hero is one point short of level 2, and the one-HP enemy dies to a single attack.
		hero.mExp = LvExpList.NeedExp[1] - 1;
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		Assert.True(Result.Win);
		Play.TickUntil(() => Result.AfterResult, 80);
		Assert.True(Program.ResultScene);
		Assert.False(Program.BattleScene);
		Play.Tick();
		Assert.Equal(2, hero.mLv);
		using (BinaryReader br = new BinaryReader(new FileStream("勇者_ステータス.txt", FileMode.Open)))
		{
			// The three Int32 values from offset 12 of the status file must match the stats after
			// levelling up.
			br.BaseStream.Seek(12, SeekOrigin.Begin);
			Assert.Equal(br.ReadInt32(), hero.mMHP);
			Assert.Equal(br.ReadInt32(), hero.mMMP);
			Assert.Equal(br.ReadInt32(), hero.mAtk);
		}
		Play.Hold(Key.Ace);
		// Enter during the count jumps the shown experience to the total.
		Assert.Equal(ResultEvent.GetExp, ResultEvent.SetExp);
		Play.Tick();
		Assert.True(Result.Finish);
		Play.Hold(Key.Ace);
		Assert.True(Program.MapScene);
		Assert.False(Program.ResultScene);
		Assert.True(Play.Playing(Program.MapMP[0]));
		Assert.Equal(3, Battle.mBattleDraw.Count);
	}

	[Fact]
	public void Job10_AfterAGameOverTheTitleComesBackCleanAndANewGamePlays()
	{
		Play.Fight(1);
		Character enemy = Battle.mEnemy[0];
		enemy.mHP = enemy.mMHP = 1000;
		// The enemy has enough HP to survive and MP 15 short of its maximum; after the attack,
		// mExplosion is expected.
		enemy.mMP = enemy.mMMP - 15;
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		Assert.True(enemy.mExplosion);
		Play.TickUntil(() => Chara.Charas[0].mHP == 0, 60);
		Assert.True(Result.Lose);
		Play.Tick();
		// A transparent centre shows that nothing is painted right after the loss.
		Assert.Equal(0, Play.Paint().GetPixel(448, 288).A);
		Play.TickUntil(() => Program.TitleScene, 11);
		Assert.Equal(Chara.Charas[0].mMHP, Chara.Charas[0].mHP);
		Assert.False(Program.ResultScene);
		Assert.False(Play.Playing(Program.BattleMP));
		// The title area must have no dark pixels left over from the battle.
		Assert.Equal(0, Ink(Play.Paint(), new Rectangle(340, 200, 220, 70)));

		Play.Hold(Key.Ace);
		Assert.True(Program.MapScene);
		// Dice(0) gives one enemy, so the draw list holds 3 + 2 + 1.
		MapEvent.r = new Play.Dice(0);
		MapEvent.BattleStart();
		Assert.Equal(3 + 2 + 1, Battle.mBattleDraw.Count);
		Assert.True(Play.Playing(Program.BattleMP));
		Play.TickUntil(() => Battle.PlayerTurn, 20);
		Battle.mEnemy[0].mHP = 1;
		Play.Hold(Key.Ace);
		Play.Hold(Key.Ace);
		Assert.True(Result.Win);
		Play.TickUntil(() => Program.ResultScene && !Program.BattleScene, 40);
	}

	[Fact]
	public void Job11_ThePictureIsScaledToTheWindow()
	{
		Play.NewGame();
		Color wall = Play.Paint().GetPixel(880, 560);
		Assert.Equal(wall, Play.Paint(448, 288).GetPixel(440, 280));
		Bitmap wide = Play.Paint(1792, 576);
		// In the 1792-wide window the 896-wide picture sits (1792 - 896) / 2 = 448 pixels in. The
		// band on its left stays transparent.
		Assert.Equal(0, wide.GetPixel(200, 300).A);
		Assert.Equal(wall, wide.GetPixel(448 + 880, 560));
		// ClientSize persists on the shared window, so it is put back to the default size.
		Play.Paint();
	}
}
