// Stands in for Android's graphics and widget types; bitmap pixel work is handed on to SkiaSharp.
using System;
using System.IO;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Text;
using SkiaSharp;

namespace Android.Graphics
{
    public sealed class Bitmap : IDisposable
    {
        internal readonly SKBitmap Sk;
        internal readonly bool IsMutable;

        internal Bitmap(SKBitmap sk, bool isMutable)
        {
            Sk = sk;
            IsMutable = isMutable;
        }

        public enum Config { Argb8888 }

        public enum CompressFormat { Jpeg, Png }

        public int Width => Sk.Width;

        public int Height => Sk.Height;

        /// <summary>
        /// Always reports Argb8888, whatever the pixels hold; Android's getConfig gives the
        /// bitmap's real config.
        /// </summary>
        public Config GetConfig() => Config.Argb8888;

        /// <summary>
        /// The config argument is ignored here: the copy takes the platform color type, while
        /// Android's copy converts to the config asked for.
        /// </summary>
        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(Sk.Copy(SKImageInfo.PlatformColorType), isMutable);

        public bool Compress(CompressFormat format, int quality, Stream stream) =>
            Sk.Encode(stream, format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality);

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var sk = new SKBitmap(width, height);
            sk.Erase(SKColors.Transparent);
            return new Bitmap(sk, true);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? SKFilterQuality.Medium : SKFilterQuality.None), false);

        public void Dispose() => Sk.Dispose();
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var sk = SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length));
            return sk == null ? null : new Bitmap(sk, false);
        }
    }

    public sealed class Canvas : IDisposable
    {
        private readonly SKCanvas sk;

        public Canvas(Bitmap bitmap)
        {
            if (!bitmap.IsMutable)
                throw new InvalidOperationException("Immutable bitmap passed to Canvas constructor");
            sk = new SKCanvas(bitmap.Sk);
        }

        public void DrawARGB(int a, int r, int g, int b) => sk.DrawColor(new SKColor((byte)r, (byte)g, (byte)b, (byte)a), SKBlendMode.SrcOver);

        /// <summary>
        /// The paint is ignored in this stub, while Android applies its alpha, filtering and
        /// blending.
        /// </summary>
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) => sk.DrawBitmap(bitmap.Sk, left, top);

        /// <summary>The callers pass a null src: the whole bitmap is scaled into dst.</summary>
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) =>
            sk.DrawBitmap(bitmap.Sk, new SKRect(dst.Left, dst.Top, dst.Right, dst.Bottom));

        public void Dispose()
        {
            sk.Flush();
            sk.Dispose();
        }
    }

    public sealed class Paint { }

    public sealed class Rect { }

    public sealed class RectF
    {
        public float Left, Top, Right, Bottom;

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public readonly struct Color
    {
        private readonly int argb;

        private Color(int argb) => this.argb = argb;

        public static Color Transparent => new Color(0);

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));

        public static explicit operator int(Color color) => color.argb;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { }

    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }

        public void SetColor(int argb) => Color = argb;
    }
}

namespace Android.Content.Res
{
    public sealed class ColorStateList
    {
        public int DefaultColor { get; private set; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList { DefaultColor = (int)color };
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { TextFlagNoSuggestions = 524288 }
}

namespace Android.Views
{
    public class View
    {
        public Drawable Background { get; set; }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public InputTypes InputType { get; private set; }

        public ColorStateList HintTextColors { get; private set; }

        public void SetRawInputType(InputTypes type) => InputType = type;

        public void SetHintTextColor(ColorStateList colors) => HintTextColors = colors;
    }
}
