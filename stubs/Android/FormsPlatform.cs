// Stands in for the Xamarin.Forms Android platform: Forms.Init, FormsAppCompatActivity (shows pages, answers alerts) and EntryRenderer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        private static readonly object alertSubscriber = new object();
        private static bool initialized;

        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        /// <summary>Gives Forms its platform services and registers the loaded assemblies' dependencies and renderers, once per process.</summary>
        public static void Init(global::Android.App.Activity activity, global::Android.OS.Bundle bundle)
        {
            if (initialized)
                return;
            initialized = true;
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
                Assembly.Load(name);
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            // In this stub, alerts are printed and answered at once with true (the accept button);
            // on Android a dialog is shown and the task waits for the user's tap.
            MessagingCenter.Subscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName, (page, args) =>
            {
                Console.WriteLine($"{args.Title}: {args.Message}");
                args.SetResult(true);
            });
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        private sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private sealed class NoTicker : Ticker
        {
            // Animations jump to their end, as with animations turned off on a device.
            public override bool SystemEnabled => false;
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        /// <summary>The app's own file store (image cache) in a temporary folder.</summary>
        private sealed class UserStore : IIsolatedStorageFile
        {
            private static readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cyvimex-store");

            private static string Full(string path) => System.IO.Path.Combine(root, path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(System.IO.Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(System.IO.Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(System.IO.File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(Full(path))));
            public Task<System.IO.Stream> OpenFileAsync(string path, System.IO.FileMode mode, System.IO.FileAccess access) => OpenFileAsync(path, mode, access, System.IO.FileShare.Read);
            public Task<System.IO.Stream> OpenFileAsync(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) => Task.FromResult<System.IO.Stream>(new System.IO.FileStream(Full(path), mode, access, share));
        }

        private sealed class PlatformServices : IPlatformServices
        {
            private static readonly HashSet<Timer> timers = new HashSet<Timer>();

            /// <summary>
            /// Always false in this stub, and BeginInvokeOnMainThread runs the action at once on
            /// the calling thread. On Android, calls made off the UI thread need invoking, and
            /// actions are posted to the UI thread's queue.
            /// </summary>
            public bool IsInvokeRequired => false;
            /// <summary>
            /// Always Light here; on Android the theme follows the device's dark-mode setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => new NoTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small => 14,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Title => 24,
                NamedSize.Caption => 12,
                _ => 16,
            };

            /// <summary>
            /// Returns an empty size request here, where Android measures the native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            /// <summary>
            /// In this stub, callbacks run on thread-pool threads, not on the UI thread as on
            /// Android; each repeat is scheduled only after the callback returns true.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        lock (timers) { timers.Remove(timer); timer.Dispose(); }
                });
                lock (timers) timers.Add(timer);
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }

            /// <summary>
            /// These throw NotImplementedException in this stub, whereas on Android they hash,
            /// resolve colours, download, open links and quit.
            /// </summary>
            public string GetHash(string input) => throw new NotImplementedException();
            public string GetMD5Hash(string input) => throw new NotImplementedException();
            public Color GetNamedColor(string name) => throw new NotImplementedException();
            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotImplementedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => new UserStore();
            public void OpenUriAction(Uri uri) => throw new NotImplementedException();
            public void QuitApplication() => throw new NotImplementedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        private static Application app;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        /// <summary>Shows the app's main page and each later main page and modal page; a previously loaded app is let go.</summary>
        protected void LoadApplication(Application application)
        {
            if (app != null)
            {
                app.PropertyChanging -= OnMainPageChanging;
                app.PropertyChanged -= OnMainPageChanged;
                app.ModalPushed -= OnModalPushed;
                app.ModalPopped -= OnModalPopped;
            }
            app = application;
            app.PropertyChanging += OnMainPageChanging;
            app.PropertyChanged += OnMainPageChanged;
            app.ModalPushed += OnModalPushed;
            app.ModalPopped += OnModalPopped;
            Show(app.MainPage);
        }

        /// <summary>Ordinary back: the top modal page is closed, else the page handles it, else the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var page = Application.Current?.MainPage;
            if (page != null && page.Navigation.ModalStack.Count > 0)
                page.Navigation.PopModalAsync();
            else if (page == null || !page.SendBackButtonPressed())
                base.OnBackPressed();
        }

        private static void OnMainPageChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                Hide(app.MainPage);
        }

        private static void OnMainPageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
                Show(app.MainPage);
        }

        private static void OnModalPushed(object sender, ModalPushedEventArgs e)
        {
            var stack = app.MainPage.Navigation.ModalStack;
            Hide(stack.Count > 1 ? stack[stack.Count - 2] : app.MainPage);
            Show(e.Modal);
        }

        private static void OnModalPopped(object sender, ModalPoppedEventArgs e)
        {
            Hide(e.Modal);
            Show(app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage);
        }

        private static void Show(Page page)
        {
            if (page == null)
                return;
            EnablePlatform(page);
            ((IPageController)page).SendAppearing();
        }

        private static void Hide(Page page)
        {
            if (page != null)
                ((IPageController)page).SendDisappearing();
        }

        private static void EnablePlatform(Page page)
        {
            page.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>())
                EnablePlatform(child);
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }

        public TElement NewElement { get; }
    }

    public class EntryRenderer : IRegisterable
    {
        public EntryRenderer(global::Android.Content.Context context) { }

        public Entry Element { get; private set; }

        public global::Android.Widget.EditText Control { get; private set; }

        /// <summary>Renders the element: makes the native control on first use, then raises OnElementChanged.</summary>
        public void SetElement(Entry element)
        {
            var old = Element;
            Element = element;
            Control ??= new global::Android.Widget.EditText();
            OnElementChanged(new ElementChangedEventArgs<Entry>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<Entry> e) { }
    }
}
