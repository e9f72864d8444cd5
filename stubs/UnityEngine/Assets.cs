// Unity engine stand-in: textures, sprites, sounds, materials and meshes as plain data (sizes and names; nothing is drawn or heard).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		/// <summary>
		/// textureFormat and mipChain are ignored in this stub, while Unity's Texture2D allocates
		/// its storage with that format and mip chain.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}
		// reads the size from the image's header; data that is no image gives Unity's 8×8 error texture
		public bool LoadImage(byte[] data)
		{
			// A JPEG, which Unity's LoadImage also decodes, falls to the 8×8 false case in this
			// stub.
			bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			if (png)
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
				return true;
			}
			width = 8;
			height = 8;
			return false;
		}
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; } = 100f;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { rect = rect, name = texture != null ? texture.name : "" };
		}
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; } = 1f;
		// a .wav gives its length from its header; other sound files count as one second
		internal static AudioClip FromFile(string file)
		{
			var clip = new AudioClip();
			byte[] d = File.ReadAllBytes(file);
			if (d.Length >= 44 && d[0] == 'R' && d[1] == 'I' && d[8] == 'W')
			{
				int byteRate = BitConverter.ToInt32(d, 28);
				int dataSize = BitConverter.ToInt32(d, 40);
				if (byteRate > 0) clip.length = dataSize / (float)byteRate;
			}
			return clip;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public bool SetPass(int pass) { return true; }
	}

	public class Mesh : Object { }

	// a blank PNG of a size: what the renderer stand-in "draws"
	internal static class Png
	{
		internal static byte[] Blank(int width, int height)
		{
			using (var ms = new MemoryStream())
			{
				ms.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
				var ihdr = new byte[13];
				Be(ihdr, 0, width); Be(ihdr, 4, height);
				ihdr[8] = 8; ihdr[9] = 6;   // 8-bit RGBA
				Chunk(ms, "IHDR", ihdr);
				var raw = new MemoryStream();
				var row = new byte[1 + width * 4];
				for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
				var z = new MemoryStream();
				using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
				Chunk(ms, "IDAT", z.ToArray());
				Chunk(ms, "IEND", new byte[0]);
				return ms.ToArray();
			}
		}
		static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			Be(head, 0, data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			foreach (byte b in head.AsSpan(4, 4).ToArray().Concat(data))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			var c = new byte[4];
			Be(c, 0, (int)~crc);
			s.Write(c, 0, 4);
		}
	}
}
