/*
 * Drives the overworld. Map builds the ordered draw lists, and KeyDown reads Program.mDownKey on
 * each call to run the encounter countdown, party movement, scrolling, collision, floor changes,
 * random encounters and the field menu. MapEvent holds the shared step helpers and the hand-off to
 * battle. Characters live in Chara.Charas groups whose per-slot arrays (mPX, mPY, dx, dy, Walk and
 * others) are indexed by slot, and the keys steer slot 0 of group 0. Scroll state is shared
 * through the MapImage statics Map_x/Map_y (tile origin) and Map_xF/Map_yF (pixel offset), which
 * KeyDown, Bat_CharaBack and MapImage.draw must keep in step with each other.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

// マップS

internal class Map
{
	/// <summary>
	/// Shared menu: KeyDown reads and changes its ComIdx and ComList, and the constructor puts it
	/// in the menu draw list.
	/// </summary>
	public static MenuCommand mMenuCom = new MenuCommand();
	/// <summary>
	/// Encounter dice for KeyDown; MapEvent keeps its own Random for choosing enemies.
	/// </summary>
	public static Random r = new Random();
	/// <summary>
	/// One bar per Chara.Charas entry, indexed the same way, so bar i reads Chara.Charas[i].
	/// </summary>
	public static StatusBar[] mStatusBar;
	private MapImage mMapImage;
	private MapImage mObjeMapImage;
	public static int WIDTH;
	public static int HEIGHT;
	/// <summary>
	/// Index into the per-floor lists of MapResource and into Program.MapMP; stair tiles 11 and 10
	/// move it up or down by one.
	/// </summary>
	public static int MapIdx = 0;
	/// <summary>
	/// Pixel size of one tile. Scrolling tests the pixel offset for equality with this value, so it
	/// must stay a multiple of MapEvent.CharaSpeed (32 and 4 here).
	/// </summary>
	public static int TileSize = 32;
	public static bool Chenge = false;
	/// <summary>
	/// Toggled by the Ctel key; while set, KeyDown runs two step passes per call instead of one.
	/// </summary>
	public static bool Dash = false;
	/// <summary>
	/// Set after a step has scrolled the map, so that a following Bat_CharaBack rolls back the
	/// scroll instead of the character's move; it is cleared after each slot is handled.
	/// </summary>
	public static bool Scroll = false;
	public static bool CharaWalk = false;
	/// <summary>
	/// True from the random encounter roll until MapEvent.BattleStart; while set, KeyDown runs the
	/// flash countdown and ignores movement.
	/// </summary>
	public static bool MeetEnemy = false;

	private static int CharaWalk_Limit = 0;

	// 通行不可のタイル
	public static byte[] mMapNG = new byte[] { 1, 2, 5, 6, 7, 8 };
	/// <summary>
	/// Tile ids that block movement: mMapNG is matched against the four ground-layer corner samples
	/// of a moving slot, and mObjeMapNG against the four object-layer samples.
	/// </summary>
	public static byte[] mObjeMapNG = new byte[] { 1, 2, 3, 4, 5, 6 };
	
	// Drawクラス
	public List<IDraw> mMapDraw = new List<IDraw>();
	/// <summary>
	/// Drawn only while Program.MapMenuScene is set, after the whole map list.
	/// </summary>
	public List<IDraw> mMenuDraw = new List<IDraw>();
	private Battle_Flag_Flash_Anime mBattle_Flag_Flash_Anime = new Battle_Flag_Flash_Anime();

	// End

	public Map()
	{
		// マップに必要なクラスの生成
		WIDTH = Program.WIDTH;
		HEIGHT = Program.HEIGHT;
		// Bars are created before the draw lists are filled, so they can be added after the
		// characters.
		mStatusBar = new StatusBar[Chara.Charas.Length];
		for(int i = 0;i<mStatusBar.Length;i++)
		{
			mStatusBar[i] = new StatusBar(i);
		}
		// Both layers cut the same tile sheet: row 0 for the ground and row 1 for objects.
		mMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.Map, 0);
		mObjeMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.ObjeMap, 1);
		// End

		// Drawリストにクラスを追加
		// MAPシーン…ここに入れたクラスのみ描画
		mMapDraw.Add(mMapImage);
		mMapDraw.Add(mObjeMapImage);
		// Draw order follows insertion order: ground, objects, characters, status bars, then the
		// flash overlay last, so the flash covers everything.
		for (int i = 0; i < Chara.Charas.Length; i++)
		{
			mMapDraw.Add(Chara.Charas[i]);
		}
		for(int i = 0;i<mStatusBar.Length;i++)
		{
			mMapDraw.Add(mStatusBar[i]);
		}
		// メニュー
		mMenuDraw.Add(mMenuCom);
		mMapDraw.Add(mBattle_Flag_Flash_Anime);
		// End
	}

	/// <summary>
	/// Handles one call's worth of map or menu input. A return anywhere ends the whole call, so the
	/// remaining slots, the second dash pass and the encounter roll are all skipped.
	/// </summary>
	public static void KeyDown()
	{
		// One-shot actions (dash toggle, menu keys) test for a value of exactly 1, while movement
		// accepts any value above 0.
		if (Program.mDownKey[(int)KeyAction.Key.Ctel] == 1)
		{
			Dash = !Dash;
		}

		// Encounter countdown: when BattleStart_Count is 0 to 3 the flash toggles on, off, on,
		// off; counts 4 to 9 only wait; on the call that sees 10 the battle starts.
		if (MeetEnemy)
		{
			if (MapEvent.BattleStart_Count < 4)
			{
				MapEvent.MeetEnemy();
			}
			else if (MapEvent.BattleStart_Count == 10)
			{
				MapEvent.BattleStart();
				// Returning before the increment keeps the count at the 0 that BattleStart just
				// set.
				return;
			}
			MapEvent.BattleStart_Count++;
		}
		// マップシーン
		if (!Program.MapMenuScene)
		{
			// マップシーン移動
			// メニューを開く
			if (Program.mDownKey[(int)KeyAction.Key.Spe] == 1)
			{
				Program.WindowOpenMP.PlayMP();
				Program.MapMenuScene = true;
			}

			// While the countdown runs, movement and the encounter roll are skipped.
			if (MeetEnemy) { return; }// End

			// Only one direction is taken per call, checked in the order Up, Left, Down, Right.
			// CharaDirection_Y uses 4 for up, 2 for left, 1 for down and 3 for right, the same
			// codes the follower formulas below produce.
			if (Program.mDownKey[(int)KeyAction.Key.Up] > 0)
			{
				Chara.Charas[0].dy[0] = -1;
				Chara.Charas[0].CharaDirection_Y[0] = 4;
			}
			else if (Program.mDownKey[(int)KeyAction.Key.Left] > 0)
			{
				Chara.Charas[0].dx[0] = -1;
				Chara.Charas[0].CharaDirection_Y[0] = 2;
			}
			else if (Program.mDownKey[(int)KeyAction.Key.Down] > 0)
			{
				Chara.Charas[0].dy[0] = 1;
				Chara.Charas[0].CharaDirection_Y[0] = 1;
			}
			else if (Program.mDownKey[(int)KeyAction.Key.Right] > 0)
			{
				Chara.Charas[0].dx[0] = 1;
				Chara.Charas[0].CharaDirection_Y[0] = 3;
			}
			
			if(Program.mDownKey[(int)KeyAction.Key.Up] > 0 || Program.mDownKey[(int)KeyAction.Key.Left] > 0 || Program.mDownKey[(int)KeyAction.Key.Down] > 0 || Program.mDownKey[(int)KeyAction.Key.Right] > 0)
			{
				// Number of step passes this call. Each pass moves a walking slot by
				// MapEvent.CharaSpeed pixels, so dashing doubles the distance covered.
				int sp_idx = 1;
				if (Dash)
				{
					sp_idx = 2;
				}
				for (int i = 0; i < sp_idx; i++)
				{
					bool footstepPlayed;
					Console.WriteLine("来たよ!!! "+Chara.Charas[0].dx[0]+" "+Chara.Charas[0].dy[0]+" "+i);
					// Lets only one idle slot join per pass, so the chain of followers starts one
					// slot at a time.
					bool walkStarted = false;
					for (int idx2 = 0; idx2 < Chara.Charas.Length; idx2++)
					{
						// Slot 0 of group 0 is the key-driven leader and is skipped; every other
						// walking slot turns toward the slot before it.
						int a = 0;
						if(idx2 == 0) { a = 1; }
						for (int j = a; j < Chara.Charas[idx2].idx; j++)
						{
							CharaGenerate charas = Chara.Charas[idx2];
							if (charas.Walk[j])
							{
								if (j != 0)
								{
									charas.dx[j] = Math.Sign(Chara.Charas[idx2].mPX[j - 1] - charas.mPX[j]);
									charas.dy[j] = Math.Sign(Chara.Charas[idx2].mPY[j - 1] - charas.mPY[j]);
								}
								else
								{
									// Slot 0 of a later group follows slot idx-1 of the previous
									// group, with idx taken from this group.
									charas.dx[j] = Math.Sign(Chara.Charas[idx2-1].mPX[charas.idx-1] - charas.mPX[j]);
									charas.dy[j] = Math.Sign(Chara.Charas[idx2-1].mPY[charas.idx-1] - charas.mPY[j]);
								}

								// Facing is derived from the step. For dx, -1 gives 0/2+2 = 2 and
								// 1 gives 2/2+2 = 3. For dy, -1 gives (-6)/2*-1+1 = 4 and 1 gives
								// 0*-1+1 = 1. These match the leader's codes.
								if (charas.dx[j] != 0)
								{
									charas.CharaDirection_Y[j] = (charas.dx[j] + 1) / 2 + 2;
								}
								else if (charas.dy[j] != 0)
								{
									charas.CharaDirection_Y[j] = (charas.dy[j] * 3 - 3) / 2 * -1 + 1;
								}
							}
							else
							{
								// An idle slot does not move in this pass; it only starts walking,
								// and takes a direction toward its predecessor on the next pass.
								if (!walkStarted)
								{
									charas.Walk[j] = true;// true
									walkStarted = true;
								}
							}
						}
					}
					CharaWalk_Limit += 1;

					// The leader always walks while a direction key is held.
					Chara.Charas[0].Walk[0] = true;// true

					footstepPlayed = true;
					// Steps happen only when the leader has a direction; followers use the
					// directions set above.
					if (Chara.Charas[0].dx[0] != 0 || Chara.Charas[0].dy[0] != 0)
					{
						for (int idx2 = 0; idx2 < Chara.Charas.Length; idx2++)
						{
							CharaGenerate charas = Chara.Charas[idx2];
							for (int j = 0; j < Chara.Charas[0].idx; j++)
							{
								///////////////map
								if (charas.Walk[j])// true
								{
									// The slot moves first and is tested afterwards; any blocked
									// result is undone through MapEvent.Bat_CharaBack.
									charas.mPX[j] += charas.dx[j] * MapEvent.CharaSpeed;
									charas.mPY[j] += charas.dy[j] * MapEvent.CharaSpeed;//最後にしたから0のままなのね

									int n = charas.mPX[j];
									int n2 = charas.mPY[j];
									// Converts screen pixels to map tiles: the negated scroll
									// offset turns screen space back into map space, the sum is
									// divided by TileSize and the tile origin is added. Example: x
									// 100 with Map_xF -8 and Map_x 3 gives (100+8)/32+3 = 6.
									int mapF_X = MapImage.Map_xF*-1;
									int mapF_Y = MapImage.Map_yF*-1;
									// Eight samples, ground layer first and then the object layer,
									// each at the top-left, top-right (x + bm_width), bottom-left
									// (y + TileSize) and bottom-right corner.
									int[] CharasPoint = new int[]{
										MapResource.Map[Map.MapIdx][(n2 + mapF_Y) / TileSize + MapImage.Map_y, (n + mapF_X) / TileSize + MapImage.Map_x],
										MapResource.Map[Map.MapIdx][(n2 + mapF_Y) / TileSize + MapImage.Map_y, (n + mapF_X + charas.bm_width) / TileSize + MapImage.Map_x],
										MapResource.Map[Map.MapIdx][(n2 + mapF_Y + TileSize) / TileSize + MapImage.Map_y, (n + mapF_X) / TileSize + MapImage.Map_x],
										MapResource.Map[Map.MapIdx][(n2 + mapF_Y + TileSize) / TileSize + MapImage.Map_y, (n + mapF_X + charas.bm_width) / TileSize + MapImage.Map_x], 
										MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y) / TileSize + MapImage.Map_y, (n + mapF_X) / TileSize + MapImage.Map_x],
										MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y) / TileSize + MapImage.Map_y, (n + mapF_X + charas.bm_width) / TileSize + MapImage.Map_x],
										MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y + TileSize) / TileSize + MapImage.Map_y, (n + mapF_X) / TileSize + MapImage.Map_x],
										MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y + TileSize) / TileSize + MapImage.Map_y, (n + mapF_X + charas.bm_width) / TileSize + MapImage.Map_x]
									};
									// Walk animation. Bit 0 of CharaWalk_Idx flips on every step,
									// so the frame changes on every second step. Bit 1 records
									// whether CharaDirection_X counts up or down, and it flips
									// when the frame reaches 0 or 2. From the standing frame 1 the
									// sequence runs 1, 2, 1, 0, 1, 2 and so on. Only these two
									// bits are ever read.
									charas.CharaWalk_Idx[j] += (charas.CharaWalk_Idx[j] & 1) * -2 + 1;
									if ((charas.CharaWalk_Idx[j] & 1) == 0)
									{
										//右歩き。
										charas.CharaDirection_X[j] += (charas.CharaWalk_Idx[j] & 2) * -1 + 1;
										if (charas.CharaDirection_X[j] == 0 || charas.CharaDirection_X[j] == 2)
										{
											if (!footstepPlayed)
											{
												Program.FootstepMP.PlayMP();
												footstepPlayed = true;
											}
											//右足上
											charas.CharaWalk_Idx[j] += (charas.CharaWalk_Idx[j] & 2) * -4 + 2;
										}
									}


									// Scrolls horizontally when the slot is within 5 tile columns
									// of a screen edge and the map still has columns on that side,
									// keeping Map_x between 0 and the floor width minus the screen
									// width in tiles.
									if (n / TileSize < 5 && MapImage.Map_x > 0 ||
									   n / TileSize > Program.WIDTH / TileSize - 5 && MapImage.Map_x < MapResource.Map_WIDTH[Map.MapIdx] - Program.WIDTH / TileSize)
									{
										// Every slot except the leader shifts opposite to the
										// step, so each keeps its map position while the view
										// moves.
										for (int charas_idx = 0; charas_idx < Chara.Charas.Length; charas_idx++)
										{
											for (int charas_idx2 = 0; charas_idx2 < Chara.Charas[0].idx; charas_idx2++)
											{

												if (charas_idx == 0 && charas_idx2 == 0) { continue; }
												Chara.Charas[charas_idx].mPX[charas_idx2] += (charas.dx[j]) * MapEvent.CharaSpeed * -1;
											}
										}
										// The pixel offset builds up until it equals one tile.
										// With CharaSpeed 4 and TileSize 32, eight steps move
										// Map_x by dx and reset the offset to 0.
										MapImage.Map_xF += (charas.dx[j]) * MapEvent.CharaSpeed * -1;
										if (Math.Abs(MapImage.Map_xF) == (TileSize))
										{
											MapImage.Map_x += charas.dx[j];
											MapImage.Map_xF = 0;
										}
										// With Scroll clear, this takes back the slot's own screen
										// move, so the slot keeps its place while the map moves
										// under it; Scroll is set only afterwards.
										MapEvent.Bat_CharaBack(idx2, j, false);
										// forとキャラ,スクロールとブロックですべて変更されるので、一回止めて処理をする
										MapEvent.charasPoint_Update(ref CharasPoint,idx2,j);
										Scroll = true;
									}
									else if (n2 / TileSize < 5 && MapImage.Map_y > 0 ||
										n2 / TileSize > Program.HEIGHT / TileSize - 5 && MapImage.Map_y < MapResource.Map_HEIGHT[Map.MapIdx] - Program.HEIGHT / TileSize)
									{

										// Vertical counterpart of the block above, using Map_y,
										// Map_yF and the floor height. Because of the else, only
										// one axis scrolls per slot per step.
										for (int charas_idx = 0; charas_idx < Chara.Charas.Length; charas_idx++)
										{
											for (int charas_idx2 = 0; charas_idx2 < Chara.Charas[0].idx; charas_idx2++)
											{
												if (charas_idx == 0 && charas_idx2 == 0) { continue; }
												Chara.Charas[charas_idx].mPY[charas_idx2] += (charas.dy[j]) * MapEvent.CharaSpeed * -1;
											}
										}
										MapImage.Map_yF += (charas.dy[j]) * MapEvent.CharaSpeed * -1;
										if (Math.Abs(MapImage.Map_yF) == (TileSize))
										{
											MapImage.Map_y += charas.dy[j];
											MapImage.Map_yF = 0;
										}
										MapEvent.Bat_CharaBack(idx2, j, false);
										// forとキャラ,スクロールとブロックですべて変更されるので、一回止めて処理をする
										MapEvent.charasPoint_Update(ref CharasPoint, idx2, j);
										Scroll = true;
									}

									
									// ブロックの当たり判定
									if (charas.mPX[j] < 0 || charas.mPX[j] + charas.bm_width > Program.WIDTH || charas.mPY[j] < 0 || charas.mPY[j] + TileSize > Program.HEIGHT)
									{
										// Leaving the screen rectangle counts as blocked: the step
										// is undone, the slot stops and the rest of this call is
										// dropped.
										MapEvent.Bat_CharaBack(idx2, j,true);
										return;
									}

									for (int i3 = 0; i3 < mMapNG.Length; i3++)
									{
										if (CharasPoint[0] == mMapNG[i3] || CharasPoint[1] == mMapNG[i3] || CharasPoint[2] == mMapNG[i3] || CharasPoint[3] == mMapNG[i3])
										{
											MapEvent.Bat_CharaBack(idx2, j,true);
											return;
										}
									}
									for (int i3 = 0; i3 < mObjeMapNG.Length; i3++)
									{
										if (CharasPoint[4] == mObjeMapNG[i3] || CharasPoint[5] == mObjeMapNG[i3] || CharasPoint[6] == mObjeMapNG[i3] || CharasPoint[7] == mObjeMapNG[i3])
										{
											MapEvent.Bat_CharaBack(idx2, j,true);
											return;
										}
									}
									// 階層移動
									if (CharasPoint[0] == 11 || CharasPoint[1] == 11 || CharasPoint[2] == 11 || CharasPoint[3] == 11)
									{
										// Tile 11 on any ground corner moves the party to the next
										// floor. The music switches, the view goes to the bottom
										// scroll limit, and every slot is placed at the leader's
										// x, two tiles above the screen bottom and facing up.
										// Example with a 600-pixel-high screen: 32 * (600/32 - 2)
										// - 1 = 32 * 16 - 1 = 511.
										Program.MapMP[MapIdx].StopMP();
										MapIdx += 1;
										Program.MapMP[MapIdx].PlayMP();
										MapImage.Map_y = MapResource.Map_HEIGHT[MapIdx] - Program.HEIGHT / TileSize;
										for (int charas_idx = 0; charas_idx < Chara.Charas.Length; charas_idx++)
										{
											for (int charas_idx2 = 0; charas_idx2 < charas.idx; charas_idx2++)
											{
												if (charas_idx != 0 || charas_idx2 != 0)// 変更させたくないキャラ
												{
													Chara.Charas[charas_idx].mPX[charas_idx2] = Chara.Charas[0].mPX[0];
												}
												Chara.Charas[charas_idx].mPY[charas_idx2] = TileSize * (Program.HEIGHT / TileSize - 2) - 1;
												Chara.Charas[charas_idx].CharaDirection_Y[charas_idx2] = 4;
												Chara.Charas[charas_idx].CharaDirection_X[charas_idx2] = 1;
												Chara.Charas[charas_idx].CharaWalk_Idx[charas_idx2] = 0;
												// Every slot, the leader included, stops walking, so
												// followers rejoin one per pass again.
												Chara.Charas[charas_idx].Walk[charas_idx2] = false;
											}
										}
										// Clears this slot's step so that it does not carry over
										// into the next call.
										charas.dx[j] = charas.dy[j] = 0;//複数だからダメだった++
										return;
									}
									else if (CharasPoint[0] == 10 || CharasPoint[1] == 10 || CharasPoint[2] == 10 || CharasPoint[3] == 10)
									{
										// Tile 10 goes back one floor: the view moves to the top
										// and the party is placed two tiles below the screen top,
										// facing down.
										Program.MapMP[MapIdx].StopMP();
										MapIdx -= 1;
										Program.MapMP[MapIdx].PlayMP();
										MapImage.Map_y = 0;
										for (int charas_idx = 0; charas_idx < Chara.Charas.Length; charas_idx++)
										{
											for (int charas_idx2 = 0; charas_idx2 < charas.idx; charas_idx2++)
											{
												if (charas_idx != 0 || charas_idx2 != 0)// 変更させたくないキャラ
												{
													Chara.Charas[charas_idx].mPX[charas_idx2] = Chara.Charas[0].mPX[0];
												}
												Chara.Charas[charas_idx].mPY[charas_idx2] = TileSize * 2;
												Chara.Charas[charas_idx].CharaDirection_Y[charas_idx2] = 1;
												Chara.Charas[charas_idx].CharaDirection_X[charas_idx2] = 1;
												Chara.Charas[charas_idx].CharaWalk_Idx[charas_idx2] = 0;
												Chara.Charas[charas_idx].Walk[charas_idx2] = false;
											}
										}
										charas.dx[j] = charas.dy[j] = 0;
										return;
									}
								}
								// Runs for every slot in the range, walking or not, once that
								// slot's step is done.
								Scroll = false;
								// Directions survive between dash passes and are cleared only
								// after the last pass; followers receive fresh directions on each
								// pass anyway.
								if(i == sp_idx-1)
								{
									charas.dx[j] = charas.dy[j] = 0;// 終わりだぞ
								}// End
							}
						}
					}
				}
				/////////////////////////////map
			}
			else
			{
				// With no direction held, every slot shows the standing frame 1 and its animation
				// bits restart.
				for (int i = 0; i < Chara.Charas.Length; i++)
				{
					for (int j = 0; j < Chara.Charas[0].idx; j++)
					{
						Chara.Charas[i].CharaDirection_X[j] = 1;
						Chara.Charas[i].CharaWalk_Idx[j] = 0;
					}
				}
			}
			// End

			// エンカウント
				if (Program.mDownKey[(int)KeyAction.Key.Up] != 0 || Program.mDownKey[(int)KeyAction.Key.Left] != 0 || Program.mDownKey[(int)KeyAction.Key.Down] != 0 || Program.mDownKey[(int)KeyAction.Key.Right] != 0)
				{
					// Floor 0 has no encounters. r.Next(0, 160) + 1 falls in 1..160, so each
					// qualifying call has a 1 in 160 chance.
					if (MapIdx != 0)
					{
						int dice = r.Next(0, 160) + 1;
						if (dice == 1)
						{
							// Map music stops here; BattleStart starts the battle music later.
							Program.MapMP[MapIdx].StopMP();
							Program.MeetEnemyMP.PlayMP();
							MeetEnemy = true;
						}
					}
				}
			// End

		}
		else
		{
			// メニューシーン
			// メニューを閉じる or メニュー項目を開く
			if (Program.mDownKey[(int)KeyAction.Key.Ace] == 1)
			{
				// Ace toggles the highlighted item between opened and closed, with the matching
				// sound.
				if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
				{
					Program.WindowOpenMP.PlayMP();
					mMenuCom.ComList[mMenuCom.ComIdx].Choose = true;
				}
				else
				{
					Program.WindowCloseMP.PlayMP();
					mMenuCom.ComList[mMenuCom.ComIdx].Choose = false;
				}
			}
						
			// メニュー項目選択
			// 下
			if(Program.mDownKey[(int)KeyAction.Key.Down] == 1)
			{
				// The move sound plays even when the cursor cannot move, because an item is open
				// or the cursor is already at the end.
				Program.WindowMoveMP.PlayMP();
				if(!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
				{
					// Keeps the cursor within 0..ComList.Length-1.
					if(mMenuCom.ComIdx < mMenuCom.ComList.Length-1)
					{
						mMenuCom.ComIdx++;
					}
				}
			}
			// 上
			if(Program.mDownKey[(int)KeyAction.Key.Up] == 1)
			{
				Program.WindowMoveMP.PlayMP();
				if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
				{
					if (mMenuCom.ComIdx > 0)
					{
						mMenuCom.ComIdx--;
					}
				}
			}
			// End

			// メニュー画面終了
			if (Program.mDownKey[(int)KeyAction.Key.Spe] == 1)
			{
				// Closing resets the cursor to the first item and closes every item, so the menu
				// reopens in its initial state.
				Program.WindowCloseMP.PlayMP();
				Program.MapMenuScene = false;
				mMenuCom.ComIdx = 0;
				for (int i = 0; i < mMenuCom.ComList.Length; i++)
				{
					mMenuCom.ComList[i].Choose = false;
				}
			}
			// End
		}
		// End
	}

	/// <summary>
	/// Paints the map list in insertion order, then draws the menu on top when the menu scene is
	/// active.
	/// </summary>
	public void Paint(Graphics g)
	{
		// マップシーンに描画するクラス描画
		foreach (IDraw idraw in mMapDraw)
		{
			idraw.draw(g);
		}
		// End
		// メニュー
		if (Program.MapMenuScene)
		{
			foreach (IDraw idraw in mMenuDraw)
			{
				idraw.draw(g);
			}
		}
	}
}


/// <summary>
/// Static helpers and shared state for the map scene, used by Map.KeyDown and by the flash overlay.
/// </summary>
internal class MapEvent
{
	public static Random r = new Random();
	public static bool CharaWalkAnime_Turn = false;
	/// <summary>
	/// Read by Battle_Flag_Flash_Anime on each draw; MeetEnemy toggles it four times, so it ends
	/// cleared.
	/// </summary>
	public static bool MeetEnemy_FlashLit = false;
	public static int CharaWalkAnime_Idx = 0;
	public static int CharaWalkImage_Idx = 1;
	/// <summary>
	/// Pixels moved per step pass; the same amount is used to undo a step.
	/// </summary>
	public static int CharaSpeed = 4;

	/// <summary>
	/// Counts KeyDown calls while an encounter is pending; BattleStart resets it.
	/// </summary>
	public static int BattleStart_Count = 0;


	// 番外編
	public static void Bat_CharaBack(int idx,int idx2, bool stop)
	{
		// Undoes one step of slot idx2 in group idx. After a scroll it rolls back the map and the
		// other slots; otherwise it moves the slot itself back. With stop set, the slot's
		// direction is also cleared.
		if (Map.Scroll)
		{
			// タイル境界で0に戻したときは1タイル前に戻す
			if (MapImage.Map_xF == 0 && MapImage.Map_yF == 0)
			{
				// A scroll that just completed a tile left the offset at 0, so the origin steps
				// back one tile and the offset is set to a full tile. Example: an offset of -28
				// plus a step of -4 reached -32, so Map_x rose by one and the offset became 0;
				// here Map_x drops back by one, the offset becomes -32, and the block below adds 4
				// to restore -28.
				MapImage.Map_x -= Chara.Charas[idx].dx[idx2];
				MapImage.Map_y -= Chara.Charas[idx].dy[idx2];
				MapImage.Map_xF = Chara.Charas[idx].dx[idx2] * Map.TileSize * -1;
				MapImage.Map_yF = Chara.Charas[idx].dy[idx2] * Map.TileSize * -1;
			}
			if (MapImage.Map_xF != 0 || MapImage.Map_yF != 0)
			{
				// Shifts every slot except the leader back, mirroring the shift made while
				// scrolling.
				for (int charas_idx = 0; charas_idx < Chara.Charas.Length; charas_idx++)
				{
					for (int charas_idx2 = 0; charas_idx2 < Chara.Charas[0].idx; charas_idx2++)
					{
						if (charas_idx == 0 && charas_idx2 == 0) { continue; }
						Chara.Charas[charas_idx].mPX[charas_idx2] -= (Chara.Charas[idx].dx[idx2]) * CharaSpeed * -1;
						Chara.Charas[charas_idx].mPY[charas_idx2] -= (Chara.Charas[idx].dy[idx2]) * CharaSpeed * -1;
					}
				}
				MapImage.Map_xF -= (Chara.Charas[idx].dx[idx2]) * CharaSpeed * -1;
				MapImage.Map_yF -= (Chara.Charas[idx].dy[idx2]) * CharaSpeed * -1;
			}
			Map.Scroll = false;
		}
		else
		{
			// Without a scroll, the slot's own move is reversed.
			Chara.Charas[idx].mPX[idx2] -= (Chara.Charas[idx].dx[idx2]) * CharaSpeed;
			Chara.Charas[idx].mPY[idx2] -= (Chara.Charas[idx].dy[idx2]) * CharaSpeed;
		}
		if(stop)
		{
			Chara.Charas[idx].dx[idx2] = Chara.Charas[idx].dy[idx2] = 0;
		}
	}


	/// <summary>
	/// Recomputes the same eight corner tiles as Map.KeyDown for the slot's current position and
	/// scroll state. The parameter is ref because a new array is assigned; without ref the caller
	/// would keep the old samples.
	/// </summary>
	public static void charasPoint_Update(ref int[] charasPoint,int idx,int idx2)
	{
		int n = Chara.Charas[idx].mPX[idx2];
		int n2 = Chara.Charas[idx].mPY[idx2];
		int mapF_X = MapImage.Map_xF * -1;
		int mapF_Y = MapImage.Map_yF * -1;
		charasPoint = new int[]{
			MapResource.Map[Map.MapIdx][(n2 + mapF_Y) / Map.TileSize + MapImage.Map_y, (n + mapF_X) / Map.TileSize + MapImage.Map_x],
			MapResource.Map[Map.MapIdx][(n2 + mapF_Y) / Map.TileSize + MapImage.Map_y, (n + mapF_X + Chara.Charas[idx].bm_width) / Map.TileSize + MapImage.Map_x],
			MapResource.Map[Map.MapIdx][(n2 + mapF_Y + Map.TileSize) / Map.TileSize + MapImage.Map_y, (n + mapF_X) / Map.TileSize + MapImage.Map_x],
			MapResource.Map[Map.MapIdx][(n2 + mapF_Y + Map.TileSize) / Map.TileSize + MapImage.Map_y, (n + mapF_X + Chara.Charas[idx].bm_width) / Map.TileSize + MapImage.Map_x],
			MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y) / Map.TileSize + MapImage.Map_y, (n + mapF_X) / Map.TileSize + MapImage.Map_x],
			MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y) / Map.TileSize + MapImage.Map_y, (n + mapF_X + Chara.Charas[idx].bm_width) / Map.TileSize + MapImage.Map_x],
			MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y + Map.TileSize) / Map.TileSize + MapImage.Map_y, (n + mapF_X) / Map.TileSize + MapImage.Map_x],
			MapResource.ObjeMap[Map.MapIdx][(n2 + mapF_Y + Map.TileSize) / Map.TileSize + MapImage.Map_y, (n + mapF_X + Chara.Charas[idx].bm_width) / Map.TileSize + MapImage.Map_x]
		};
	}

	/// <summary>
	/// Toggles the flash flag once per call.
	/// </summary>
	public static void MeetEnemy()
	{
		// 暗転(回数はBattleStart_Countで)
		if (!MeetEnemy_FlashLit)
		{
			MeetEnemy_FlashLit = true;
		}
		else
		{
			MeetEnemy_FlashLit = false;
		}
	}
	// 戦闘開始
	public static void BattleStart()
	{
		// Switches control to the battle scene; Map.KeyDown calls this once the countdown reaches
		// 10.
		Program.MapScene = false;
		Program.BattleScene = true;
		// Resets the selected enemy index; EnemyGenerate below receives r.Next(0, 3) + 1, a value
		// from 1 to 3.
		KeyAction.EnemyArrayNumber = 0;
		// 敵の生成
		new EnemyGenerate(r.Next(0, 3)+1);
		// キャラのステータスをBattle用に設定
		Battle.mHPBar[0] = new HPBar(180, 150, Chara.Charas[0].mMHP, Chara.Charas[0].mHP, Chara.Charas[0].mMMP, Chara.Charas[0].mMP);
		// Enemies are inserted at index 2 and the HP bars right after them, so both draw after the
		// first two battle entries and before the rest.
		Battle.mBattleDraw.InsertRange(2, Battle.mEnemy);
		Battle.mBattleDraw.InsertRange(2 + Battle.mEnemy.Length, Battle.mHPBar);
		// マーク表示のため
		BattleEvent.MarkAnime_Flashing = true;
		// End
		// 最大HP更新
		Battle.mHPBar[0].BarHPupdate(Chara.Charas[0].mHP, Chara.Charas[0].mMP);
		// End
		// BGMを戦闘に
		Program.BattleStartVoiceMP.PlayMP();
		// Loops the battle music; the count and encounter flag are reset so the next encounter
		// starts its countdown from 0.
		Program.BattleMP.RoopPlayMP();
		BattleStart_Count = 0;
		Map.MeetEnemy = false;
	}
	// End
}
