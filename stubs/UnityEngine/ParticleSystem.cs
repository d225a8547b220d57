// Stand-in for the engine's ParticleSystem (UnityEngine): holds the play state and settings; no particles are made. Like the engine, calls reach the child systems too.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public float time;
		// Plays on awake, as the engine's default.
		public bool isPlaying { get; private set; } = true;
		public bool isPaused { get; private set; }

		ParticleSystem[] All()
		{
			return gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}

		public void Play()
		{
			foreach (ParticleSystem p in All())
			{
				p.isPlaying = true;
				p.isPaused = false;
			}
		}

		public void Stop()
		{
			foreach (ParticleSystem p in All())
			{
				p.isPlaying = false;
				p.isPaused = false;
				p.time = 0f;
			}
		}

		public void Pause()
		{
			foreach (ParticleSystem p in All())
			{
				p.isPaused = p.isPlaying || p.isPaused;
				p.isPlaying = false;
			}
		}

		// Restarts at t seconds and stays paused there.
		public void Simulate(float t)
		{
			foreach (ParticleSystem p in All())
			{
				p.time = t;
				p.isPlaying = false;
				p.isPaused = true;
			}
		}
	}
}
