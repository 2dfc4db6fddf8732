/// <summary>
/// Fixed table of five skills, indexed by the skill menu cursor; index 0 also backs the plain
/// attack, and the last two play a separate voice.
/// </summary>
class SkillList
{
    public static Skill[] SkillNumberList = new Skill[]{ new Skill("グーパンチ",1.5f,7,false),
                                                       new Skill("チョーキック",2f,15,false),
                                                       new Skill("回し蹴り",3f,25,true),
                                                       new Skill("必殺 オールシャキン",15.0f,50,true),
                                                       new Skill("超必殺 ジャキンジャキン",35.0f,100,false) };
}
