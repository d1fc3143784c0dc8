// Stand-in for UnityEngine's assets (TextAsset, Texture, Texture2D, RenderTexture, Sprite, AudioClip): plain state, no pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3, RGBA32 = 4, ARGB32 = 5
	}

	public enum TextureWrapMode
	{
		Repeat, Clamp
	}

	public class TextAsset : Object
	{
		byte[] data = Array.Empty<byte>();

		internal TextAsset()
		{
		}

		public TextAsset(string text)
		{
			this.data = Encoding.UTF8.GetBytes(text ?? "");
		}

		/// <summary>A TextAsset of raw bytes (the host's built item database).</summary>
		public TextAsset(byte[] bytes)
		{
			this.data = bytes;
		}

		internal static TextAsset FromFile(string path, string name)
		{
			return new TextAsset { data = File.ReadAllBytes(path), name = name };
		}

		public byte[] bytes => this.data;

		// UTF-8, without a leading byte order mark.
		public string text
		{
			get
			{
				int skip = this.data.Length >= 3 && this.data[0] == 0xEF && this.data[1] == 0xBB && this.data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(this.data, skip, this.data.Length - skip);
			}
		}
	}

	public class Texture : Object
	{
		protected int w, h;

		protected internal Texture()
		{
		}

		public int width => this.w;
		public int height => this.h;
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		byte[] png; // the PNG bytes last loaded, while the pixels are unchanged

		internal Texture2D() : this(2, 2)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		/// <summary>
		/// The format and mip chain arguments are ignored in this stub, unlike Unity, which creates
		/// the texture with them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.w = width;
			this.h = height;
		}

		// Takes the size from PNG (IHDR) or JPEG (SOF) bytes; other data gives Unity's 8x8 error texture and false.
		public bool LoadImage(byte[] data)
		{
			this.png = null;
			if (ImageSize.TryRead(data, out int width, out int height, out bool isPng))
			{
				this.w = width;
				this.h = height;
				this.png = isPng ? (byte[])data.Clone() : null;
				return true;
			}
			this.w = 8;
			this.h = 8;
			return false;
		}

		/// <summary>
		/// This stub copies no pixels, unlike Unity, which reads them from the active render
		/// target; it only drops the kept PNG, so a later EncodeToPNG gives a blank image.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			this.png = null;
		}

		/// <summary>
		/// Unity encodes the texture's current pixels; this stub gives the PNG bytes last loaded,
		/// or a transparent PNG of the texture's size.
		/// </summary>
		public byte[] EncodeToPNG() => this.png != null ? (byte[])this.png.Clone() : ImageSize.BlankPng(this.w, this.h);
	}

	public class RenderTexture : Texture
	{
		internal RenderTexture() : this(256, 256, 24)
		{
		}

		/// <summary>
		/// The depth argument is ignored in this stub.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.w = width;
			this.h = height;
		}

		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		internal Sprite()
		{
		}

		public Texture2D texture { get; private set; }

		/// <summary>
		/// This stub ignores the rect and pivot, which Unity uses to cut and place the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class AudioClip : Object
	{
		internal AudioClip()
		{
		}
	}

	static class ImageSize
	{
		static readonly uint[] crcTable = MakeCrcTable();

		static uint[] MakeCrcTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				table[n] = c;
			}
			return table;
		}

		static uint Crc(byte[] buf, int offset, int count)
		{
			uint c = 0xFFFFFFFFu;
			for (int i = offset; i < offset + count; i++)
			{
				c = crcTable[(c ^ buf[i]) & 0xFF] ^ (c >> 8);
			}
			return c ^ 0xFFFFFFFFu;
		}

		static int BigEndian(byte[] d, int at, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++)
			{
				v = (v << 8) | d[at + i];
			}
			return v;
		}

		internal static bool TryRead(byte[] d, out int width, out int height, out bool isPng)
		{
			width = height = 0;
			isPng = false;
			if (d == null)
			{
				return false;
			}
			// PNG: 8-byte signature, then the IHDR chunk (length, "IHDR", width, height).
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G'
				&& d[12] == (byte)'I' && d[13] == (byte)'H' && d[14] == (byte)'D' && d[15] == (byte)'R')
			{
				width = BigEndian(d, 16, 4);
				height = BigEndian(d, 20, 4);
				isPng = true;
				return width > 0 && height > 0;
			}
			// JPEG: walk the marker segments to the first start-of-frame.
			if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 3 < d.Length)
				{
					if (d[i] != 0xFF)
					{
						i++;
						continue;
					}
					byte m = d[i + 1];
					if (m == 0xFF || m == 0x01 || (m >= 0xD0 && m <= 0xD8))
					{
						i += m == 0xFF ? 1 : 2;
						continue;
					}
					if (m == 0xD9 || m == 0xDA)
					{
						return false;
					}
					int len = BigEndian(d, i + 2, 2);
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						if (i + 9 > d.Length)
						{
							return false;
						}
						height = BigEndian(d, i + 5, 2);
						width = BigEndian(d, i + 7, 2);
						return width > 0 && height > 0;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] buf = new byte[data.Length + 4];
			Encoding.ASCII.GetBytes(type, 0, 4, buf, 0);
			Buffer.BlockCopy(data, 0, buf, 4, data.Length);
			WriteInt(s, data.Length);
			s.Write(buf, 0, buf.Length);
			WriteInt(s, (int)Crc(buf, 0, buf.Length));
		}

		static void WriteInt(Stream s, int v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		// A valid PNG of the given size: 8-bit RGBA, every pixel transparent black.
		internal static byte[] BlankPng(int width, int height)
		{
			MemoryStream ihdr = new MemoryStream();
			WriteInt(ihdr, width);
			WriteInt(ihdr, height);
			ihdr.Write(new byte[] { 8, 6, 0, 0, 0 });
			MemoryStream idat = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 4]; // filter type 0, then the pixels
				for (int y = 0; y < height; y++)
				{
					z.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A });
			Chunk(png, "IHDR", ihdr.ToArray());
			Chunk(png, "IDAT", idat.ToArray());
			Chunk(png, "IEND", Array.Empty<byte>());
			return png.ToArray();
		}
	}
}
