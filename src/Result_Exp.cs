/*
 * Draws each party member's portrait, name, level and progress to the next level in a grid of
 * three columns by two rows. This happens only after a win, once the curtain has opened. It stops
 * when every member of Chara.Charas has been drawn, so six members fill the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class Result_Exp:IDraw{
	int count=0;
	SolidBrush sbWhite=new SolidBrush(Color.White);
	SolidBrush sbBlack=new SolidBrush(Color.Black);
	SolidBrush sbBlue=new SolidBrush(Color.FromArgb(255,100,100,255));
	Bitmap[] CharaHead={ new Bitmap("CharaHead01.png")
				     };
	Font[] f = { new Font("Yu Gothic UI",36)
			,new Font("Yu Gothic UI", 64)
			,new Font("Yu Gothic UI", 12)
			,new Font("Yu Gothic UI", 8)
			,new Font("Yu Gothic UI", 16)};

	public void draw(Graphics g){
		if(Result.AfterResult && Result.Win){
			int charaIdx=0;
			for(int j=0;j<2;j++){
				for(int k=0;k<3;k++){
					if(charaIdx==Chara.Charas.Length)return;
					Console.WriteLine("a = "+charaIdx);
					string name=Chara.Charas[charaIdx].mName;
					// Experience still needed for the next level.
					long left_LvExp=LvExpList.NeedExp[Chara.Charas[charaIdx].mLv]-Chara.Charas[charaIdx].mExp;	
					SizeF nameSize=g.MeasureString(name,f[4]);
					// Columns are 300 pixels apart and rows 150.
					g.DrawImage(CharaHead[0],50+300*k,250+150*j);
					g.DrawString(name,f[4],sbWhite,185-nameSize.Width/2+300*k,250-5+150*j);
					g.DrawString("Lv: "+Chara.Charas[charaIdx].mLv.ToString(),f[2],sbWhite,50+70+300*k,273+150*j);
					g.DrawString("次のレベルまであと: ",f[3],sbWhite,50+70+300*k,290+150*j);
					g.DrawString(left_LvExp.ToString(),f[2],sbWhite,50+70+300*k,300+150*j);
					g.FillRectangle(sbBlack,50+70+300*k,320+150*j,130,10);
					// The float cast avoids integer division: with 30 of 120 points the bar is
					// 32.5 of 130 pixels wide.
					g.FillRectangle(sbBlue,50+70+300*k,320+150*j,(float)130/LvExpList.NeedExp[Chara.Charas[charaIdx].mLv]*Chara.Charas[charaIdx].mExp,10);
					charaIdx++;
				}
			}
		}
	}
}
