/// <summary>
/// One skill's name, attack damage multiplier, MP cost and all-enemies flag.
/// </summary>
class Skill
{
    public string Name;
    public float Rate;
    public int PullMP;
    public bool All;
    public Skill(string name,float rate,int pullmp,bool all)
    {
        Name = name;
        Rate = rate;
        PullMP = pullmp;
        All = all;
    }
}
