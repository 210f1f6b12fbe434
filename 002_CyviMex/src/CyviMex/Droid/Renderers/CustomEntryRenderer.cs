/*
 * Styles the Android text box behind each CustomEntry, registered through ExportRenderer. When the
 * element's Underlining is false, it replaces the background with a transparent drawable, which
 * removes the default underline, turns off suggestions and makes the hint white. If Underlining is
 * true, or the element is not a CustomEntry, the default look stays.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using CyviMex.Sample.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(CyviMex.Droid.Renderers.CustomEntryRenderer))]

namespace CyviMex.Droid.Renderers
{
    public class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context ctx)
           : base(ctx)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                var element = Element as CustomEntry;
                if (element != null && !element.Underlining)
                {
                    GradientDrawable gd = new GradientDrawable();
                    gd.SetColor((int)Android.Graphics.Color.Transparent);
                    Control.Background = gd;
                    // The raw input type is set to just the no-suggestions flag.
                    Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);
					Control.SetHintTextColor(ColorStateList.ValueOf(Android.Graphics.Color.White));
				}
			}
		}
	}
}
