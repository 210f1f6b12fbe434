/*
 * Image operations, each taking encoded image bytes and returning bytes, except GetImageSize,
 * which returns a Size.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace CyviMex.Interface
{
    public interface IImageFile
    {
        byte[] AddBackground(byte[] bgByteArray, byte[] imgByteArray);
        byte[] AddWatermark(byte[] imgByteArray, byte[] watermarkByteArray);
        byte[] CropImage(byte[] imgByteArray, int start_x, int start_y, int width, int height);
        Size GetImageSize(byte[] imgByteArray);
        byte[] Merge(List<byte[]> images);
        byte[] ResizeImage(byte[] imgByteArray, int targetW, int targetH);
    }
}
