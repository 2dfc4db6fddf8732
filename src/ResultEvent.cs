/*
 * Applies battle experience to the party and tears down the battle and result state. GetExp is the
 * amount won and SetExp how much has been applied so far. CharaExpUp advances by one point per
 * call and CharaExpUp_Skip applies the rest at once. ResultEND resets the flags, enemies and menu
 * for the next battle.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Media;

class ResultEvent{
	public static int GetExp=0;
	public static int SetExp=0;
	public static void CharaExpUp(){
		if(Result.AfterResult && SetExp<GetExp){
			for(int i=0;i<Chara.Charas.Length;i++){
				Chara.Charas[i].mExp+=1;
				// LvExpList.NeedExp is indexed by the current level; the excess carries over, and
				// LvUP refills HP and MP.
				if(Chara.Charas[i].mExp>=LvExpList.NeedExp[Chara.Charas[i].mLv]){
					Chara.Charas[i].mExp-=LvExpList.NeedExp[Chara.Charas[i].mLv];
					Chara.Charas[i].mLv+=1;
					//発展後レベル
					Chara.Charas[i].LvUP();
					Map.mStatusBar[i].Re_Set();
				}
			}
			SetExp++;
		} else {
			// Finish marks that counting is done, letting Enter leave the result.
			Result.Finish=true;
		}
	}
	public static void CharaExpUp_Skip(){
		for(int i=0;i<Chara.Charas.Length;i++){
			// With GetExp 10 and SetExp 4, six points are added; the loop then allows several
			// level-ups in one step.
			Chara.Charas[i].mExp+=(GetExp-SetExp);
			while(Chara.Charas[i].mExp>=LvExpList.NeedExp[Chara.Charas[i].mLv]){
				Chara.Charas[i].mExp-=LvExpList.NeedExp[Chara.Charas[i].mLv];
				Chara.Charas[i].mLv+=1;
				//発展後レベル
				Chara.Charas[i].LvUP();
				Map.mStatusBar[i].Re_Set();
			}
			
		}
		SetExp=GetExp;
	}
	public static void ResultEND(){
		Program.ResultScene=false;
		Program.BattleDrawing=false;
		// Winning or escaping returns to the map with its music; a loss goes to the title.
		if(Result.Win || Result.Escape){
            		Program.MapMP[Map.MapIdx].RoopPlayMP();
			Program.MapScene=true;
			Result.Win=false;
			Result.Escape=false;
			Map.mStatusBar[0].Update();
		} else {
			Program.TitleScene=true;
			Result.Lose=false;
		}
		Chara.Charas[0].mMP=Chara.Charas[0].mMMP;
		for(int i=0;i<Battle.mEnemy.Length;i++){
			Battle.mEnemy[i].mHP=Battle.mEnemy[i].mMHP;
			Battle.mEnemy[i].mMP=0;
			Battle.mEnemy[i].mExplosion=false;
			Battle.mHPBar[i+1].BarHPupdate(Battle.mEnemy[i].mHP,Battle.mEnemy[i].mMP);
		}
		Battle.mBattleDraw.RemoveRange(2,Battle.mEnemy.Length+Battle.mHPBar.Length);
		Result.BeforeResult=true;
		Result.AfterResult=false;
		Result.Finish=false;
		Result_Curtain.CurtainX=0;
		// Same start value as the field initializer: 400 for a height of 576.
		Result_Curtain.CurtainY=100*(Program.HEIGHT/100)-100;
		GetExp=0;
		SetExp=0;
		MessageLog.mAttack=true;
		MessageLog.mDefense=false;
		MessageLog.mEscape=false;
		MessageLog.mMark_Y=380;
	}
		
}
