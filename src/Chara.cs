/*
 * Holds the party as a static array of six CharaGenerate entries, built when the class is first
 * used; each construction loads its images and its job's status file.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Media;

class Chara{
	/// <summary>
	/// Arguments: name, job, level, experience, map sheet, map x and y, battle image, battle x and
	/// y, battle width and height, battle scale.
	/// </summary>
	public static CharaGenerate[] Charas=new CharaGenerate[]{
												new CharaGenerate("黒神ポロ","勇者",1,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1),
												new CharaGenerate("卍1号","勇者",5,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1),
												new CharaGenerate("卍2号","勇者",20,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1),
												new CharaGenerate("卍3号","勇者",20,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1),
												new CharaGenerate("卍4号","勇者",15,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1),
												new CharaGenerate("卍5号","勇者",15,0,"hero01.png",480,320,"BattleChara01.png",180,170,128,192,1)
	};
	/// <summary>
	/// Refers to the same array object as Charas, not a copy.
	/// </summary>
	public static CharaGenerate[] CharasCope=Charas;
}
