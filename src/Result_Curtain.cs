/*
 * Draws a translucent dark band that slides in from the left as CurtainX grows to the screen
 * width. As CurtainY falls, the band grows taller while staying centred vertically: 176 pixels
 * high at 400, 476 at 100.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Media;

class Result_Curtain:IDraw{

	public static int CurtainX=0;
	public static int CurtainY=100*(Program.HEIGHT/100)-100;
	public SolidBrush CurtainSB=new SolidBrush(Color.FromArgb(200,50,50,50));

	public void draw(Graphics g){
		g.FillRectangle(CurtainSB,Program.WIDTH * -1 + CurtainX,Program.HEIGHT/2-(Program.HEIGHT-CurtainY)/2,Program.WIDTH,Program.HEIGHT-CurtainY);
	}
}
