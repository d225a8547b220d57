// Stand-in for the engine's TextAsset: a text file's contents.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_text = "";

		public string text { get { return m_text; } }
	}
}
