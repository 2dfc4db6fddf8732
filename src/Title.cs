/*
 * Shows the title screen and leaves it on input. Paint draws the IDraw layers in insertion order;
 * the only layer is TitleImage, which fills 900×600 white and centres a prompt on (450, 300).
 * KeyDown acts only when the Ace entry of mDownKey equals 1: it plays the confirm sound, stops the
 * title music, and switches to the map scene with that map's looping music.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class Title
{
    public List<IDraw> mTitleDraw = new List<IDraw>();
    TitleImage mTitleImage = new TitleImage();

    public Title()
    {
        //背景
        mTitleDraw.Add(mTitleImage);
    }
            
    public void KeyDown()
    {
        if (Program.mDownKey[(int)KeyAction.Key.Ace] == 1)
        {
            //決定音
            Program.EndTitleMP.PlayMP();

            Program.TitleMP.StopMP();

            Program.TitleScene = false;
            Program.MapScene = true;
            Program.MapMP[Map.MapIdx].RoopPlayMP();
            return;
        }
        return;
    }

    public void Paint(Graphics g)
    {
        foreach(IDraw draw in mTitleDraw)
        {
            draw.draw(g);
        }
    }
}
interface IDraw
{
    void draw(Graphics g);
}
class TitleImage : IDraw
{
    SolidBrush sbWhite = new SolidBrush(Color.White);
    SolidBrush sbBlack = new SolidBrush(Color.Black);
    Font f=new Font("Yu Gothic UI",20);
    public void draw(Graphics g)
    {
        g.FillRectangle(sbWhite, 0, 0, 900, 600);
        string s = "ゲームを開始するにはキーを押してください";
        var sz = g.MeasureString(s, f);
        g.DrawString(s,f,sbBlack,450-sz.Width/2,300-sz.Height/2);
    }
}
