// Stand-in for Plugin.Media (Xam.Plugin.Media): the camera and the gallery. The camera writes a blank photo under
// CrossMedia.PicturesFolder; picking gives the first image of CrossMedia.GalleryFolder, which the host fills.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SkiaSharp;

namespace Plugin.Media.Abstractions
{
	public interface IMedia
	{
		bool IsCameraAvailable { get; }
		bool IsTakePhotoSupported { get; }
		bool IsPickPhotoSupported { get; }
		Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
		Task<MediaFile> PickPhotoAsync();
	}

	public class StoreCameraMediaOptions
	{
		public string Directory { get; set; }
		public string Name { get; set; }
	}

	public class MediaFile
	{
		public MediaFile(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}
}

namespace Plugin.Media
{
	public static class CrossMedia
	{
		public static string PicturesFolder = Path.Combine(Path.GetTempPath(), "IxraTia", "Pictures");
		public static string GalleryFolder = Path.Combine(Path.GetTempPath(), "IxraTia", "Gallery");
		public static IMedia Current { get; } = new MediaImplementation();
	}

	class MediaImplementation : IMedia
	{
		/// <summary>
		/// Always true in this stub; the plugin reports what the device supports.
		/// </summary>
		public bool IsCameraAvailable => true;
		public bool IsTakePhotoSupported => true;
		public bool IsPickPhotoSupported => true;

		public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
		{
			var folder = Directory.CreateDirectory(Path.Combine(CrossMedia.PicturesFolder, options.Directory)).FullName;
			var path = Path.Combine(folder, options.Name);
			for (int i = 1; File.Exists(path); i++)
				path = Path.Combine(folder, Path.GetFileNameWithoutExtension(options.Name) + "_" + i + Path.GetExtension(options.Name));
			using (var bitmap = new SKBitmap(1600, 1200))
			{
				bitmap.Erase(SKColors.White);
				using (var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90))
					File.WriteAllBytes(path, data.ToArray());
			}
			return Task.FromResult(new MediaFile(path));
		}

		public Task<MediaFile> PickPhotoAsync()
		{
			var file = Directory.CreateDirectory(CrossMedia.GalleryFolder).GetFiles()
				.Where(f => ".jpg .jpeg .png".Split(' ').Contains(f.Extension.ToLowerInvariant()))
				.OrderBy(f => f.Name, StringComparer.Ordinal).FirstOrDefault();
			// Null comes only when the folder has no .jpg, .jpeg or .png file here; the plugin
			// gives null when the user cancels.
			return Task.FromResult(file == null ? null : new MediaFile(file.FullName));
		}
	}
}
