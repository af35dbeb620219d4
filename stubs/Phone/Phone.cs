// Stands in for the phone and the Xamarin.Forms platform renderer, which are not here: it
// gives Xamarin.Forms its platform services, starts the app, prints the shown page as text
// and plays the user's taps, typed one a line on standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;

namespace Weanime.Stubs
{
    public class Phone : IPlatformServices, ISystemResourcesProvider, IIsolatedStorageFile
    {
        readonly TextWriter screen;
        readonly App app;

        public static void Main()
        {
            var phone = new Phone(Console.Out);
            for (string line; (line = Console.ReadLine()) != null && line != "quit";)
                phone.Act(line);
        }

        public Phone(TextWriter screen)
        {
            this.screen = screen;
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            // A real platform shows the alert and waits for the user. Here the alert is printed
            // and answered at once with false, the cancel choice, and alerts raised under another
            // App instance are skipped.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                if (Application.Current != app)
                    return;
                screen.WriteLine($"Alert: {alert.Title} | {alert.Message} [{alert.Cancel}]");
                alert.SetResult(false);
            });
            app = new App();
            Show();
        }

        NavigationPage Navigation => (NavigationPage)app.MainPage;
        TabbedPage Tabs => Navigation.CurrentPage as TabbedPage;
        Page Shown => Tabs?.CurrentPage ?? Navigation.CurrentPage;

        public void Act(string line)
        {
            var words = line.Split(new[] { ' ' }, 2);
            var argument = words.Length > 1 ? words[1] : "";
            try
            {
                switch (words[0])
                {
                    case "tab": (Tabs ?? throw new ArgumentException("no tabs on this page")).CurrentPage = Tabs.Children[int.Parse(argument) - 1]; break;
                    case "type": Find<Entry>().Text = argument; break;
                    case "gps": Find<Switch>().IsToggled = argument == "on"; break;
                    case "press": ((IButtonController)Find<Button>()).SendClicked(); break;
                    case "pull": ((IListViewController)Find<ListView>()).SendRefreshing(); break;
                    case "tap": Find<ListView>().NotifyRowTapped(Row(argument), null); break;
                    case "hold": ((IMenuItemController)Find<ListView>().TemplatedItems[Row(argument)].ContextActions[0]).Activate(); break;
                    case "back": Navigation.PopAsync(); break;
                    default: throw new ArgumentException("unknown action: " + line);
                }
                while (All(Shown).Any(e => e is ActivityIndicator a && a.IsRunning || e is ListView l && l.IsRefreshing))
                    Thread.Sleep(20);
                Show();
            }
            catch (Exception e)
            {
                screen.WriteLine("Error: " + e.Message);
            }
        }

        T Find<T>() where T : VisualElement
        {
            var view = All(Shown).OfType<T>().FirstOrDefault() ?? throw new ArgumentException($"no {typeof(T).Name} on this page");
            return view.IsEnabled ? view : throw new ArgumentException($"the {typeof(T).Name} is disabled");
        }

        int Row(string number)
        {
            var row = int.Parse(number) - 1;
            return row >= 0 && row < Find<ListView>().TemplatedItems.Count ? row : throw new ArgumentException("no row " + number);
        }

        static IEnumerable<Element> All(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));

        void Show()
        {
            // Like a renderer, marks the pages it shows; Xamarin.Forms delivers their alerts then.
            Navigation.IsPlatformEnabled = Navigation.CurrentPage.IsPlatformEnabled = Shown.IsPlatformEnabled = true;
            if (Tabs != null)
                screen.WriteLine("Tabs: " + string.Join(" | ", Tabs.Children.Select(p => p == Shown ? $"[{p.Title}]" : p.Title)));
            screen.WriteLine($"Page: {Shown.Title}, background {(Shown.BackgroundImageSource as FileImageSource)?.File}");
            foreach (var element in All(Shown))
            {
                switch (element)
                {
                    case Label label: screen.WriteLine("  Label: " + label.Text); break;
                    case Entry entry: screen.WriteLine($"  Entry: {entry.Text}{(entry.IsEnabled ? "" : " (disabled)")}"); break;
                    case Switch toggle: screen.WriteLine("  Switch: " + (toggle.IsToggled ? "on" : "off")); break;
                    case Button button: screen.WriteLine("  Button: " + button.Text); break;
                    case Map map: screen.WriteLine($"  Map: centre {map.VisibleRegion.Center.Latitude}, {map.VisibleRegion.Center.Longitude}, radius {map.VisibleRegion.Radius.Miles} mi"); break;
                    case ListView list:
                        for (var row = 0; row < list.TemplatedItems.Count; row++)
                            screen.WriteLine($"  Row {row + 1}: " + string.Join(" | ",
                                All(((ViewCell)list.TemplatedItems[row]).View).OfType<Label>().Select(l => l.Text)));
                        break;
                }
            }
        }

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Runs the action at once on the calling thread, where a platform queues it for its UI
        /// thread; since IsInvokeRequired is false, nothing is ever marshalled.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        /// <summary>
        /// Every named size is 14 here, while platforms return different sizes for each NamedSize.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => this;
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        /// <summary>
        /// Measures every view as an empty SizeRequest, where a renderer measures the native
        /// control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        // The image cache of a screen that prints images by name: it holds nothing.
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }
}
