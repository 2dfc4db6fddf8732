using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Media;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game window for every test, driven tick by tick as Program.timer drives it.
static class Play
{
	/// <summary>
	/// Built once in the static constructor. All tests share this window and every static, so they
	/// run one at a time.
	/// </summary>
	public static readonly Program P;
	static int[] Levels;

	static Play()
	{
		// Relative files such as Flame.png and the status file are read from the test output
		// folder.
		Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
		P = new Program();
		// Starting levels are kept so Title can restore them.
		Levels = Array.ConvertAll(Chara.Charas, c => c.mLv);
	}

	// Program.timer, then the paint that its Invalidate asks for
	public static void Tick(int n = 1)
	{
		for (int i = 0; i < n; i++)
		{
			Call("timer", null, EventArgs.Empty);
			Paint();
		}
	}

	// a key held for n ticks, counted in Program.mDownKey as OnKeyDown and OnKeyUp count it
	public static void Hold(KeyAction.Key key, int n = 1)
	{
		// Every held tick sees 1, so checks for "== 1" fire on each of the n ticks.
		Program.mDownKey[(int)key] = 1;
		Tick(n);
		Program.mDownKey[(int)key] = 0;
	}

	public static void HoldUntil(KeyAction.Key key, Func<bool> done, int most = 200)
	{
		for (int i = 0; i < most && !done(); i++)
		{
			Hold(key);
		}
		Assert.True(done());
	}

	public static void TickUntil(Func<bool> done, int most = 200)
	{
		for (int i = 0; i < most && !done(); i++)
		{
			Tick();
		}
		Assert.True(done());
	}

	// Program.OnPaint into a window of the given size
	public static Bitmap Paint(int width = 896, int height = 576)
	{
		// The window is resized only when the requested size differs.
		if (P.ClientSize != new Size(width, height))
		{
			P.ClientSize = new Size(width, height);
		}
		Bitmap bm = new Bitmap(width, height);
		using (Graphics g = Graphics.FromImage(bm))
		{
			Call("OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, width, height)));
		}
		return bm;
	}

	static void Call(string name, params object[] args)
	{
		// Reaches non-public instance methods by name, so renaming timer or OnPaint breaks the
		// tests only at run time.
		typeof(Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(P, args);
	}

	public static bool Playing(MediaMP mp)
	{
		// Reads MediaMP's non-public field "m" to ask the player whether it is playing.
		return ((MediaPlayer)typeof(MediaMP).GetField("m", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mp)).Playing;
	}

	// the title screen of a fresh game: level, place and floor as at the start, no battle left over
	public static void Title()
	{
		// More than the three base draw entries means a battle was left over.
		if (Battle.mBattleDraw.Count > 3)
		{
			BattleEvent.BattleEND();
			ResultEvent.ResultEND();
		}
		Battle.PlayerTurn = true;
		Battle.PlayerAttack = false;
		BattleEvent_Management.END = 0;
		BattleEvent.EnemyFlashNumber = 3;
		BattleEvent.death = false;
		ProgramTimer.DeathFlag = false;
		ProgramTimer.DeathLimit = 0;
		MessageLog.mSkillChoice = MessageLog.mEnemyChoice = false;
		Program.TitleScene = true;
		Program.MapScene = Program.MapMenuScene = Program.BattleScene = Program.BattleDrawing = Program.ResultScene = false;
		Array.Clear(Program.mDownKey, 0, Program.mDownKey.Length);
		Map.MapIdx = 0;
		Map.Dash = Map.MeetEnemy = false;
		MapEvent.BattleStart_Count = 0;
		Map.mMenuCom.ComIdx = 0;
		// Dice(159) makes the encounter roll 160, so walking never meets an enemy unless a test
		// sets Map.r.
		Map.r = new Dice(159);
		MapImage.Map_x = MapImage.Map_y = MapImage.Map_xF = MapImage.Map_yF = 0;
		for (int i = 0; i < Chara.Charas.Length; i++)
		{
			CharaGenerate c = Chara.Charas[i];
			for (int j = 0; j < c.idx; j++)
			{
				c.mPX[j] = 480;
				c.mPY[j] = 320;
				c.dx[j] = c.dy[j] = 0;
				c.Walk[j] = false;
			}
			c.mLv = Levels[i];
			c.mExp = 0;
			c.mDefense = false;
			c.LvUP();
		}
	}

	public static void NewGame()
	{
		Title();
		Hold(KeyAction.Key.Ace);
	}

	// a battle against the given number of enemies, started as MapEvent starts it
	public static void Fight(int enemies)
	{
		NewGame();
		MapEvent.r = new Dice(enemies - 1);
		MapEvent.BattleStart();
		Tick();
	}

	// Random whose Next(min, max) always gives min + n
	public class Dice : Random
	{
		int n;

		public Dice(int n)
		{
			this.n = n;
		}

		/// <summary>
		/// Only this overload is fixed; the other Next and NextDouble overloads stay random.
		/// </summary>
		public override int Next(int min, int max)
		{
			return min + n;
		}
	}
}
