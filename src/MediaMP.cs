/*
 * Wraps a WPF MediaPlayer for one sound file under the application's startup folder, played at a
 * fixed volume.
 */
using System;
using System.Windows.Forms;
using System.Windows.Media;
using System.Drawing.Imaging;
using System.Media;

class MediaMP{
	MediaPlayer m=new MediaPlayer();
	public Uri _uri;
	double _vol;
	public MediaMP(string uri,double vol){
		_uri=new Uri("file:///"+Application.StartupPath +"/"+ uri);
		_vol=vol;
		// Opens muted; PlayMP and RoopPlayMP set the stored volume when playback starts.
		m.Volume=0;
		m.Open(_uri);

	}
	public void PlayMP(){
		m.Volume=_vol;
		// Rewinding first lets a sound effect restart from the beginning even if it is still
		// playing.
		m.Position=TimeSpan.Zero;
		m.Play();
		Console.WriteLine("Playしたよ！");
		
	}
	public void RoopPlayMP(){
		
		Console.WriteLine("RoopPlayMP ST");
		// On reaching the end the track rewinds and plays again, so it loops until StopMP.
		m.MediaEnded+=delegate(object sender, EventArgs ea){
								MediaPlayer mp=(MediaPlayer)sender;
								mp.Position=TimeSpan.Zero;
								mp.Play();
								};
		m.Volume=_vol;
		m.Play();
		Console.WriteLine("RoopPlayしたよ！");

	}
	public void PauseMP(){
	}
	public void StopMP(){
		m.Stop();
		Console.WriteLine("Stopしたよ！");
	}
}
