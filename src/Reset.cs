/*
 * Builds a Program, then replaces its title, map and battle objects with new ones.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Media;

class Reset:Program{
	public Reset(){
		mTitle=new Title();
		mMap=new Map();
		mBattle=new Battle();
	}
}
