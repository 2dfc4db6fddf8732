/*
 * Fills a 900 by 600 white rectangle at the origin while MapEvent.MeetEnemy_FlashLit is set.
 */
using System.Drawing;

internal class Battle_Flag_Flash_Anime : IDraw
{
	SolidBrush sbWhite = new SolidBrush(Color.White);

	public void draw(Graphics g)
	{
		if(MapEvent.MeetEnemy_FlashLit)
		{
			g.FillRectangle(sbWhite,0,0,900,600);//座標
		}
	}
}
