/*
 * Builds a battle's enemies. It allocates Battle.mEnemy and Battle.mHPBar, with bar slot 0 left
 * for the player. For each enemy it picks a random type and level and reads that enemy's data from
 * binary files. Each enemy's experience is added to ResultEvent.GetExp after its Generate call,
 * which leaves that enemy's values in the shared fields.
 */
using System;
using System.IO;
using System.Windows.Forms;

class EnemyGenerate
{
    private string name;
    private int imgnum, off_x, off_y;
    private int mhp, mmp, matk, exp;

    private Random r = new Random();

    public EnemyGenerate(int idx)
    {
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < idx; i++)
        {
            Generate(i);
            ResultEvent.GetExp = ResultEvent.GetExp + exp;
        }
    }

    private void Generate(int i)
    {
        // n is 1 or 2 and lv is 1 to 4. The loops below read n names and lv stat rows and keep the
        // last one read, so these act as 1-based record indexes.
        int n = r.Next(0, 2) + 1;   //エネミー生成
        int lv = r.Next(0, 4) + 1;

        string EnemyListFileName = "エネミーリスト.txt";
        using (BinaryReader br = new BinaryReader(new FileStream(EnemyListFileName, FileMode.Open)))
        {
            for (int j = 0; j < n; j++)
            {
                name = br.ReadString();
            }
        }

        string read_EnemyList_to_FileName = name + ".txt";
        // The per-type file gives the index into Character's bitmap array, then the drawn width
        // and height.
        using (BinaryReader br = new BinaryReader(new FileStream(read_EnemyList_to_FileName, FileMode.Open)))
        {
            imgnum = br.ReadInt32();
            off_x = br.ReadInt32();
            off_y = br.ReadInt32();
        }

        string read_StatusData_to_FileName = name + "_ステータス.txt";
        // Each level is a row of four Int32s: max HP, max MP, attack, experience; lv 3 keeps the
        // third row.
        using (BinaryReader br = new BinaryReader(new FileStream(read_StatusData_to_FileName, FileMode.Open)))
        {
            for (int j = 0; j < lv; j++)
            {
                mhp = br.ReadInt32();
                mmp = br.ReadInt32();
                matk = br.ReadInt32();
                exp = br.ReadInt32();
            }
        }

        // A lone enemy sits at x 615; otherwise enemies step right 150 px from 465 (465, 615,
        // 765…), each with its HP bar 15 px above.
        if (Battle.mEnemy.Length == 1)
        {
            Battle.mEnemy[0] = new Character(name, imgnum, lv, mhp, mmp, matk, 615, 65, off_x, off_y, true);
            Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
        }
        else
        {
            Battle.mEnemy[i] = new Character(name, imgnum, lv, mhp, mmp, matk, i * 150 + 465, 65, off_x, off_y, true);
            Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
        }
    }
}
