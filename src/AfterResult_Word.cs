/*
 * Draws the victory text once the result curtain has finished opening. It shows a large "Win!" and
 * a subtitle, both centred horizontally near the top. It also shows the experience gained at the
 * top left and a prompt near the bottom. Nothing is drawn unless both Result.AfterResult and
 * Result.Win are set.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class AfterResult_Word:IDraw{
	SolidBrush sbWhite=new SolidBrush(Color.White);
	SolidBrush sbSkyBlue=new SolidBrush(Color.FromArgb(255,190,190,255));
	Font[] f = { new Font("Yu Gothic UI",36)
			,new Font("Yu Gothic UI", 64)
			,new Font("Yu Gothic UI", 12)
			,new Font("Yu Gothic UI", 8)
			,new Font("Yu Gothic UI", 16)};
	public void draw(Graphics g){
		if(Result.AfterResult && Result.Win){
			string txt="Win!";
			string title="～あなたは勝ちました！～";
			string backword="マップに戻るにはEnterを押してください（強制帰還まであと3秒）";
			string expword="獲得Exp"+ResultEvent.GetExp.ToString();
			// Centring uses the measured width: with WIDTH 896 and a text 200 pixels wide, x is
			// 448-100=348.
			SizeF txtSize=g.MeasureString(txt,f[1]);
			SizeF titleSize=g.MeasureString(title,f[0]);
			SizeF backwordSize=g.MeasureString(backword,f[2]);
			SizeF expwordSize=g.MeasureString(expword,f[2]);
			g.DrawString("Win!",f[1],sbSkyBlue,Program.WIDTH/2-txtSize.Width/2,50);
			g.DrawString(title,f[0],sbSkyBlue,Program.WIDTH/2-titleSize.Width/2,150);
			g.DrawString(backword,f[2],sbWhite,Program.WIDTH/2-backwordSize.Width/2,520);
			g.DrawString(expword,f[4],sbWhite,5,80);
		}
	}

}
