/*
 * Draws one character's status panel: a frame image, an HP bar polygon whose length and colour
 * follow current HP, and the name, HP/max HP and level text. The constructor or Re_Set fixes the
 * bar scale, and Update rebuilds the polygon from current HP.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

//マネージャー
internal class StatusBar : IDraw
{
	// バーしてよー
	public static SolidBrush sbWhite = new SolidBrush(Color.White);
	public static SolidBrush sbGreen = new SolidBrush(Color.FromArgb(230, 120, 200, 50));
	public static SolidBrush sbOrange = new SolidBrush(Color.FromArgb(230, 230, 190, 30));
	public static SolidBrush sbRed = new SolidBrush(Color.FromArgb(230, 255, 20, 5));
	public SolidBrush sbHP;
	public Point[] point;
	Font f10 = new Font("Impact 標準",10);

	public float HPBar_X = 238;
	/// <summary>
	/// Pixels per HP point (238 / mMHP). Update only multiplies by it, so Re_Set must run after max
	/// HP changes.
	/// </summary>
	public float HPBar_Division_X;
	public int CharaNumber;
	public Bitmap Flame_BM;

	public StatusBar(int _CharaNumber)
	{
		//値を設定
		HPBar_X = 238;
		CharaNumber = _CharaNumber;
		Flame_BM = new Bitmap("Flame.png");

		// Six polygon corners: points 0 and 5 stay at the left edge x 94, and the others track the
		// bar end; every y is offset by 50 per character.
		point = new Point[6];//プロット位置
		point[0] = new Point(94, 23 + 50 * CharaNumber);//計算は一度だけ(HPバー)
		point[1] = new Point((int)HPBar_X + 94 + 6, 23 + 50 * CharaNumber);//計算は一度だけ
		point[2] = new Point((int)HPBar_X + 94 + 3, 27 + 50 * CharaNumber);//計算は一度だけ
		point[3] = new Point((int)HPBar_X + 94 - 111, 28 + 50 * CharaNumber);//計算は一度だけ
		point[4] = new Point((int)HPBar_X + 94 - 114, 34 + 50 * CharaNumber);//計算は一度だけ
		point[5] = new Point(94, 35 + 50 * CharaNumber);//計算は一度だけ
		// Example: max HP 100 and HP 50 give 2.38 pixels per point and a bar length of 119.
		HPBar_Division_X = HPBar_X / Chara.Charas[CharaNumber].mMHP;//HPバーの%

		//計算式でバーの長さを出す
		HPBar_X = HPBar_Division_X * Chara.Charas[CharaNumber].mHP;
		Update();
	}

	public void Re_Set()
	{
		//値を設定
		HPBar_X = 238;
		point[0] = new Point(94, 23 + 50 * CharaNumber);//計算は一度だけ(HPバー)
		point[1] = new Point((int)HPBar_X + 94 + 6, 23 + 50 * CharaNumber);//計算は一度だけ
		point[2] = new Point((int)HPBar_X + 94 + 3, 27 + 50 * CharaNumber);//計算は一度だけ
		point[3] = new Point((int)HPBar_X + 94 - 111, 28 + 50 * CharaNumber);//計算は一度だけ
		point[4] = new Point((int)HPBar_X + 94 - 114, 34 + 50 * CharaNumber);//計算は一度だけ
		point[5] = new Point(94, 35 + 50 * CharaNumber);//計算は一度だけ
		HPBar_Division_X = HPBar_X / Chara.Charas[CharaNumber].mMHP;//HPバーの%

		//計算式でバーの長さを出す
		HPBar_X = HPBar_Division_X * Chara.Charas[CharaNumber].mHP;
		Update();
	}

	public void Update()
	{
		//計算式でバーの長さを出す
		HPBar_X = HPBar_Division_X * Chara.Charas[CharaNumber].mHP;
		// At 119, half of 238, or above the bar is green; above 37.2 it is orange; otherwise red.
		if (HPBar_X >= 119)
		{
			sbHP = sbGreen;//高かったら緑
		}
		else if (HPBar_X > 37.2f)//37.2より大きく119未満だったら染まる
		{
			sbHP = sbOrange;
		}
		else
		{
			sbHP = sbRed;
		}
		point[1] = new Point((int)HPBar_X + 74 + 20 + 6, 23 + 50 * CharaNumber);//計算は一度だけ
		point[2] = new Point((int)HPBar_X + 74 + 20 + 3, 28 + 50 * CharaNumber);//計算は一度だけ
		point[3] = new Point(221, 28 + 50 * CharaNumber);//計算は一度だけ
		point[4] = new Point(218, 34 + 50 * CharaNumber);//計算は一度だけ
		// Below 1.5 pixels the polygon collapses to a thin sliver at the left edge, with points 3
		// and 4 folded onto point 5.
		if (HPBar_X < 1.5f)//無理矢理ツジツマ合わせたけどまぁたぶんわかんないでしょ
		{
			point[1] = new Point((int)(HPBar_X * 4) + 75 + 20, 23 + 50 * CharaNumber);//計算は一度だけ
			point[2] = new Point(94, 24 + (int)(HPBar_X * 8) + 50 * CharaNumber);//計算は一度だけ
			point[3] = point[5];//計算は一度だけ
			point[4] = point[5];//計算は一度だけ
		}
		else if (HPBar_X < 124)
		{
			// Below 124, points 2 and 3 fold onto point 1, giving a four-corner bar whose right
			// edge slants from HPBar_X+100 at the top to HPBar_X+94 at the bottom; a length of 100
			// gives 200 and 194.
			point[1] = new Point((int)HPBar_X + 74 + 20 + 6, 23 + 50 * CharaNumber);//計算は一度だけ
			point[2] = point[1];//計算は一度だけ
			point[3] = point[1];//計算は一度だけ
			point[4] = new Point((int)HPBar_X + 74 + 20, 34 + 50 * CharaNumber);//計算は一度だけ
		}
	}

	void Bar(Graphics g, int x, int y, string name, int lv)
	{
		if (HPBar_X < 124)//HPバーをスキマなくする
		{
			g.FillRectangle(sbHP, (int)(HPBar_X) + 74 + x, 34, 1, 1);
		}

		//キャラ名前のところ
		g.DrawImage(Flame_BM, x, y);//枠
									// HPバー描く場所
		g.FillPolygon(sbHP, point, FillMode.Alternate);//バー
													   //文字
		string HP = Chara.Charas[CharaNumber].mHP.ToString();
		string word = "/";
		string MHP = Chara.Charas[CharaNumber].mMHP.ToString();
		string level = "Lv:" + lv;
		// Each string is measured so it can be placed: the name is centred on x+46, HP
		// right-aligned to x+245, the slash centred on x+250, max HP right-aligned to x+286 and
		// the level centred on x+313.
		SizeF sizeName = g.MeasureString(name, f10);
		SizeF sizeHP = g.MeasureString(HP, f10);
		SizeF sizeWord = g.MeasureString(word, f10);
		SizeF sizeMHP = g.MeasureString(MHP, f10);
		SizeF sizeLevel = g.MeasureString(level, f10);
		//キャラ名前
		g.DrawString(name, f10, sbWhite
		, x + 20 + (26 - sizeName.Width / 2)
		, y + (20 - sizeName.Height / 2));
		//現在HP
		g.DrawString(HP, f10, sbWhite
		, x + 208 + 37 - (int)(sizeHP.Width)
		, y + 30 + (11 - (int)(sizeHP.Height) / 2));
		//HP/MHP間の区切り
		g.DrawString(word, f10, sbWhite
		, x + 208 + (42 - sizeWord.Width / 2)
		, y + 30 + (11 - (int)(sizeWord.Height) / 2));
		//最大HP
		g.DrawString(MHP, f10, sbWhite
		, x + 291 - 5 - (int)(sizeMHP.Width)
		, y + 30 + (11 - (int)(sizeMHP.Height) / 2));
		//レベル
		g.DrawString(level, f10, sbWhite
		, x + 293 + (20 - (int)(sizeLevel.Width) / 2)
		, y + 30 + (11 - (int)(sizeLevel.Height) / 2));
	}

	public void draw(Graphics g)
	{
		// Panels start at (20, 10) and stack 50 pixels apart.
		Bar(g, 20, 10 + 50 * CharaNumber, Chara.Charas[CharaNumber].mName, Chara.Charas[CharaNumber].mLv);
	}
}
