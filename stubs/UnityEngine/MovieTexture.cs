// Stand-in for the engine's MovieTexture (UnityEngine): a video asset; Play/Pause/Stop only set the playing state.
namespace UnityEngine
{
	public class MovieTexture : Texture
	{
		public bool loop;
		public float duration { get; set; }
		public AudioClip audioClip { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
