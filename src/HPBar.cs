/*
 * Draws a battler's HP and MP bars with numbers, as 120-pixel rectangles scaled to the current
 * values. The constructor turns mBarHP and mBarMP into pixels per point. BarHPupdate, called from
 * Character.Enemy_Damage, rebuilds the filled rectangles from new values, and Image_S lets the
 * flash code hide the whole bar.
 */
using System.Drawing;

class HPBar : IDraw
{
    private Rectangle mHPNumberRect;
    private Rectangle mMHPRect;
    private Rectangle mMMPRect;
    private Rectangle mHPRect;
    private Rectangle mMPRect;
    private float BarHP;
    private float BarMP;
    private int MHP, MMP;
    private int HP, MP;
    private int mX, mY;
    private float mBarHP = 120;
    private float mBarMP = 120;

    public int Image_S = 1;

    private SolidBrush sbRed = new SolidBrush(Color.FromArgb(255, 255, 20, 20));
    private SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255, 60, 90, 255));
    private SolidBrush sbGray = new SolidBrush(Color.FromArgb(255, 60, 60, 60));
    private SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255, 0, 230, 0));
    private SolidBrush sbBlack = new SolidBrush(Color.Black);

    private Font f10 = new Font("Yu Gothic UI", 10f);
    private Font f11 = new Font("Yu Gothic UI", 11f);
    private Font f12 = new Font("Yu Gothic UI", 12f);

    public HPBar(int x,int y,int mhp, int hp,int mmp, int mp)
    {
        HP = hp;
        MP = mp;
        MHP = mhp;
        MMP = mmp;
        mX = x;
        mY = y;
        // From here on mBarHP is pixels per HP point: a max of 40 gives 3, so 25 HP draws 75 px;
        // the int cast truncates any fraction.
        mBarHP = mBarHP / MHP;
        mBarMP = mBarMP / MMP;
        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;
        mHPNumberRect = new Rectangle(mX, mY - 23, 120, 30);
        mMHPRect = new Rectangle(mX, mY, 120, 10);
        mMMPRect = new Rectangle(mX, mY + 11, 120, 4);
        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);
    }
    /// <summary>
    /// Only the filled rectangles change; the maxima and scale stay as the constructor set them.
    /// </summary>
    public void BarHPupdate(int hp, int mp)
    {
        HP = hp;
        MP = mp;
        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);
        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene && Image_S == 1)
        {
            g.DrawString("HP", f12, sbBlack, mX, mY - 33);
            g.DrawString("MP", f10, sbBlack, mX + 1, mY - 18);
            // Drawing order matters: the black frame and red/gray backgrounds go first, then the
            // green and blue fills on top, so lost HP shows as red.
            g.FillRectangle(sbBlack, mX - 1, mY - 1, 122, 17);
            g.FillRectangle(sbBlack, mX, mY + 10, 120, 1);
            g.FillRectangle(sbRed, mMHPRect);
            g.FillRectangle(sbGray, mMMPRect);
            g.FillRectangle(sbGreen, mHPRect);
            g.FillRectangle(sbBlue, mMPRect);
            g.DrawString(HP.ToString() + "/" + MHP.ToString(), f12, sbBlack, mX + 30, mY - 33);
            g.DrawString(MP.ToString(), f10, sbBlack, mX + 30, mY - 18);
        }
    }
}
