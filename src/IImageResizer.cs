/*
 * A platform service contract: one method taking source and target file paths plus a maximum width
 * and height.
 */
namespace IxraTia
{
	public interface IImageResizer
	{
		void ResizeImage (string sourceFile, string targetFile, float maxWidth, float maxHeight);
	}
}
