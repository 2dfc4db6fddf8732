/*
 * Draws the battle's command window, action window and enemy names, plus the skill and enemy
 * selection overlays. Its static flags and marker strings are menu state shared with KeyAction,
 * which changes them, and with BattleEvent.MarkFlash, which blinks the markers. The instance
 * fields live on Battle.mMessageLog. Each draw also rebuilds enemyidx, the list of living enemies
 * that KeyAction uses to turn a cursor position into a target.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

class MessageLog : IDraw
{
    public static bool mSkillChoice = false;         //スキル選択
    public static bool mEnemyChoice = false;         //敵選択
    /// <summary>
    /// The command under the cursor, moved one step at a time by KeyAction in the same order as the
    /// labels below.
    /// </summary>
    public static bool mAttack = true;
    public static bool mSkill = false;
    public static bool mDefense = false;
    public static bool mEscape = false;
    /// <summary>
    /// Y of the command cursor: 380 for the first command, plus 30 per row.
    /// </summary>
    public static int mMark_Y = 380;
    public static string mMark = "▶";       //選択状態
    /// <summary>
    /// Cursor position in the skill list; -1 means a plain attack, and Length means the cancel row.
    /// </summary>
    public int mSkillIdx = 0;
    public int mEnemyIdx = 0;
    public static string mMark_SkillChoice = "▶";
    public static string mMark_EnemyChoice = "▶";

    private static string[] sCommand =
    {
        "　通常攻撃",
        "　スキル",
        "　防御",
        "　逃げる"
    };
    public List<int> enemyidx = new List<int>();
    public int mMark_SkillChoice_Y = 293;
    public int mMark_EnemyChoice_Y = 380;
    private SolidBrush sb = new SolidBrush(Color.Black);
    private SolidBrush sbWhite = new SolidBrush(Color.White);
    private Pen p = new Pen(Color.White, 4.0f);

    private Font[] f = new Font[2] {
        new Font("Yu Gothic UI", 14f),
        new Font("Yu Gothic UI", 18f)
    };

    public MessageLog() {
        p.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
    }

    private void drawWindow(Graphics g, int x, int y, int width, int height) {
        g.FillRectangle(sb, x, y, width, height);
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
    }

    private void drawWindow(Graphics g,int x, int y, int width, int height, string[] cmd) {
        drawWindow(g, x, y, width, height);
        for (int i = 0; i < cmd.Length; i++) {
            g.DrawString(cmd[i], f[1], sbWhite, x + 20, y + 10 + i * 30);
        }
    }

    public void draw(Graphics g) {
        if (!Program.TitleScene)
        {
            drawWindow(g, 50, Program.HEIGHT - 210, 205, 200, sCommand);    //コマンドウィンドウ
            drawWindow(g, 260, Program.HEIGHT - 210, 590, 200);             //行動ウィンドウ
            g.DrawString(mMark, f[0], sbWhite, 70, mMark_Y);            //メッセージログ左の記号

            // enemyidx is rebuilt every frame from enemies with HP above 0, so dead enemies drop
            // out of both the drawn list and the targets KeyAction can pick.
            for(int i = enemyidx.Count - 1; i >= 0; i--)
            {
                enemyidx.Remove(enemyidx[i]);
            }
            for(int i = 0; i < Battle.mEnemy.Length; i++)
            {
                if(Battle.mEnemy[i].mHP > 0)
                {
                    enemyidx.Add(i);
                }
            }

            for (int i = 0; i < enemyidx.Count; i++)
            {
                g.DrawString(Battle.mEnemy[enemyidx[i]].mName, f[1], sbWhite, 320, i * 30 + Program.HEIGHT - 200);        //エネミーの名前
                g.DrawString("Lv." + Battle.mEnemy[enemyidx[i]].mLV, f[1], sbWhite, 520, i * 30 + Program.HEIGHT - 200);
            }
            // Skill rows start at y 290 in 30 px steps, matching the cursor's 293 + 30 × index;
            // the cancel row follows the last skill.
            if (mSkillChoice && !mEnemyChoice)
            {
                drawWindow(g, 220, 280, 420, 210);
                g.DrawString(mMark_SkillChoice, f[0], sbWhite, 240, mMark_SkillChoice_Y);
                for(int i = 0; i < SkillList.SkillNumberList.Length; i++)
                {
                    g.DrawString("　" + SkillList.SkillNumberList[i].Name, f[1], sbWhite, 240, i * 30 + 290);
                    if (SkillList.SkillNumberList[i].All)
                    {
                        g.DrawString("（全）", f[0], sbWhite, 490, i * 30 + 295);
                    }
                    else
                    {
                        g.DrawString("（単）", f[0], sbWhite, 490, i * 30 + 295);
                    }
                    string s1 = SkillList.SkillNumberList[i].PullMP.ToString() + "/" + Chara.Charas[0].mMP.ToString();
                    SizeF size = g.MeasureString(s1, f[0]);
                    // Right-aligns the cost/current MP text at x 620 using its measured width.
                    g.DrawString(s1, f[0], sbWhite, (620 - size.Width), i * 30 + 295);
                }
                g.DrawString("　やめる", f[1], sbWhite, 240, SkillList.SkillNumberList.Length * 30 + 290);
            }
            if (mEnemyChoice)
            {
                g.DrawString(mMark_EnemyChoice, f[0], sbWhite, 290, mMark_EnemyChoice_Y);
            }
        }
    }
}
