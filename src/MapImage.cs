/*
 * Draws one tile layer of the current floor, shifted by shared scroll state. Map_x/Map_y hold the
 * map tile at the screen's top-left and Map_xF/Map_yF a pixel offset below one tile in size;
 * Map.KeyDown and MapEvent.Bat_CharaBack write them, and draw reads them for every tile.
 */
using System.Drawing;
using System.Collections.Generic;

internal class MapImage : IDraw
{
	public static int Map_X = 0;
	public static int Map_Y = 0;
	public static int Map_x = 0;
	public static int Map_y = 0;
	public static int _Map_x = 0;
	public static int _Map_y = 0;
	public static int Map_xF = 0;
	public static int Map_yF = 0;
	private List<byte[,]> Map_Resource;
	private Bitmap[] Map_BM;
	private int BM_Idx;

	private int TileSize;
	private int WIDTH;
	private int HEIGHT;

	public MapImage(int tilesize,int width,int height,List<byte[,]> map_resource,int bm_idx)
	{
		TileSize = tilesize;
		WIDTH = width;
		HEIGHT = height;
		Map_Resource = map_resource;
		BM_Idx = bm_idx;
		Bitmap image = new Bitmap("map_tile.png");
		// Tile count is the sheet width divided by TileSize; leftover pixels are ignored.
		Map_BM = new Bitmap[image.Width/TileSize];
		for(int i = 0;i<Map_BM.Length;i++)
		{
			Map_BM[i] = image.Clone(new Rectangle(TileSize*i,TileSize*bm_idx,TileSize,TileSize),image.PixelFormat);
		}
	}

	public void draw(Graphics g)
	{
		if(Map_xF == 0 && Map_yF == 0)
		{
			_Map_x = Map_x;
			_Map_y = Map_y;
		}
		int x_SN = 0;
		int x_SA = 0;
		int y_SN = 0;
		int y_SA = 0;
		// An extra column or row is drawn on any side that has more map, covering the strip a
		// pixel offset leaves open.
		if (_Map_x > 0)
		{
			x_SN = -1;
		}
		if (_Map_x < MapResource.Map_WIDTH[Map.MapIdx] - Map.WIDTH / TileSize)
		{
			x_SA = 1;
		}
		if (_Map_y > 0)
		{
			y_SN = -1;
		}
		if (_Map_y < MapResource.Map_HEIGHT[Map.MapIdx] - Map.HEIGHT / TileSize)
		{
			y_SA = 1;
		}

		for (int mapY = y_SN; mapY < HEIGHT / TileSize + y_SA; mapY++)
		{
			for (int mapX = x_SN; mapX < WIDTH / TileSize + x_SA; mapX++)
			{
				Map_Y = mapY + _Map_y;
				Map_X = mapX + _Map_x;
				// On the object layer, id 0 means empty and id n uses tile n-1; the ground layer
				// uses the id directly.
				if (BM_Idx == 1)
				{
					if (Map_Resource[Map.MapIdx][Map_Y, Map_X] != 0)
					{
						g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X] - 1], mapX * TileSize + Map_xF, mapY * TileSize + Map_yF);
					}
				}
				else
				{
					g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X]], mapX * TileSize + Map_xF, mapY * TileSize + Map_yF);
				}
			}
		}
	}
}
