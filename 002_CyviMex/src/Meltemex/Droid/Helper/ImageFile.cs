/*
 * Implements the shared image-file interface on Android and registers it through the Xamarin.Forms
 * dependency attribute so shared code can resolve it. Each method decodes the input byte arrays
 * into Android bitmaps and draws with a Canvas where needed. It then re-encodes the result to a
 * new byte array: PNG for composites and crops, JPEG for resizes. Merge chains AddBackground, and
 * AddBackground calls GetImageSize, which decodes each array a second time.
 */
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using CyviMex.Interface;
using Xamarin.Forms;

[assembly: Dependency(typeof(Meltemex.Droid.Helper.ImageFile))]

namespace Meltemex.Droid.Helper
{
    public class ImageFile : IImageFile
    {
        public byte[] AddBackground(byte[] bgByteArray, byte[] imgByteArray)
        {
            using (Bitmap bgImage = BitmapFactory.DecodeByteArray(bgByteArray, 0, bgByteArray.Length))
            using (Bitmap image = BitmapFactory.DecodeByteArray(imgByteArray, 0, imgByteArray.Length))
            {
                int x = 0;
                int y = 0;
                // Sizes come from separate decodes of the same bytes. An axis where the foreground
                // is as large as or larger than the background keeps offset 0. Example: a 100x80
                // background and a 60x80 image give x=20, y=0.
                Size bgSize = GetImageSize(bgByteArray);
                Size size = GetImageSize(imgByteArray);
                if (bgSize.Width > size.Width)
                    x = System.Convert.ToInt32((bgSize.Width - size.Width) / 2.0);

                if (bgSize.Height > size.Height)
                    y = System.Convert.ToInt32((bgSize.Height - size.Height) / 2.0);

                // BitmapFactory output may be immutable, and a Canvas needs a mutable bitmap, so
                // drawing goes onto a mutable ARGB_8888 copy.
                using (Bitmap targetImage = bgImage.Copy(Bitmap.Config.Argb8888, true))
                using (Canvas canvas = new Canvas(targetImage))
                {
                    canvas.DrawARGB(0, 0, 0, 0);
                    canvas.DrawBitmap(image, x, y, null);
                    using (var stream = new MemoryStream())
                    {
                        // PNG is lossless, so the quality argument of 0 has no effect on the
                        // output.
                        targetImage.Compress(Bitmap.CompressFormat.Png, 0, stream);
                        return stream.ToArray();
                    }
                }
            }
        }

        public byte[] AddWatermark(byte[] imgByteArray, byte[] watermarkByteArray)
        {
            using (Bitmap image = BitmapFactory.DecodeByteArray(imgByteArray, 0, imgByteArray.Length))
            using (Bitmap watermarkImage = BitmapFactory.DecodeByteArray(watermarkByteArray, 0, watermarkByteArray.Length))
            {
                // Integer division truncates, so a 101-wide image with a 50-wide watermark gives
                // x=25. A wider watermark gives a negative x, and its overhang is clipped off both
                // sides.
                int x = (image.Width - watermarkImage.Width) / 2;
                int y = 0;
                using (Bitmap targetImage = image.Copy(Bitmap.Config.Argb8888, true))
                using (Canvas canvas = new Canvas(targetImage))
                {
                    canvas.DrawARGB(0, 0, 0, 0);
                    canvas.DrawBitmap(watermarkImage, x, y, null);
                    using (var stream = new MemoryStream())
                    {
                        targetImage.Compress(Bitmap.CompressFormat.Png, 0, stream);
                        return stream.ToArray();
                    }
                }
            }
        }

        public byte[] CropImage(byte[] imgByteArray, int start_x, int start_y, int width, int height)
        {
            using (Bitmap originalImage = BitmapFactory.DecodeByteArray(imgByteArray, 0, imgByteArray.Length))
            {
                // After the two negations below, the destination rectangle has the source's own
                // width and height but is shifted by the start offsets, so nothing is scaled.
                // Example: a 200x100 source with start 50,20 and size 80x40 gets the rectangle
                // (-50,-20,150,80), which keeps source pixels x 50..130 and y 20..60.
                RectF rectF = new RectF(start_x, start_y, originalImage.Width - start_x, originalImage.Height - start_y);
                if (start_x != 0)
                    rectF.Left *= -1.0f;

                if (start_y != 0)
                    rectF.Top *= -1.0f;

                // The output reuses the source's bitmap config, and anything outside width by
                // height is clipped away.
                using (Bitmap targetImage = Bitmap.CreateBitmap(width, height, originalImage.GetConfig()))
                using (Canvas canvas = new Canvas(targetImage))
                {
                    canvas.DrawBitmap(originalImage, null, rectF, null);
                    using (var stream = new MemoryStream())
                    {
                        targetImage.Compress(Bitmap.CompressFormat.Png, 0, stream);
                        return stream.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// The whole bitmap is decoded just to read its dimensions.
        /// </summary>
        public Size GetImageSize(byte[] imgByteArray)
        {
            Size size = new Size();
            using (Bitmap image = BitmapFactory.DecodeByteArray(imgByteArray, 0, imgByteArray.Length))
            {
                size.Width = image.Width;
                size.Height = image.Height;
            }
            return size;
        }

        public byte[] Merge(List<byte[]> images)
        {
            // The caller's list is overwritten in place. Each image is drawn over the accumulated
            // result before it, so [A,B,C] becomes C over (B over A). A single-item list is
            // returned unchanged, and an empty list throws on index -1.
            for (int i = 1; i < images.Count; i++)
            {
                images[i] = AddBackground(images[i - 1], images[i]);
            }
            return images[images.Count-1];
        }

        public byte[] ResizeImage(byte[] imgByteArray, int targetW, int targetH)
        {
            using (var image = BitmapFactory.DecodeByteArray(imgByteArray, 0, imgByteArray.Length))
            using (var resizedImage = Bitmap.CreateScaledBitmap(image, targetW, targetH, false))
            using (var targetImage = resizedImage.Copy(Bitmap.Config.Argb8888, true))
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // JPEG at quality 80 drops any transparency.
                    targetImage.Compress(Bitmap.CompressFormat.Jpeg, 80, stream);
                    return stream.ToArray();
                }
            }

        }
    }
}
