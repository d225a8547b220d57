// Stand-in for the engine's WWW: reads a file:// address at once; a missing file (or any other address: there is no network) sets error.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		byte[] m_bytes;
		AssetBundle m_bundle;
		Texture2D m_texture;
		string m_path;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			this.url = url;
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				error = "Couldn't resolve host: " + url;
				return;
			}
			// "file://" + path and "file:///" + "/path" both name the same file
			m_path = url.Substring(7);
			if (m_path.StartsWith("//"))
				m_path = "/" + m_path.TrimStart('/');
			if (!File.Exists(m_path))
			{
				error = "Couldn't open file " + m_path;
				return;
			}
			m_bytes = File.ReadAllBytes(m_path);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public string text { get { return m_bytes == null ? "" : Encoding.UTF8.GetString(m_bytes); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (m_bundle == null && m_bytes != null)
					m_bundle = new AssetBundle(Path.GetFileNameWithoutExtension(m_path), text);
				return m_bundle;
			}
		}

		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					int w = 8, h = 8;
					// a PNG names its size in its header; other images get a small blank texture
					if (m_bytes != null && m_bytes.Length > 24 && m_bytes[1] == 'P' && m_bytes[2] == 'N' && m_bytes[3] == 'G')
					{
						w = (m_bytes[16] << 24) | (m_bytes[17] << 16) | (m_bytes[18] << 8) | m_bytes[19];
						h = (m_bytes[20] << 24) | (m_bytes[21] << 16) | (m_bytes[22] << 8) | m_bytes[23];
					}
					m_texture = new Texture2D(w, h);
					m_texture.name = m_path == null ? "" : Path.GetFileNameWithoutExtension(m_path);
				}
				return m_texture;
			}
		}

		public void Dispose() { m_bytes = null; }
	}
}
