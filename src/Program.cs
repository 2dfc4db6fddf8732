/*
 * Runs the game window: a 50 ms timer drives input handling and repainting, and static boolean
 * flags decide which scene is active. Key events only record how long each key has been held in
 * mDownKey. Each tick, onTimer hands control to the active scene, which reads those counters, and
 * then ages them. Painting draws the active scenes onto a fixed 896x576 off-screen bitmap and
 * scales it into the window. When the player's HP reaches zero, ProgramTimer takes over the tick
 * for a short countdown and then returns to the title.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Media;

class Program:Form
{
	/// <summary>
	/// All sounds are opened at type initialisation; the trailing numbers mark array indexes, and
	/// Map.MapIdx selects the map track.
	/// </summary>
	public static MediaMP[] MapMP = new MediaMP[]{new MediaMP("music\\Town_BGM.mp3",0.3),			//0
												  new MediaMP("music\\天翔る飛空艇.mp3", 0.09)};	        //1
	public static MediaMP TitleMP=new MediaMP("music\\～傷だらけの再開～.mp3", 0.15);
	public static MediaMP EndTitleMP = new MediaMP("music\\EndTitle.mp3",0.1);
	public static MediaMP MeetEnemyMP = new MediaMP("music\\MeetEnemy.mp3",0.2);

	public static MediaMP[] BattleAttackVoiceMP=new MediaMP[]{new MediaMP("music\\「とう！」.mp3",0.25), //0
															  new MediaMP("music\\「甘い！」.mp3",0.25), //1
															  new MediaMP("music\\「くらえ！」.mp3",0.25)}; //2
	public static MediaMP BattleStartVoiceMP=new MediaMP("music\\「さあ、行くぞ！」.mp3",0.3);
	public static MediaMP BattleMysteryVoiceMP=new MediaMP("music\\「受けてみろ！奥義！」.mp3", 0.3);
	public static MediaMP BattleWinVoiceMP = new MediaMP("music\\「やった！」.mp3", 0.3);
	public static MediaMP BattleEscapeVoiceMP=new MediaMP("music\\「これは強敵だな…！」.mp3",0.3);
	public static MediaMP BattleMP = new MediaMP("music\\音速ゴキブリとの戦い.mp3",0.07);

	public static MediaMP WindowOpenMP=new MediaMP("music\\Open_Window.mp3",0.15);
	public static MediaMP WindowCloseMP=new MediaMP("music\\Close_Window.mp3",0.15);
	public static MediaMP WindowMoveMP=new MediaMP("music\\Move_Window.mp3",0.11);
	public static MediaMP EnemyDamageMP=new MediaMP("music\\damage02.mp3",0.12);
	public static MediaMP EnemyAttackMP=new MediaMP("music\\enemy-attack.mp3",0.12);
	public static MediaMP DeathMP=new MediaMP("music\\teki-syoumetsu.mp3",0.1);
	public static MediaMP EscapeMP=new MediaMP("music\\tousou-01.mp3",0.1);
	public static MediaMP ExplosionMP=new MediaMP("music\\Explosion.mp3",0.1);
	public static MediaMP HeelMP=new MediaMP("music\\kaifuku.mp3",0.1);
	public static MediaMP PoisonMP=new MediaMP("music\\poison.mp3",0.1);
	public static MediaMP FootstepMP=new MediaMP("music\\Footstep.mp3",0.1);
	public static Timer  tm = new Timer();
	public static int WIDTH  = 896;
	public static int HEIGHT = 576;

	public Title mTitle=new Title();
	public Battle mBattle=new Battle();
	public Map mMap=new Map();
	public Result mResult=new Result();
	public MapResource mMapRes=new MapResource();

	SolidBrush sbWhite=new SolidBrush(Color.White);
	/// <summary>
	/// Every scene draws here at native size; OnPaint then scales this bitmap to the window.
	/// </summary>
	public static Bitmap mScreen=new Bitmap(WIDTH,HEIGHT);
	/// <summary>
	/// Scene flags. onTimer checks title, then map, battle and result, so only the first set flag
	/// receives input. BattleDrawing keeps the battle drawn without taking battle input.
	/// </summary>
	public static bool TitleScene=true;
	public static bool MapScene=false;
	public static bool MapMenuScene=false;
	public static bool BattleScene=false;
	public static bool BattleDrawing=false;
	public static bool ResultScene=false;

	public static bool KeyDown_Now=false;
	public static bool RepetitionMove=false;
	
	/// <summary>
	/// Per-key hold counters: 0 means released, 1 means pressed since the last tick, and larger
	/// values mean held longer.
	/// </summary>
	public static int[] mDownKey=new int[7];

	public Program(){
		ClientSize=new Size(WIDTH,HEIGHT);
		DoubleBuffered=true;
		tm.Interval = 50;
		tm.Tick+=new EventHandler(timer);
		tm.Start();
		TitleMP.RoopPlayMP();
	}
	private void timer(object sender,EventArgs e){
		// The death branch replaces normal input handling until ProgramTimer clears DeathFlag.
		if(Chara.Charas[0].mHP<=0 || ProgramTimer.DeathFlag){
			// Only the first death tick sets the flag and stops the map music.
			if(!ProgramTimer.DeathFlag){
				ProgramTimer.DeathFlag=true;
				MapMP[Map.MapIdx].StopMP();
			}
			ProgramTimer.Timer_Tick();
			Invalidate();
		} else {
		onTimer();
		Invalidate();
		}
	}
	/// <summary>
	/// Key auto-repeat calls this again and raises the counter further, so a held key does not read
	/// as 1 again.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs e){
		//Title
		if(e.KeyCode==Keys.Return)mDownKey[(int)KeyAction.Key.Ace]++;

		//Map
		if(e.KeyCode==Keys.Up)mDownKey[(int)KeyAction.Key.Up]++;
		if(e.KeyCode==Keys.Left)mDownKey[(int)KeyAction.Key.Left]++;
		if(e.KeyCode==Keys.Down)mDownKey[(int)KeyAction.Key.Down]++;
		if(e.KeyCode==Keys.Right)mDownKey[(int)KeyAction.Key.Right]++;
		
		//MapMenu
		if(e.KeyCode==Keys.ShiftKey)mDownKey[(int)KeyAction.Key.Ctel]++;
		if(e.KeyCode==Keys.Space)mDownKey[(int)KeyAction.Key.Spe]++;
	}
	protected override void OnKeyUp(KeyEventArgs e){
		if(e.KeyCode==Keys.Return)mDownKey[(int)KeyAction.Key.Ace]=0;
		if(e.KeyCode==Keys.Up)mDownKey[(int)KeyAction.Key.Up]=0;
		if(e.KeyCode==Keys.Left)mDownKey[(int)KeyAction.Key.Left]=0;
		if(e.KeyCode==Keys.Down)mDownKey[(int)KeyAction.Key.Down]=0;
		if(e.KeyCode==Keys.Right)mDownKey[(int)KeyAction.Key.Right]=0;
		if(e.KeyCode==Keys.Space)mDownKey[(int)KeyAction.Key.Spe]=0;
		if(e.KeyCode==Keys.ShiftKey)mDownKey[(int)KeyAction.Key.Ctel]=0;
	}
	protected override void OnPaint(PaintEventArgs e){
		Graphics g=Graphics.FromImage(mScreen);
		// While the player is at zero HP nothing is drawn to the window.
		if(Chara.Charas[0].mHP<=0)return;
		//ゲームオーバー時表示させない
		g.FillRectangle(sbWhite,0,0,WIDTH,HEIGHT);

		if(TitleScene){
			mTitle.Paint(g);
		}
		if(MapScene){
			mMap.Paint(g);
		}
		if(BattleScene || BattleDrawing){
			mBattle.Paint(g);
		}
		if(ResultScene){
			mResult.Paint(g);
		}
		// Scale to fit while keeping the aspect ratio, centred: in a 1792x864 window the scale is
		// 1.5, giving a 1344x864 image at x 224.
		float scale=Math.Min((float)ClientSize.Width/WIDTH,(float)ClientSize.Height/HEIGHT);
		e.Graphics.DrawImage(mScreen,ClientSize.Width/2-WIDTH*scale/2,ClientSize.Height/2-HEIGHT*scale/2,WIDTH*scale,HEIGHT*scale);
	}
	protected override void OnSizeChanged(EventArgs e){
		Invalidate();
	}
	public void onTimer(){
		if(TitleScene){
			mTitle.KeyDown();
		} else if(MapScene || RepetitionMove){
			Map.KeyDown();
		} else if(BattleScene){
			mBattle.KeyDown();
		} else if(ResultScene){
			mResult.TimerEvent();
		}
		// Ageing held keys after the scene has run makes a press read as 1 for exactly one tick.
		for(int i=0;i<mDownKey.Length;i++){
			if(mDownKey[i]>0)mDownKey[i]++;
		}
		Invalidate();
	}
	public static void Main(){
		Application.Run(new Program());
	}
}

/// <summary>
/// Counts ticks after a death, then resets to the title. With DeathFlag set, each call adds one to
/// DeathLimit. The call that finds it at 10 ends the battle and result, restores the player's HP,
/// refreshes the status bar and clears the counter.
/// </summary>
class ProgramTimer{
	public static bool DeathFlag=false;
	public static int DeathLimit=0;
	public static void Timer_Tick(){
		if(DeathLimit==10){
			BattleEvent.BattleEND();
			ResultEvent.ResultEND();
			BattleEvent_Management.END=0;
			Program.TitleScene=true;
			Program.MapScene=false;
			Program.BattleScene=false;
			Chara.Charas[0].mHP=Chara.Charas[0].mMHP;
			Map.mStatusBar[0].Update();
			DeathFlag=false;
			DeathLimit=0;
		}
		if(DeathFlag){
			DeathLimit++;
		}
	}

}
