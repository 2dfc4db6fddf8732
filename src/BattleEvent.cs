/*
 * Holds the shared battle animation state and the step functions that BattleEvent_Management calls
 * on its timers. These steps blink the menu marker, run the enemy's attack and lunge, run the
 * player's lunge, flash the enemies and the player when hit, and leave the battle. KeyAction and
 * Character also read and reset these static flags and counters, so each step runs only while its
 * flag or counter allows it. For example, damageEnemy sets EnemyFlashNumber to 0 to start an enemy
 * flash, and PlayerFlash_Flash hands the turn back once its count reaches 2.
 */
using System;
class BattleEvent
{
    /// <summary>
    /// Shared generator for the enemy's damage rolls.
    /// </summary>
    public static Random r = new Random();
    public static bool MarkAnime_Flashing = true;       //マーク点滅のフラグ
    public static bool PlayerAttackAnime = false;       //プレイヤーの攻撃アニメーション
    public static bool PlayerFlashAnime = false;        //プレイヤーの点滅フラグ
    public static bool EnemyAttackAnime = false;        //敵の攻撃アニメーション
    public static bool EnemyFlashAnime = false;         //敵の点滅フラグ
    public static bool ReturnTitle = false;
    /// <summary>
    /// Set by EnemyFlash_Flash when a flashed enemy has 0 HP; it keeps the flash running one step
    /// past count 2 and is cleared after the death sound plays.
    /// </summary>
    public static bool death = false;

    /// <summary>
    /// Flash steps done for the current hit: below 2 the flash runs, 2 means done unless a death is
    /// pending, and 3 is the idle value, which BattleEvents skips because it only calls at 2 or
    /// less.
    /// </summary>
    public static int EnemyFlashNumber = 3;         //点滅時にいくつかまで出力するか
    /// <summary>
    /// Starts at 3 so no player flash runs; BattleEvents only calls PlayerFlash_Flash while this is
    /// below 2.
    /// </summary>
    public static int PlayerFlashNumber = 3;        //点滅時にいくつかまで出力するか

    public static string MarkAnime_Mark = "▶";          //マーク描画変数

    /// <summary>
    /// Toggles the marker between the arrow and an empty string, then writes it only to the marker
    /// of the open menu: the command menu, the skill list, or the enemy list (enemy choice wins
    /// when both flags are set).
    /// </summary>
    public static void MarkFlash()
    {
        if(MarkAnime_Mark == "▶")
        {
            MarkAnime_Mark = "";
        }
        else
        {
            MarkAnime_Mark = "▶";
        }
        if(!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            MessageLog.mMark = MarkAnime_Mark;
        }
        else if(MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            MessageLog.mMark_SkillChoice = MarkAnime_Mark;
        }
        else if (MessageLog.mEnemyChoice)
        {
            MessageLog.mMark_EnemyChoice = MarkAnime_Mark;
        }
    }

    /// <summary>
    /// Runs one enemy action. Only the enemy at KeyAction.EnemyArrayNumber acts; if it is already
    /// dead, the turn goes straight back to the player. If the player's HP is 0 afterwards,
    /// Battle.EndTurn is set.
    /// </summary>
    public static void EnemyAttack_Attack()
    {
        if(Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP > 0)
        {
            EnemyAttack_AttackProgram();
        }
        else
        {
            Battle.PlayerTurn = true;
            MarkAnime_Flashing = true;
        }

        if(Chara.Charas[0].mHP == 0)
        {
            Battle.EndTurn = true;
        }
    }

