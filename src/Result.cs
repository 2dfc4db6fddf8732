/*
 * Runs the result screen after a battle. Program calls TimerEvent each tick while ResultScene is
 * set and no earlier scene flag is. After a 30-tick pause it slides the curtain in, opens it and
 * switches from the before phase to the after phase. It then counts experience up and returns to
 * the map or title when done. Paint draws four layers in order, so the curtain covers the outcome
 * word and the victory text and experience panel sit above it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class Result{
	public static List<IDraw> mResultDraw=new List<IDraw>();
	public static bool BeforeResult=true;
	public static bool AfterResult=false;
	public static bool Finish=false;
	public static bool Win=false;
	public static bool Lose=false;
	public static bool Escape=false;

	BeforeResult_Word mBeforeResult_Word=new BeforeResult_Word();
	AfterResult_Word mAfterResult_Word=new AfterResult_Word();
	Result_Curtain mResult_Curtain=new Result_Curtain();
	Result_Exp mResult_Exp=new Result_Exp();

	int waitCount=0;
	public Result(){
		Console.WriteLine("Program.HEIGHT "+Program.HEIGHT);
		Console.WriteLine("CurtainY "+Result_Curtain.CurtainY);
		Console.WriteLine("Program.HEIGHT - CurtainY "+(Program.HEIGHT - Result_Curtain.CurtainY));
		mResultDraw.Add(mBeforeResult_Word);
		mResultDraw.Add(mResult_Curtain);
		mResultDraw.Add(mAfterResult_Word);
		mResultDraw.Add(mResult_Exp);
	}
	public void TimerEvent(){
		// && binds tighter than ||, so a loss or escape ends the result at once, while a win ends
		// only on a fresh Enter after experience counting has finished.
		if(Program.mDownKey[(int)KeyAction.Key.Ace]==1 &&  !Program.BattleScene && Finish || Lose || Escape){
			if(Escape == true){
				Program.BattleEscapeVoiceMP.PlayMP();
			}
			ResultEvent.ResultEND();
			Result_Curtain.CurtainX=0;
			waitCount=0;
		} else {
			if(AfterResult){
				ResultEvent.CharaExpUp();
			}
			// 30 ticks of 50 ms give a pause of about 1.5 seconds. The curtain then moves 128
			// pixels a tick, reaching 896 after seven ticks, and CurtainY falls by 50 from 400 to
			// 100 in six ticks.
			if(waitCount>=30 && BeforeResult){
				if(Result_Curtain.CurtainX<Program.WIDTH){
					Result_Curtain.CurtainX+=(Program.WIDTH/7);
				} else if(Result_Curtain.CurtainX==Program.WIDTH && Result_Curtain.CurtainY>100){
					Result_Curtain.CurtainY-=50;
				} else if(Result_Curtain.CurtainY==100 && BeforeResult==true){
					Program.BattleWinVoiceMP.PlayMP();
					BeforeResult=false;
					AfterResult=true;
				}
			}
			if(Program.mDownKey[(int)KeyAction.Key.Ace]==1){
				// Enter during the animation jumps the curtain to its final state; during counting
				// it adds the rest of the experience at once.
				if(BeforeResult){
					Result_Curtain.CurtainX=Program.WIDTH;
					Result_Curtain.CurtainY=100;
					Program.BattleWinVoiceMP.PlayMP();
					BeforeResult=false;
					AfterResult=true;
				} else if(!Finish && AfterResult){
					ResultEvent.CharaExpUp_Skip();
				}
			}
			
			waitCount++;
		}
	}
	public void Paint(Graphics g){
		foreach(IDraw i in mResultDraw){
			i.draw(g);
		}
	}
}
