// Stand-in for the engine's AssetBundle, in the stand-in's bundle format: a file of JSON {"type": "<class>", ...public fields}
// holds that asset; any other file is a TextAsset of its text.
namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Object m_mainAsset;

		internal AssetBundle(string name, string text)
		{
			this.name = name;
			m_mainAsset = BundleReader.Read(name, text);
		}

		public Object mainAsset { get { return m_mainAsset; } }

		// The bundle lets go of its assets; the ones the game already holds stay usable.
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_mainAsset = null;
			m_destroyed = true;
		}
	}
}
