/*
 * Draws the in-map menu: a command list with a cursor, a status panel for the first character, and
 * one overlay picked by which ComList entry has Choose set. Callers move ComIdx and set those
 * flags. draw only reads them, except that choosing the last command switches back to the title
 * scene as a side effect of drawing.
 */
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

class MenuCommand : IDraw
{
    SolidBrush sbBlack = new SolidBrush(Color.Black);
    SolidBrush sbWhite = new SolidBrush(Color.White);
    SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255, 120, 200, 50));
    SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255, 100, 100, 200));
    /// <summary>
    /// Cursor row in the command window; each row is 25 px, so ComIdx 2 puts ComMark at y + 65.
    /// </summary>
    public int ComIdx = 0;
    public string ComMark = "▶";
    Pen p = new Pen(Color.White, 4);
    Font f12 = new Font("Yu Gothic UI", 12);
    Font f16 = new Font("Yu Gothic UI", 16);
    Font f20 = new Font("Yu Gothic UI", 20);
    public CommandList[] ComList =
    {
        new CommandList("取得済みスキル一覧",false),
        new CommandList("操作方法",false),
        new CommandList("タイトルに戻る",false)
    };
    /// <summary>
    /// Choose true marks a key whose description takes two rows in OperationRight, so its label is
    /// drawn between those rows.
    /// </summary>
    public CommandList[] OperationLeft =
    {
        new CommandList("↑",true),
        new CommandList("→",false),
        new CommandList("↓",true),
        new CommandList("←",false),
        new CommandList("Z",false),
        new CommandList("Shift",false),
    };
    /// <summary>
    /// Choose true marks the first of a key's two lines, which advances 30 px to its second line
    /// instead of 40.
    /// </summary>
    public CommandList[] OperationRight =
    {
        new CommandList("マップ上のキャラを上に動かします",true),
        new CommandList("コマンドの上下移動にも使用します",false),
        new CommandList("マップ上のキャラを右に動かします",false),
        new CommandList("マップ上のキャラを下に動かします",true),
        new CommandList("コマンドの上下移動にも使用します",false),
        new CommandList("マップ上のキャラを左に動かします",false),
        new CommandList("メニューを開いたり閉じたりします",false),
        new CommandList("キャラの移動速度を変更できます",false),
    };
    public MenuCommand()
    {
        p.LineJoin = LineJoin.Round;
        Icon_BM = new Bitmap("charaIcon.png");
        // Copies each skill's All flag into Choose, which draw shows as （全） when true and （単） when
        // false.
        GetSkillList = new CommandList[SkillList.SkillNumberList.Length];
        for (int i = 0; i < GetSkillList.Length; i++)
        {
            GetSkillList[i] = new CommandList(SkillList.SkillNumberList[i].Name, SkillList.SkillNumberList[i].All);
        }
    }
    Bitmap Icon_BM;
    /// <summary>
    /// The white frame is inset 5 px on every side, so a 250-wide window gets a 240-wide frame.
    /// </summary>
    void drawWindow(Graphics g, int x, int y, int width, int height)
    {
        g.FillRectangle(sbBlack, x, y, width, height);
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
    }
    void drawWindow(Graphics g, int x, int y, int width, int height, CommandList[] comlist)
    {
        g.FillRectangle(sbBlack, x, y, width, height);
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
        // The 12 pt marker sits 5 px lower than the 16 pt words so the two line up.
        g.DrawString(ComMark, f12, sbWhite, x + 10, ComIdx * 25 + y + 15);
        for (int i = 0; i < comlist.Length; i++)
        {
            g.DrawString(comlist[i].Word, f16, sbWhite, x + 10 + 20, i * 25 + y + 10);
        }
    }
    public CommandList[] GetSkillList;
    public void draw(Graphics g)
    {
        //コマンド
        drawWindow(g, 75, 30, 250, 550, ComList);
        //詳細ウィンドウ
        drawWindow(g, 335, 30, 500, 550);
        //アイコン
        for (int i = 0; i < 4; i++)
        {
            g.DrawImage(Icon_BM, 355, 47 + i * 130);
        }
        g.DrawString("Player", f20, sbWhite, 480, 40);
        g.DrawString("Lv: 1", f16, sbWhite, 480, 75);
        g.FillRectangle(sbGreen, 485, 125, 330, 25);
        g.FillRectangle(sbBlue, 485, 150, 330, 20);
        // Centres the HP text on the bar by subtracting half its measured height from 12 px below
        // the bar top.
        var szHP = g.MeasureString(Chara.Charas[0].mHP.ToString() + " / " + Chara.Charas[0].mMHP.ToString(), f12);
        var szMP = g.MeasureString("100" + " / " + "100", f12);
        g.DrawString(Chara.Charas[0].mHP.ToString() + " / " + Chara.Charas[0].mMHP.ToString(), f12,
            sbWhite, 700, 125 + 12 - szHP.Height / 2);
        g.DrawString("100" + " / " + "100", f12, sbWhite, 700, 150 + 12 - szMP.Height / 2);

        // Only one overlay is drawn per call, and the skill list wins if several flags are set.
        if (ComList[0].Choose)
        {
            drawWindow(g, 175, 100, 550, 400);
            for (int i = 0; i < GetSkillList.Length; i++)
            {
                g.DrawString(GetSkillList[i].Word, f16, sbWhite, 195, 120 + i * 25);
                if (GetSkillList[i].Choose)
                {
                    g.DrawString("（全）", f16, sbWhite, 400, 120 + i * 25);
                }
                else
                {
                    g.DrawString("（単）", f16, sbWhite, 400, 120 + i * 25);
                }
            }
        }
        else if (ComList[1].Choose)
        {
            drawWindow(g, 250, 140, 400, 320);
            int yy = 20;
            for (int i = 0; i < OperationLeft.Length; i++)
            {
                if (!OperationLeft[i].Choose)
                {
                    g.DrawString(OperationLeft[i].Word, f16, sbWhite, 270, 135 + yy);
                    yy += 40;
                }
                else
                {
                    yy += 15;
                    g.DrawString(OperationLeft[i].Word, f16, sbWhite, 270, 135 + yy);
                    yy += 55;
                }
            }
            yy = 20;
            for (int i = 0; i < OperationRight.Length; i++)
            {
                g.DrawString(OperationRight[i].Word, f16, sbWhite, 325, 135 + yy);
                if (!OperationRight[i].Choose)
                {
                    yy += 40;
                }
                else
                {
                    yy += 30;
                }
            }
        }
        else if (ComList[ComList.Length - 1].Choose)
        {
            // Clears its own Choose so the scene switch runs once, and resets ComIdx so the cursor
            // starts at the top next time.
            ComIdx = 0;
            Program.MapMenuScene = false;
            Program.MapScene = false;
            Program.MapMP[Map.MapIdx].StopMP();
            Program.TitleMP.RoopPlayMP();
            Program.TitleScene = true;
            ComList[2].Choose = false;
        }
    }
}
