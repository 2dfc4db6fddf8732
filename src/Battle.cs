/*
 * Holds the shared battle state and runs the battle's per-tick input and drawing. Program calls
 * KeyDown on each timer tick while no earlier scene flag is set. KeyDown first lets
 * BattleEvent_Management advance the battle, then turns fresh key presses into menu actions
 * through a KeyAction. Paint draws every registered IDraw in list order, so later entries appear
 * on top.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class Battle{

        public static Character[] mEnemy; 
        public static HPBar[] mHPBar;
	
	private Title mTitle=new Title();
	private BackImage mBackImage=new BackImage();
	private Action mAct_Enter;
	private Action mAct_Up;
	private Action mAct_Down;
    public static MessageLog mMessageLog = new MessageLog();
	
	/// <summary>
	/// Starts with background, player and message log; ResultEvent.ResultEND later removes a range
	/// beginning at index 2, so the order of these first entries matters.
	/// </summary>
	public static List<IDraw> mBattleDraw = new List<IDraw>();
		
	KeyAction mKeyAction=new KeyAction();
	public static bool PlayerTurn=true;
	public static bool EndTurn=false;
	public static bool PlayerAttack=false;
	
	Random r=new Random();

	public Battle(){
		mAct_Enter=new Action(mKeyAction.EnterAct);
		mAct_Up=new Action(mKeyAction.UpAct);
		mAct_Down=new Action(mKeyAction.DownAct);
		mBattleDraw.Add(mBackImage);
		mBattleDraw.Add(Chara.Charas[0]);
		mBattleDraw.Add(mMessageLog);
	}
	public void KeyDown(){
		BattleEvent_Management.BattleEvents();
		if(Program.BattleScene){
			// Menu input is ignored once any outcome flag is set or while it is not the player's
			// turn.
			if(Result.Escape||Result.Win||Result.Lose||!PlayerTurn)return;
			//ゲーム終了なら戦闘終了
			if(Program.mDownKey[(int)KeyAction.Key.Ace]==1){
				Program.WindowOpenMP.PlayMP();
				mAct_Enter();
			}
			if(Program.mDownKey[(int)KeyAction.Key.Up]==1){
				Program.WindowMoveMP.PlayMP();
				mAct_Up();
				// Restarts the cursor animation count after the cursor moves.
				BattleEvent_Management.MarkAnime_Count=0;
			}
			if(Program.mDownKey[(int)KeyAction.Key.Down]==1){
				Program.WindowMoveMP.PlayMP();
				mAct_Down();
				BattleEvent_Management.MarkAnime_Count=0;
			}
		}
	}

	public void Paint(Graphics g){
		foreach(IDraw i in mBattleDraw){
			i.draw(g);
		}
	}
}
