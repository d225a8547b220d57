// Stand-in for the engine's Animation (UnityEngine): holds an AnimationState per clip name (made on first use); Play/Stop set the playing state; the host loop moves a playing clip on, and one that does not loop ends at its length.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		WrapMode mode;

		// Also sets the wrap mode of every clip.
		public WrapMode wrapMode
		{
			get { return mode; }
			set
			{
				mode = value;
				foreach (AnimationState s in states)
				{
					s.wrapMode = value;
				}
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null)
				{
					s = new AnimationState { name = name, wrapMode = mode };
					states.Add(s);
				}
				return s;
			}
		}

		public bool isPlaying { get { return states.Exists(x => x.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = states.Find(x => x.name == name);
			return s != null && s.enabled;
		}

		// With no name: the first clip, the default one.
		public bool Play()
		{
			return states.Count > 0 && Play(states[0].name);
		}

		public bool Play(string name)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states)
			{
				o.enabled = false;
			}
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public void CrossFade(string name)
		{
			Play(name);
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				Stop(s);
			}
		}

		public void Stop(string name)
		{
			AnimationState s = states.Find(x => x.name == name);
			if (s != null) Stop(s);
		}

		void Stop(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
					continue;
				s.time += deltaTime;
				if (s.time >= s.length && (s.wrapMode == WrapMode.Default || s.wrapMode == WrapMode.Once))
				{
					Stop(s);
				}
			}
		}

		public void RemoveClip(string name)
		{
			states.RemoveAll(x => x.name == name);
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}
}
