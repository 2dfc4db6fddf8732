using System;
using System.IO;
using System.Windows.Forms;

class EnemyGenerate
{
    private string data1_1;
    private int data2_1, data2_2, data2_3;
    private int data3_1, data3_2, data3_3, data3_4;

    private Random r = new Random();

    public EnemyGenerate(int idx)
    {
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];
        for (int i = 0; i < idx; i++)
        {
            Generate(i);
            ResultEvent.GetExp = ResultEvent.GetExp + data3_4;
        }
    }

    private void Generate(int i)
    {
        int n = r.Next(0, 2) + 1;   //エネミー生成
        int lv = r.Next(0, 4) + 1;

        string EnemyListFileName = "エネミーリスト.txt";
        using (BinaryReader br = new BinaryReader(new FileStream(EnemyListFileName, FileMode.Open)))
        {
            for (int j = 0; j < n; j++)
            {
                data1_1 = br.ReadString();
            }
        }

        string read_EnemyList_to_FileName = data1_1 + ".txt";
        using (BinaryReader br = new BinaryReader(new FileStream(read_EnemyList_to_FileName, FileMode.Open)))
        {
            data2_1 = br.ReadInt32();
            data2_2 = br.ReadInt32();
            data2_3 = br.ReadInt32();
        }

        string read_StatusData_to_FileName = data1_1 + "_ステータス.txt";
        using (BinaryReader br = new BinaryReader(new FileStream(read_StatusData_to_FileName, FileMode.Open)))
        {
            for (int j = 0; j < lv; j++)
            {
                data3_1 = br.ReadInt32();
                data3_2 = br.ReadInt32();
                data3_3 = br.ReadInt32();
                data3_4 = br.ReadInt32();
            }
        }

        if (Battle.mEnemy.Length == 1)
        {
            Battle.mEnemy[0] = new Character(data1_1, data2_1, lv, data3_1, data3_2, data3_3, 615, 65, data2_2, data2_3, true);
            Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP, Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
        }
        else
        {
            Battle.mEnemy[i] = new Character(data1_1, data2_1, lv, data3_1, data3_2, data3_3, i * 150 + 465, 65, data2_2, data2_3, true);
            Battle.mHPBar[i + 1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP, Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
        }
    }
}
