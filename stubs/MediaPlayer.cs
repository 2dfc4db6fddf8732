// A silent stand-in for WPF's System.Windows.Media.MediaPlayer (PresentationCore),
// compiled where WPF is missing (Mono). It keeps what MediaMP gives it and makes no sound.
using System;

namespace System.Windows.Media
{
	class MediaPlayer
	{
		public double Volume;
		public TimeSpan Position;
		public Uri Source;
		public bool Playing;
		public event EventHandler MediaEnded;

		public void Open(Uri source)
		{
			Source = source;
		}

		public void Play()
		{
			Playing = true;
		}

		public void Stop()
		{
			Playing = false;
		}
	}
}
