/*
 * Draws the battle outcome in black while Result.BeforeResult is set; only one message appears,
 * with Win checked before Lose and Lose before Escape.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class BeforeResult_Word:IDraw{
	SolidBrush sbBlack=new SolidBrush(Color.Black);
	Font[] f = { new Font("Yu Gothic UI",36)
			,new Font("Yu Gothic UI", 64)};
	public void draw(Graphics g){
		if(Result.BeforeResult){
			if(Result.Win){
				g.DrawString("Win!",f[1],sbBlack,350,200);
				// Each paint also stops the menu cursor flashing and fixes its mark, so the cursor
				// stays still behind the result.
				BattleEvent.MarkAnime_Flashing=false;
				MessageLog.mMark = "▶";
			} else if(Result.Lose){
				g.DrawString("Lose",f[1],sbBlack,350,200);
				BattleEvent.MarkAnime_Flashing=false;
				MessageLog.mMark = "▶";
			} else if(Result.Escape){
				g.DrawString("あなたは逃げました。",f[0],sbBlack,120,50);
				BattleEvent.MarkAnime_Flashing=false;
				MessageLog.mMark = "▶";
			}
		}
	}

	
}