    public static void EnemyAttack_AttackProgram()
    {
        int damage;
        if (!Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
        {
            EnemyAttack_Move();
            // r.Next(-3, 5) yields -3..4, so half the rolls (-3..0) deal nothing; a roll of 2 with
            // mAtk 10 deals 12.
            damage = r.Next(-3, 5);
            if (damage > 0)
            {
                damage += Battle.mEnemy[KeyAction.EnemyArrayNumber].mAtk;
            }
            else
            {
                damage = 0;
            }
        }
        else
        {
            // An armed enemy (mExplosion is set when its MP fills in Character.Enemy_Damage) skips
            // the lunge and deals a fixed 500. The flag is consumed here, and the explosion image
            // stays shown until PlayerFlash_Flash clears it on enemy 0.
            Program.ExplosionMP.PlayMP();
            damage = 500;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion = false;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = true;
        }
        Chara.Charas[0].Damage(damage);
    }

    /// <summary>
    /// The first call lunges the enemy 80 px left and 30 px down. While EnemyAttackAnime stays set,
    /// BattleEvents calls this again two calls later to move it back by the same offsets, restoring
    /// its position.
    /// </summary>
    public static void EnemyAttack_Move()
    {
        if (!EnemyAttackAnime && !Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X = Battle.mEnemy[KeyAction.EnemyArrayNumber].X - 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y = Battle.mEnemy[KeyAction.EnemyArrayNumber].Y + 30;
            EnemyAttackAnime = true;
        }
        else if (EnemyAttackAnime)
        {
            Battle.mEnemy[KeyAction.EnemyArrayNumber].X = Battle.mEnemy[KeyAction.EnemyArrayNumber].X + 80;
            Battle.mEnemy[KeyAction.EnemyArrayNumber].Y = Battle.mEnemy[KeyAction.EnemyArrayNumber].Y - 30;
            EnemyAttackAnime = false;
        }
    }

    /// <summary>
    /// Same two-step lunge for the player sprite, mirrored right and up. The return step also
    /// clears Battle.PlayerAttack so BattleEvents stops calling it.
    /// </summary>
    public static void PlayerAttack_Move()
    {
        if (!PlayerAttackAnime)
        {
            Chara.Charas[0].mBattleX = Chara.Charas[0].mBattleX + 80;
            Chara.Charas[0].mBattleY = Chara.Charas[0].mBattleY - 30;
            PlayerAttackAnime = true;
        }
        else if (PlayerAttackAnime)
        {
            Chara.Charas[0].mBattleX = Chara.Charas[0].mBattleX - 80;
            Chara.Charas[0].mBattleY = Chara.Charas[0].mBattleY + 30;
            Battle.PlayerAttack = false;
            PlayerAttackAnime = false;
        }
    }

    /// <summary>
    /// Each call toggles the hit enemies between hidden and shown, and each show step counts one
    /// flash, so starting from 0, two hide/show pairs bring EnemyFlashNumber to 2. At 2 it keeps
    /// running only if an enemy died: the next call hides the dead enemies and their HP bars,
    /// raises the count to 3 and plays the death sound.
    /// </summary>
    public static void EnemyFlash_Flash()
    {
        if (EnemyFlashNumber < 2 || death)
        {
            int visible;
            if (EnemyFlashAnime)
            {
                EnemyFlashAnime = false;
                visible = 1;
            }
            else
            {
                EnemyFlashAnime = true;
                visible = 0;
            }
            // All-target skills flash every index in DamageEnemyArrayNumber; at count 2 only those
            // with 0 HP are changed, so survivors stay visible.
            if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
            {
                for (int i = 0; i < KeyAction.DamageEnemyArrayNumber.Count; i++)
                {
                    if (EnemyFlashNumber < 2 || Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0)
                    {
                        Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].Image_S = visible;
                        if (EnemyFlashNumber == 2)
                        {
                            // HP bar slots are offset by one because mHPBar[0] is the player's
                            // bar.
                            Battle.mHPBar[KeyAction.DamageEnemyArrayNumber[i] + 1].Image_S = visible;
                        }
                        if (Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0)
                        {
                            death = true;
                        }
                    }
                }
            }
            else
            {
                Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = visible;
                if (EnemyFlashNumber == 2)
                {
                    Battle.mHPBar[KeyAction.EnemyArrayNumber + 1].Image_S = visible;
                }
                if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP == 0)
                {
                    death = true;
                }
            }
            // Example with one dying enemy: the count goes 0→1→2 over four calls, then the fifth
            // call hides the sprite and bar with death set, the count goes 2→3, and the sound
            // plays.
            if (visible == 1 || (death && EnemyFlashNumber == 2))
            {
                EnemyFlashNumber++;
            }
            if(death && EnemyFlashNumber == 3)
            {
                Program.DeathMP.PlayMP();
                EnemyFlashAnime = false;
                death = false;
            }
        }
    }

    /// <summary>
    /// Blinks the player sprite through mBattle_S. Starting from 0, two hide/show pairs reach 2,
    /// which returns control to the player, hides enemy 0's explosion image and restarts the marker
    /// blink.
    /// </summary>
    public static void PlayerFlash_Flash()
    {
        if (!PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Chara.Charas[0].mBattle_S = 0;
            PlayerFlashAnime = true;
        }
        else if(PlayerFlashAnime && PlayerFlashNumber < 2)
        {
            Chara.Charas[0].mBattle_S = 1;
            PlayerFlashAnime = false;
            PlayerFlashNumber++;
            if(PlayerFlashNumber == 2)
            {
                Battle.PlayerTurn = true;
                Battle.mEnemy[0].mExplosionImage = false;
                MarkAnime_Flashing = true;
            }
        }
    }

    /// <summary>
    /// Stops the battle music and leaves the battle scene; clearing EndTurn and ReturnTitle leaves
    /// these flags unset for the next battle.
    /// </summary>
    public static void BattleEND()
    {
        Program.BattleMP.StopMP();
        Battle.EndTurn = false;
        Program.BattleScene = false;
        Program.BattleDrawing = true;
        ReturnTitle = false;
    }
}
