/*
 * Writes a scaled-down copy of an image for IImageResizer callers. It decodes the source, computes
 * a factor that fits it inside the given box, and then either copies the file or re-encodes a
 * smaller bitmap. An existing target is never overwritten, so repeat calls reuse it.
 */
using System;
using System.IO;
using Android.Graphics;
using Android;
using Xamarin.Forms;
using IxraTia.Droid;

[assembly: Dependency(typeof(ImageServiceDroid))]

namespace IxraTia.Droid
{
	public class ImageServiceDroid : IImageResizer
	{
		public ImageServiceDroid ()
		{
		}

		public void ResizeImage(string sourceFile, string targetFile, float maxWidth, float maxHeight)
		{
			if (!File.Exists (targetFile) && File.Exists (sourceFile)) {

				var options = new BitmapFactory.Options { InJustDecodeBounds = false, InPurgeable = true };

				using (var image = BitmapFactory.DecodeFile (sourceFile, options)) {

					if (image != null) {

						Size sourceSize = new Size (image.GetBitmapInfo ().Width, image.GetBitmapInfo ().Height);

						// The smaller ratio keeps the aspect ratio and fits both bounds. For
						// example, 2000x1000 into 800x600 gives min(0.4, 0.6) = 0.4, so the result
						// is 800x400.
						double resizeFactor = Math.Min (maxWidth / sourceSize.Width, maxHeight / sourceSize.Height);

						var directory = Path.GetDirectoryName (targetFile);
						if (!Directory.Exists (directory)) {
							Directory.CreateDirectory (directory);

						}

						// Factors above 0.9, including any that would enlarge the image, copy the
						// source unchanged instead of re-encoding it.
						if (resizeFactor > .9) {
							File.Copy (sourceFile, targetFile);
						} else {
							var width = (int)(resizeFactor * sourceSize.Width);
							var height = (int)(resizeFactor * sourceSize.Height);

							using (Bitmap resizedImage = Bitmap.CreateScaledBitmap (image, width, height, true)) {
								using (Stream resizedFile = File.Create (targetFile)) {

									// A target name ending in png, in any letter case, gets
									// lossless PNG. Any other name gets JPEG at quality 95.
									if (targetFile.ToLower().EndsWith("png")) {
										resizedImage.Compress (Android.Graphics.Bitmap.CompressFormat.Png, 100, resizedFile);
									} else {
										resizedImage.Compress (Android.Graphics.Bitmap.CompressFormat.Jpeg, 95, resizedFile);
									}
								}
								resizedImage.Recycle ();

							}

						}

						image.Recycle ();
					} else {
						System.Console.WriteLine ("Image scaling failed: " + sourceFile);
					} /* Image is null */

				} /* Image is image */
			}/* targetFile - not exists && sourceFile - exists */
		}/* Method ResizeImage() */
	}
}
