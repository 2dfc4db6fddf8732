/*
 * Drives every timed battle animation from one repeated call. Each block advances its own counter
 * while its flag holds and Battle.EndTurn is unset, and fires the matching BattleEvent step when
 * the counter reaches its period. The counters are public so KeyAction can preset them to shift
 * when the first step fires.
 */
using System.Windows.Forms;

class BattleEvent_Management
{
    public static int MarkAnime_Count = 0;
    public static int EnemyAttack_Count = 0;
    public static int EnemyAttack_MoveCount = 0;
    public static int EnemyFlash_Count = 0;
    public static int PlayerAttack_MoveCount = 0;
    public static int PlayerFlash_Count = 0;
    public static int END = 0;

    /// <summary>
    /// A counter reset to 0 is raised to 1 in the same call, so the period equals the compared
    /// value: the marker blinks every 7 calls, the enemy acts every 28, and lunges and flashes step
    /// every 2.
    /// </summary>
    public static void BattleEvents()
    {
        if (BattleEvent.MarkAnime_Flashing && !Battle.EndTurn)
        {
            if (MarkAnime_Count == 7)
            {
                BattleEvent.MarkFlash();        //マーク点滅関数
                MarkAnime_Count = 0;
            }
            MarkAnime_Count++;
        }
        if (!Battle.PlayerTurn && !Battle.EndTurn)
        {
            if (EnemyAttack_Count == 28)
            {
                BattleEvent.EnemyAttack_Attack();       //敵攻撃関数
                EnemyAttack_Count = 0;
            }
            EnemyAttack_Count++;
        }
        if (BattleEvent.EnemyAttackAnime && !Battle.EndTurn)
        {
            if (EnemyAttack_MoveCount == 2)
            {
                BattleEvent.EnemyAttack_Move();       //敵攻撃移動関数
                EnemyAttack_MoveCount = 0;
            }
            EnemyAttack_MoveCount++;
        }
        if (Battle.PlayerAttack && !Battle.EndTurn)
        {
            if (PlayerAttack_MoveCount == 2)
            {
                BattleEvent.PlayerAttack_Move();      //プレイヤー攻撃移動関数
                PlayerAttack_MoveCount = 0;
            }
            PlayerAttack_MoveCount++;
        }
        // The <= 2 test keeps this running at 2 so a pending death can finish; at 3 it idles.
        if (BattleEvent.EnemyFlashNumber <= 2 && !Battle.EndTurn)
        {
            if (EnemyFlash_Count == 2)
            {
                BattleEvent.EnemyFlash_Flash();       //敵点滅関数
                EnemyFlash_Count = 0;
            }
            EnemyFlash_Count++;
        }
        if (BattleEvent.PlayerFlashNumber < 2 && !Battle.EndTurn)
        {
            if (PlayerFlash_Count == 2)
            {
                BattleEvent.PlayerFlash_Flash();      //プレイヤー点滅関数
                PlayerFlash_Count = 0;
            }
            PlayerFlash_Count++;
        }
        // Shows the result screen on the first call, then after 30 more calls (END 0..30) ends the
        // battle and resets END.
        if (BattleEvent.ReturnTitle)
        {
            if (END == 0)
            {
                Program.ResultScene = true;
            }
            if (END == 30)
            {
                BattleEvent.BattleEND();
                END = 0;
            }
            else
            {
                END++;
            }
        }
    }
}
