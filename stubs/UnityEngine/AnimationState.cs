// Stand-in for the engine's AnimationState (UnityEngine): the playing state of one clip, held by an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float time;
		public float length;
		public WrapMode wrapMode;

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}
	}
}
