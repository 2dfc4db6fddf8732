/*
 * Represents one party member: it keeps battle stats, map position and sprites, and draws itself
 * on the map or in battle depending on Program's scene flags. The constructor fills six-slot
 * arrays with the starting position and cuts the map sprite sheet into frames. It then loads the
 * battle image and reads stats for the current level through LvUP. Damage applies enemy hits, sets
 * the lose flags at zero HP and refreshes the player's and first enemy's HP bars in Battle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Media;


class CharaGenerate:IDraw{
	public string mName;
	public string mWork;
	public int mHP;
	public int mMHP;
	public int mMP;
	public int mMMP;
	public int mLv;
	public long mExp;

	/// <summary>
	/// Length of each per-slot array below.
	/// </summary>
	public int idx=6;
	public bool mDefense=false;
	public int DefenseTurn=0;

	public Bitmap[] mMapImage;
	public int[] dx;
	public int[] dy;
	public int[] mPX;
	public int[] mPY;
	
	public Bitmap mBattleImage;
	public int mAtk;
	public int mBattleX;
	public int mBattleY;
	public int mBattle_offX;
	public int mBattle_offY;
	public int mBattle_S;
	
	public int[] CharaWalk_Idx;
	public int[] CharaDirection_Y;
	public int[] CharaDirection_X;
	public int bm_width;
	public int bm_height;
	public bool[] Walk;

	public CharaGenerate(String name,String work,int lv,long exp,String mapImage,int px,int py,
						String battleImage,int battleX,int battleY,int battle_offX,int battle_offY,int battle_s){
		dx=new int[idx];
		dy=new int[idx];
		mPX=new int[idx];
		mPY=new int[idx];
		CharaWalk_Idx=new int[idx];
		CharaDirection_Y=new int[idx];
		CharaDirection_X=new int[idx];
		Walk=new bool[idx];
		mName=name;
		mWork=work;
		mLv=lv;
		mExp=exp;
		for(int i=0;i<idx;i++){
			dx[i]=0;
			dy[i]=0;
			mPX[i]=px;
			mPY[i]=py;
			CharaWalk_Idx[i]=0;
			CharaDirection_Y[i]=4;
			CharaDirection_X[i]=1;
			Walk[i]=false;
		}

		mBattleImage=new Bitmap(battleImage);
		mBattleX=battleX;
		mBattleY=battleY;
		mBattle_offX=battle_offX;
		mBattle_offY=battle_offY;
		mBattle_S=battle_s;
		
		MakeMapChara(mapImage);
		//LvUPsystem
		LvUP();
	

	}
	public void MakeMapChara(String mapImage){
		Bitmap img=new Bitmap(mapImage);
		// The sheet is a grid of 3 columns by 4 rows, so a 96x128 sheet gives 32x32 frames.
		bm_width=img.Width/3;
		bm_height=img.Height/4;
		mMapImage=new Bitmap[12];
		int count=0;
		for(int y=0;y<4;y++){
			for(int x=0;x<3;x++){
				// Frames are stored row by row, so frame index = row*3 + column.
				mMapImage[count]=img.Clone(new Rectangle((x*bm_width),(y*bm_height),bm_width,bm_height),img.PixelFormat);
				count++;
			}
		}
	}
	public void LvUP(){
		string str=mWork+"_ステータス.txt";
		// The status file holds three 32-bit integers (HP, MP, attack) per level. Reading mLv
		// records and keeping the last gives the stats for level mLv; level 5 reads five records
		// and uses the fifth. HP and MP are refilled to their new maximums.
		using (BinaryReader br = new BinaryReader(new FileStream(str, FileMode.Open))) 
		{ 		
			for(int i=0;i<mLv;i++){
				int hp=br.ReadInt32();
				int mp=br.ReadInt32();
				int atk=br.ReadInt32();
				mHP=mMHP=hp;
				mMP=mMMP=mp;
				mAtk=atk;
			}
		}
	}
	public void draw(Graphics g){
		if(Program.MapScene){
			// Direction Y runs from 1 and selects the row, direction X the column; the defaults 4
			// and 1 pick frame 10. The y offset lifts sprites taller than a tile so their feet sit
			// on the tile.
			g.DrawImage(mMapImage[(CharaDirection_Y[0]-1)*3+CharaDirection_X[0]],mPX[0],mPY[0]-(bm_height-Map.TileSize));
		} else if(Program.BattleScene || Program.BattleDrawing){
			g.DrawImage(mBattleImage,mBattleX,mBattleY,mBattle_offX*mBattle_S,mBattle_offY*mBattle_S);
		}
	}
	public void Damage(int _damage){
		Program.EnemyAttackMP.PlayMP();
		if(!mDefense){
			Console.WriteLine("_damage = " + _damage);
			mHP-=_damage;
		} else {
			// Defending halves damage with integer division, so 7 becomes 3; the defence ends
			// after it has absorbed two hits.
			mHP-=(_damage/2);
			DefenseTurn++;
			if(DefenseTurn==2){
				mDefense=false;
				DefenseTurn=0;
			}
		}
		if(mHP<=0){
			mHP=0;
			Result.Lose=true;
			BattleEvent.ReturnTitle=true;
		}
		// Each nonzero hit restores 5 MP, capped at the maximum.
		if(mMP<mMMP && _damage!=0){
			mMP+=5;
			if(mMP>mMMP){
				mMP=mMMP;
			}
		}
		BattleEvent.PlayerFlashNumber=0;
		BattleEvent_Management.PlayerFlash_Count=-1;
		// Index 0 is the player's bar and index 1 the first enemy's.
		Battle.mHPBar[0].BarHPupdate(mHP,mMP);
		Battle.mHPBar[1].BarHPupdate(Battle.mEnemy[0].mHP,Battle.mEnemy[0].mMP);
	}
}
