/*
 * Holds one battler's stats, screen position and sprite drawing. Enemies take hits through Damage,
 * which charges that enemy's MP by 15, refreshes every HP bar, and arms the explosion of any enemy
 * whose MP is full. BattleEvent.EnemyAttack_AttackProgram later consumes that flag. The flash code
 * hides a sprite by setting Image_S, not by skipping draw.
 */
using System.Drawing;

class Character : IDraw
{
    public int mMHP = 100;
    public int mMMP = 100;
    public string mName;
    public int mResImgNum;
    public int mLV;
    public int mHP;
    public int mMP;
    public int mAtk;
    public int State = 0;
    public int DefenseTurn = 0;
    public bool mDefense = false;
    public bool mExplosion = false;
    public bool mExplosionImage = false;
    public bool Enemy;
    public int X;
    public int Y;
    public int off_X;
    public int off_Y;
    public int Image_S = 1;     //1で描画、0で非描画

    Bitmap BM = new Bitmap("explosion_0.png");

    Bitmap[] Chara_BM = new Bitmap[]{new Bitmap("enemy_0.png"), new Bitmap("enemy_1.png"), new Bitmap("player_0.png"), new Bitmap("BattleChara01.png") };

    public Character(string name, int imgnum, int lv, int mhp, int mmp, int matk, int x, int y, int off_x, int off_y, bool enemy)
    {
           mName = name;
           mResImgNum = imgnum;
           mLV = lv;
           mHP = mMHP = mhp;
           mMP = mMMP = mmp;
           mAtk = matk;
           X = x;
           Y = y;
           off_X = off_x;
           off_Y = off_y;
           Enemy = enemy;
        // Enemies start with 0 MP; it charges as they are hit and arms the explosion once full.
        if(Enemy)
        {
            mMP = 0;
        }
    }

    /// <summary>
    /// Only enemies react, playing the hit sound and losing HP; for a non-enemy the call changes
    /// nothing.
    /// </summary>
    public void Damage(int _damage)
    {
        if (Enemy)
        {
            Program.EnemyDamageMP.PlayMP();
            Enemy_Damage(_damage);
        }
    }

    private void Enemy_Damage(int _damage)
    {
        mHP = mHP - _damage;
        // HP is clamped at 0. The win check requires every enemy to be at 0, and then
        // BattleEvent.ReturnTitle starts the result countdown.
        if(mHP <= 0)
        {
            mHP = 0;
            bool EnemyEnd = true;
            for(int i = 0; i < Battle.mEnemy.Length; i++)
            {
                if(Battle.mEnemy[i].mHP > 0)
                {
                    EnemyEnd = false;
                }
            }
            if(EnemyEnd)
            {
                Result.Win = true;
                BattleEvent.ReturnTitle = true;
            }
        }
        // Example: mMMP 100 and mMP 90 → 105 → clamped to 100, which the loop below turns into an
        // armed explosion and 0 MP.
        if (mMP < mMMP)
        {
            mMP = mMP + 15;
            if (mMP > mMMP)
            {
                mMP = mMMP;
            }
        }
        Battle.mHPBar[0].BarHPupdate(Chara.Charas[0].mHP, Chara.Charas[0].mMP);
        for (int i = 0; i < Battle.mEnemy.Length; i++)
        {
            Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
            // Any enemy at full MP is armed here, not only the one hit, and its MP resets so the
            // bar empties.
            if (Battle.mEnemy[i].mMP == Battle.mEnemy[i].mMMP)
            {
                Battle.mEnemy[i].mExplosion = true;
                Battle.mEnemy[i].mMP = 0;
            }
        }
    }

    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            // Image_S 0 scales width and height to zero, which is how flashing hides the sprite.
            g.DrawImage(Chara_BM[mResImgNum], X, Y, off_X * Image_S, off_Y * Image_S);
            if (mExplosionImage)
            {
                g.DrawImage(BM, X - 500, Y - 200, 800, 700);
            }
        }
    }
}
