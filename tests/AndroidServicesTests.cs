/*
 * Launches the app to Home and checks the Android-side services it registers. An unobserved
 * faulted task must reach the console log with its message. The IImageFile operations are checked
 * by building solid-colour PNGs with Png and sampling single pixels with At, so each assertion is
 * a short list of colour letters at chosen coordinates. The file service must read back the exact
 * bytes of a temp file. CustomEntry must resolve to CustomEntryRenderer, which changes the native
 * control only when Underlining is false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CyviMex.Droid.Renderers;
using CyviMex.Interface;
using CyviMex.Sample.Controls;
using CyviMex.Sample.Interface;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class AndroidServicesTests
    {
        /// <summary>
        /// Fills a width×height bitmap with one colour, lets the optional callback paint over it,
        /// then encodes it as PNG. The canvas lives only inside its own block, so it is disposed
        /// before the bitmap is encoded.
        /// </summary>
        static byte[] Png(int width, int height, SKColor color, Action<SKCanvas> draw = null)
        {
            using var bitmap = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(color);
                draw?.Invoke(canvas);
            }
            return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        }

        /// <summary>
        /// Decodes the whole image on every call and reduces one pixel to a letter, using loose
        /// thresholds so small colour shifts still match. For example (255,0,0) gives 'R', and lime
        /// (0,255,0) gives 'G' because green only has to exceed 100. A mixed colour such as
        /// (128,0,128) fails all three tests and gives '?'.
        /// </summary>
        static char At(byte[] image, int x, int y)
        {
            using var bitmap = SKBitmap.Decode(image);
            var c = bitmap.GetPixel(x, y);
            return c.Red > 200 && c.Green < 60 && c.Blue < 60 ? 'R' : c.Blue > 200 && c.Red < 60 && c.Green < 60 ? 'B'
                : c.Green > 100 && c.Red < 60 && c.Blue < 60 ? 'G' : '?';
        }

        /// <summary>
        /// NoInlining keeps the faulted task local to this frame, so nothing references it after
        /// the call returns. ContinueWith and Wait wait for the task but never read its exception,
        /// so it stays unobserved until the task is finalized.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void DropFaultedTask(string message) => Task.Run(() => throw new InvalidOperationException(message)).ContinueWith(_ => { }).Wait();

        [Fact]
        public void UnobservedTaskException_IsLoggedWithItsInnerMessage()
        {
            LaunchHome();
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The first collection finds the dropped task, WaitForPendingFinalizers lets its
                // finalizer raise UnobservedTaskException, and the logging must happen before the
                // console is restored.
                DropFaultedTask("disk gone");
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            finally
            {
                // Restored in finally so a failure cannot leave later tests writing into this
                // buffer.
                Console.SetOut(console);
            }
            var log = output.ToString();
            Assert.Contains("LogUnhandledException:", log);
            Assert.Contains("TaskSchedulerOnUnobservedTaskException", log);
            Assert.Contains("disk gone", log);
        }

        [Fact]
        public void ImageAndFileServices_DoTheirPixelAndFileWork()
        {
            LaunchHome();
            var images = DependencyService.Get<IImageFile>();
            var red = Png(100, 80, SKColors.Red);
            var blue = Png(40, 20, SKColors.Blue);

            var size = images.GetImageSize(red);
            Assert.Equal((100.0, 80.0), (size.Width, size.Height));

            // The 40×20 blue image is centred on the 100×80 red one: x from (100-40)/2 = 30 to 69
            // and y from (80-20)/2 = 30 to 49. Each sample sits on a corner or just outside an
            // edge.
            var centred = images.AddBackground(red, blue);
            Assert.Equal(new[] { 'R', 'B', 'B', 'R', 'R', 'R' },
                new[] { At(centred, 29, 40), At(centred, 30, 30), At(centred, 69, 49), At(centred, 70, 40), At(centred, 50, 29), At(centred, 50, 50) });

            // The watermark is centred horizontally but placed at the top: x from 30 to 69 and y
            // from 0 to 19.
            var marked = images.AddWatermark(red, blue);
            Assert.Equal(new[] { 'B', 'B', 'R', 'R', 'R' },
                new[] { At(marked, 30, 0), At(marked, 69, 19), At(marked, 29, 0), At(marked, 50, 20), At(marked, 70, 10) });

            var stack = new List<byte[]> { red, blue, Png(10, 10, SKColors.Lime) };
            // Every layer is centred on the first image's 100×80 canvas. The 10×10 lime covers x
            // 45–54 and y 35–44, so (55,44) falls back on blue. Assert.Same shows the result is
            // the array now held in the list's last slot.
            var merged = images.Merge(stack);
            Assert.Same(stack[2], merged);
            Assert.Equal(new[] { 'R', 'B', 'G', 'G', 'B' },
                new[] { At(merged, 10, 10), At(merged, 35, 35), At(merged, 45, 35), At(merged, 54, 44), At(merged, 55, 44) });

            // Red left half, blue right half, a lime band on the top 10 rows: the crop at (10, 5) is cut out unscaled.
            var halves = Png(100, 80, SKColors.Red, c =>
            {
                c.DrawRect(50, 0, 50, 80, new SKPaint { Color = SKColors.Blue });
                c.DrawRect(0, 0, 100, 10, new SKPaint { Color = SKColors.Lime });
            });
            // Cropping takes x 10–59 and y 5–44 of the source. Cropped row 4 is source row 9, the
            // last lime row, and cropped column 40 is source column 50, where the blue half
            // starts.
            var cropped = images.CropImage(halves, 10, 5, 50, 40);
            size = images.GetImageSize(cropped);
            Assert.Equal((50.0, 40.0), (size.Width, size.Height));
            Assert.Equal(new[] { 'G', 'R', 'R', 'B', 'B' },
                new[] { At(cropped, 20, 4), At(cropped, 20, 5), At(cropped, 39, 20), At(cropped, 40, 20), At(cropped, 49, 39) });

            var resized = images.ResizeImage(red, 30, 20);
            // JPEG data starts with 0xFF 0xD8, so resizing gives JPEG even though the input is
            // PNG.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, resized[..2]);
            size = images.GetImageSize(resized);
            Assert.Equal((30.0, 20.0), (size.Width, size.Height));

            // A GUID in the name keeps runs apart, and the finally block deletes the file even if
            // the read fails.
            var file = Path.Combine(Path.GetTempPath(), "cyvimex-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, red);
            try
            {
                Assert.Equal(red, DependencyService.Get<IFileService>().GetByte(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void CustomEntryRenderer_DropsTheUnderlineOnlyWhenAsked()
        {
            var activity = LaunchHome();
            var type = Registrar.Registered.GetHandlerType(typeof(CustomEntry));
            Assert.Equal(typeof(CustomEntryRenderer), type);

            // The renderer is built through its Context constructor, with the launched activity as
            // the context.
            var renderer = (EntryRenderer)Activator.CreateInstance(type, activity);
            renderer.SetElement(new CustomEntry { Underlining = false });
            // With Underlining off, the background becomes a GradientDrawable with colour 0,
            // suggestions are turned off and the hint colour is white.
            Assert.Equal(0, ((Android.Graphics.Drawables.GradientDrawable)renderer.Control.Background).Color);
            Assert.Equal(Android.Text.InputTypes.TextFlagNoSuggestions, renderer.Control.InputType);
            Assert.Equal((int)Android.Graphics.Color.White, renderer.Control.HintTextColors.DefaultColor);

            renderer = (EntryRenderer)Activator.CreateInstance(type, activity);
            // A default CustomEntry has Underlining set to true, and the renderer then leaves the
            // background, input type and hint colours as they were.
            renderer.SetElement(new CustomEntry());
            Assert.Null(renderer.Control.Background);
            Assert.Equal((Android.Text.InputTypes)0, renderer.Control.InputType);
            Assert.Null(renderer.Control.HintTextColors);
        }
    }
}
