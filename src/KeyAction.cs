/*
 * Handles menu input during battle. UpAct and DownAct move the selection through the command menu,
 * the skill list or the enemy list, depending on the MessageLog flags, and EnterAct confirms it.
 * Confirming an attack or skill runs damageEnemy, which applies damage, spends MP and sets the
 * shared flags and counters. BattleEvent_Management then plays the player lunge, the enemy flash
 * and the enemy turn. EnemyArrayNumber and DamageEnemyArrayNumber store the targets that those
 * animations and the enemy's counterattack read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

class KeyAction
{
    // Program.mDownKeyの添字(Program.OnKeyDownの順)
    public enum Key
    {
        Ace = 0,    // Return
        Up = 1,
        Left = 2,
        Down = 3,
        Right = 4,
        Spe = 5,    // Space
        Ctel = 6    // Shift
    }

    /// <summary>
    /// Index into Battle.mEnemy of the last single target; it also picks which enemy attacks back
    /// in BattleEvent.EnemyAttack_Attack.
    /// </summary>
    public static int EnemyArrayNumber = 0;

    private Random r = new Random();

    /// <summary>
    /// Enemies hit by the last all-target skill, read by EnemyFlash_Flash.
    /// </summary>
    public static List<int> DamageEnemyArrayNumber = new List<int>();

    /// <summary>
    /// mSkillIdx -1 marks a plain attack: damage is mAtk with no MP cost, and the index is then set
    /// to 0 so later SkillNumberList lookups treat it as the first, single-target skill.
    /// </summary>
    private void damageEnemy()
    {
        float damage;
        int m;
        if(Battle.mMessageLog.mSkillIdx == -1)
        {
            damage = Chara.Charas[0].mAtk;
            m = 0;
            Battle.mMessageLog.mSkillIdx = 0;
        }
        else
        {
            // Damage is Rate times attack, truncated when passed on: Rate 1.5 with mAtk 10 gives
            // 15.
            damage = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].Rate * Chara.Charas[0].mAtk;
            m = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].PullMP;
        }
        // The last two skills use their own voice; anything else plays a random attack voice.
        if (Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length - 1 || Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length - 2)
        {
            Program.BattleMysteryVoiceMP.PlayMP();
        }
        else
        {
            int i = r.Next(0, Program.BattleAttackVoiceMP.Length);
            Program.BattleAttackVoiceMP[i].PlayMP();
        }
        // enemyidx holds the living enemies' indexes as rebuilt on the last MessageLog.draw, so
        // mEnemyIdx is a position in that list, not in mEnemy.
        EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
        Chara.Charas[0].mMP -= m;

        if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
        {
            // The list is emptied from the end, then refilled with every living enemy, and each
            // takes the same damage.
            int count = DamageEnemyArrayNumber.Count;
            for (; count > 0; count--)
            {
                DamageEnemyArrayNumber.Remove(DamageEnemyArrayNumber[count - 1]);
            }
            for (count = 0; count < Battle.mMessageLog.enemyidx.Count; count++)
            {
                DamageEnemyArrayNumber.Add(Battle.mMessageLog.enemyidx[count]);
                Console.WriteLine("Chara.Charas[ 0 ].mAtk " + Chara.Charas[0].mAtk + "SkillList.オールジャキン " + SkillList.SkillNumberList[3].Rate);
                Battle.mEnemy[Battle.mMessageLog.enemyidx[count]].Damage((int)damage);
            }
        }
        else
        {
            Battle.mEnemy[EnemyArrayNumber].Damage((int)damage);
        }
        // Hands control to the animations: PlayerAttack starts the lunge, EnemyFlashNumber 0
        // starts the flash, and PlayerTurn false lets the enemy timer run. With
        // PlayerAttack_MoveCount 1 the lunge goes out on the second BattleEvents call and returns
        // on the fourth; EnemyFlash_Count -1 puts the first flash step on that fourth call too.
        Battle.PlayerTurn = false;
        Battle.PlayerAttack = true;
        BattleEvent.MarkAnime_Flashing = false;
        BattleEvent.EnemyFlashNumber = 0;
        BattleEvent_Management.PlayerAttack_MoveCount = 1;
        BattleEvent_Management.EnemyFlash_Count = -1;
        MessageLog.mEnemyChoice = false;
        MessageLog.mSkillChoice = false;
    }

    /// <summary>
    /// Confirm key; it acts on the innermost open menu first: the enemy list, then the skill list,
    /// then the command menu.
    /// </summary>
    public void EnterAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if(Battle.mMessageLog.mSkillIdx == -1)
            {
                damageEnemy();
            }
            else
            {
                damageEnemy();
            }
            // Returns the command cursor to the top entry after an attack.
            MessageLog.mMark_Y = 380;
            Battle.mMessageLog.mMark_EnemyChoice_Y = 380;
            MessageLog.mAttack = true;
            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if (MessageLog.mSkillChoice)
        {
            // A skill is used only when the cursor is on it and the player has at least its MP
            // cost; with too little MP nothing changes and the list stays open. Index Length is
            // the cancel row drawn after the skills, which closes the list.
            for (int idx = 0; idx < SkillList.SkillNumberList.Length; idx++)
            {
                if (Battle.mMessageLog.mSkillIdx == idx && Chara.Charas[0].mMP >= SkillList.SkillNumberList[idx].PullMP)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    // All-target skills fire at once; single-target ones open the enemy list
                    // first.
                    if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
                    {
                        damageEnemy();
                        MessageLog.mSkill = false;
                        MessageLog.mAttack = true;
                        MessageLog.mMark_Y = 380;
                    }
                    else
                    {
                        MessageLog.mEnemyChoice = true;
                    }
                }
                else if (Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length)
                {
                    MessageLog.mSkillChoice = false;
                }
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)
            {
                MessageLog.mEnemyChoice = true;
                Battle.mMessageLog.mEnemyIdx = 0;
                // -1 tells damageEnemy that this is a plain attack.
                Battle.mMessageLog.mSkillIdx = -1;
            }
            else if (MessageLog.mSkill)
            {
                Battle.mMessageLog.mMark_SkillChoice_Y = 293;
                MessageLog.mSkillChoice = true;
                Battle.mMessageLog.mSkillIdx = 0;
            }
            else if (MessageLog.mDefense)
            {
                // If the enemy that would counterattack is dead, retarget to the first living one;
                // otherwise EnemyAttack_Attack would pass the turn back without an attack.
                if (Battle.mEnemy[EnemyArrayNumber].mHP == 0)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
                }
                MessageLog.mMark_Y = 380;
                MessageLog.mDefense = false;
                MessageLog.mAttack = true;
                Chara.Charas[0].mDefense = true;
                BattleEvent.MarkAnime_Flashing = false;
                Battle.PlayerTurn = false;
            }
            else if (MessageLog.mEscape)
            {
                Program.EscapeMP.PlayMP();
                Result.Escape = true;
                BattleEvent.ReturnTitle = true;
            }
            // Makes the marker visible right after a key press, whatever phase the blink is in.
            MessageLog.mMark = "▶";
        }
    }

    /// <summary>
    /// Moves up one row. Rows are 30 px apart, so the cursor Y is 380 + 30 × index for enemies and
    /// 293 + 30 × index for skills. In the command menu the selection stops at the top instead of
    /// wrapping.
    /// </summary>
    public void UpAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx > 0)
            {
                Battle.mMessageLog.mEnemyIdx--;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 380;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if (MessageLog.mSkillChoice)
        {
            if (Battle.mMessageLog.mSkillIdx > 0)
            {
                Battle.mMessageLog.mSkillIdx--;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mAttack = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y -= 30;
            }
            else if (MessageLog.mEscape)
            {
                MessageLog.mEscape = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y -= 30;
            }
            MessageLog.mMark = "▶";
        }
    }

    public void DownAct()
    {
        if (MessageLog.mEnemyChoice)
        {
            if (Battle.mMessageLog.mEnemyIdx < Battle.mMessageLog.enemyidx.Count - 1)
            {
                Battle.mMessageLog.mEnemyIdx++;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 380;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }
        else if (MessageLog.mSkillChoice)
        {
            // Allows one step past the last skill, onto the cancel row at index Length.
            if (Battle.mMessageLog.mSkillIdx < SkillList.SkillNumberList.Length)
            {
                Battle.mMessageLog.mSkillIdx++;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            if (MessageLog.mAttack)
            {
                MessageLog.mAttack = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y += 30;
            }
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mEscape = true;
                MessageLog.mMark_Y += 30;
            }
            MessageLog.mMark = "▶";
        }
    }
}
