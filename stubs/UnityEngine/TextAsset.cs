// Stand-in for the engine's TextAsset: a text file's contents.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_text = "";
		internal byte[] m_bytes = new byte[0];

		public string text { get { return m_text; } }
		public byte[] bytes { get { return m_bytes; } }
	}
}
