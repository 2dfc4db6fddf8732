/*
 * Draws the battle background bitmap stretched to 900×600 at the origin.
 */
using System.Drawing;

class BackImage : IDraw
{
    Bitmap bm = new Bitmap("battle_Back.png");

    public void draw(Graphics g)
    {
        g.DrawImage(bm, 0, 0, 900, 600);
    }
}
