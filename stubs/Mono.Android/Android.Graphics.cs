// Stand-in for Mono.Android (Android.Graphics): colours, fonts from the assets, and bitmaps decoded, scaled and compressed by SkiaSharp (Android's own Skia).
using System.IO;
using Android.Content.Res;
using SkiaSharp;

namespace Android.Graphics
{
	public struct Color
	{
		public Color(int r, int g, int b, int a)
		{
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
			A = (byte)a;
		}

		public byte R { get; }
		public byte G { get; }
		public byte B { get; }
		public byte A { get; }

		public static Color Black => new Color(0, 0, 0, 255);
		public static Color Gray => new Color(0x88, 0x88, 0x88, 255);
		public static Color Transparent => new Color(0, 0, 0, 0);
		public static Color White => new Color(255, 255, 255, 255);

		public int ToArgb()
		{
			return A << 24 | R << 16 | G << 8 | B;
		}
	}

	public class Paint : Java.Lang.Object
	{
	}

	// Reads the font from the assets; a missing one fails as on Android.
	public class Typeface : Java.Lang.Object
	{
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			try
			{
				// The file is only opened, never read, so any file of that name gives a Typeface;
				// Android builds the font from its bytes.
				using (var stream = mgr.Open(path))
					return new Typeface();
			}
			catch (IOException)
			{
				throw new Java.Lang.RuntimeException("native typeface cannot be made");
			}
		}
	}

	public struct AndroidBitmapInfo
	{
		public uint Width;
		public uint Height;
	}

	public class Bitmap : Java.Lang.Object
	{
		readonly SKBitmap pixels;

		internal Bitmap(SKBitmap pixels)
		{
			this.pixels = pixels;
		}

		public enum CompressFormat
		{
			Jpeg,
			Png
		}

		public int Width => pixels.Width;
		public int Height => pixels.Height;

		public AndroidBitmapInfo GetBitmapInfo()
		{
			return new AndroidBitmapInfo { Width = (uint)pixels.Width, Height = (uint)pixels.Height };
		}

		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			return new Bitmap(src.pixels.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None));
		}

		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			return pixels.Encode(stream, format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);
		}

		public void Recycle()
		{
			pixels.Dispose();
		}
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public bool InPurgeable { get; set; }
		}

		public static Bitmap DecodeFile(string pathName, Options opts)
		{
			// A null opts throws here, unlike Android. With InJustDecodeBounds, no bounds are
			// recorded, since Options has no OutWidth or OutHeight.
			var pixels = opts.InJustDecodeBounds ? null : SKBitmap.Decode(pathName);
			return pixels == null ? null : new Bitmap(pixels);
		}
	}
}

// Only there so that `using Android.Graphics.Drawables;` compiles.
namespace Android.Graphics.Drawables
{
	public abstract class Drawable : Java.Lang.Object
	{
	}
}
