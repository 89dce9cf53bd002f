// Stand-in for Microsoft.Phone.Controls, .Shell and .InteropServices: the frame that navigates
// the app's pages, the page, the application service, and the COM bridge.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace System.Windows
{
    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public sealed class ApplicationServiceContext
    {
        internal ApplicationServiceContext() { }
    }
}

namespace Microsoft.Phone.Controls
{
    public enum PageOrientation { None = 0, Portrait = 1, Landscape = 2, PortraitUp = 5, PortraitDown = 9, LandscapeLeft = 18, LandscapeRight = 34 }
    public enum SupportedPageOrientation { Portrait = 1, Landscape = 2, PortraitOrLandscape = 3 }

    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs(PageOrientation orientation) { Orientation = orientation; }
        public PageOrientation Orientation { get; private set; }
    }

    public class PhoneApplicationPage : Page
    {
        public PhoneApplicationPage() { State = new Dictionary<string, object>(); }
        public PageOrientation Orientation { get; set; } = PageOrientation.Portrait;
        public SupportedPageOrientation SupportedOrientations { get; set; } = SupportedPageOrientation.Portrait;
        public IDictionary<string, object> State { get; private set; }
        public event EventHandler<CancelEventArgs> BackKeyPress;
        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;
        protected virtual void OnBackKeyPress(CancelEventArgs e) { }
        protected virtual void OnOrientationChanged(OrientationChangedEventArgs e) { OrientationChanged?.Invoke(this, e); }

        internal void PressBack(CancelEventArgs e)
        {
            OnBackKeyPress(e);
            BackKeyPress?.Invoke(this, e);
        }
    }

    /// <summary>The app's frame: navigates to the pages embedded in the app under their paths.</summary>
    public class PhoneApplicationFrame : Frame
    {
        static PhoneApplicationFrame appFrame;
        readonly List<KeyValuePair<Uri, PhoneApplicationPage>> backStack = new List<KeyValuePair<Uri, PhoneApplicationPage>>();
        bool backPending;

        /// <summary>Raised when the app closes: Back on its first page, or Terminate.</summary>
        public static event EventHandler AppClosed;

        public PhoneApplicationFrame()
        {
            if (appFrame == null)
                appFrame = this;
        }

        /// <summary>The frame the app made first: the one the phone navigates.</summary>
        public static PhoneApplicationFrame AppFrame { get { return appFrame; } }

        public Uri Source { get; private set; }
        public Uri CurrentSource { get { return Source; } }
        public bool CanGoBack { get { return backStack.Count > 0; } }
        public IEnumerable<JournalEntry> BackStack { get { return backStack.Select(e => new JournalEntry(e.Key)).Reverse().ToList(); } }
        /// <summary>
        /// Fixed at PortraitUp in this stub; the real frame reports the device's current
        /// orientation.
        /// </summary>
        public PageOrientation Orientation { get { return PageOrientation.PortraitUp; } }

        public event NavigatedEventHandler Navigated;
        public event NavigatingCancelEventHandler Navigating;
        public event NavigationFailedEventHandler NavigationFailed;

        PhoneApplicationPage CurrentPage { get { return Content as PhoneApplicationPage; } }

        /// <summary>Starts navigating to the page under SOURCE's path; false, with NavigationFailed, when there is none.</summary>
        public bool Navigate(Uri source)
        {
            string path = source.OriginalString.Split('?')[0];
            Type pageType = System.Windows.Xaml.XamlLoader.PageType(path);
            if (pageType == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs(source, new InvalidOperationException("No XAML was found at the location '" + path + "'.")));
                return false;
            }
            Dispatcher.Current.BeginInvoke(() => NavigateNow(source, pageType));
            return true;
        }

        void NavigateNow(Uri source, Type pageType)
        {
            PhoneApplicationPage old = CurrentPage;
            if (!Leave(old, source, NavigationMode.New))
                return;
            PhoneApplicationPage page;
            try
            {
                page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
            }
            catch (System.Reflection.TargetInvocationException ex)
            {
                var args = new NavigationFailedEventArgs(source, ex.InnerException);
                NavigationFailed?.Invoke(this, args);
                if (!args.Handled)
                    throw ex.InnerException;
                return;
            }
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(Query(source));
            if (old != null)
            {
                old.NavigatedFrom(new NavigationEventArgs(page, source) { NavigationMode = NavigationMode.New });
                backStack.Add(new KeyValuePair<Uri, PhoneApplicationPage>(Source, old));
            }
            Arrive(page, source, NavigationMode.New);
        }

        /// <summary>The page's OnNavigatingFrom: false when it cancels.</summary>
        bool Leave(PhoneApplicationPage old, Uri to, NavigationMode mode)
        {
            var navigating = new NavigatingCancelEventArgs(to, mode);
            Navigating?.Invoke(this, navigating);
            old?.NavigatingFrom(navigating);
            return !navigating.Cancel;
        }

        void Arrive(PhoneApplicationPage page, Uri source, NavigationMode mode)
        {
            Source = source;
            FocusManager.Reset();
            Content = page;
            var args = new NavigationEventArgs(page, source) { NavigationMode = mode };
            page.NavigatedTo(args);
            Navigated?.Invoke(this, args);
            RaiseLoaded(page);
            RaiseLayoutUpdated(page);
        }

        static IDictionary<string, string> Query(Uri source)
        {
            var query = new Dictionary<string, string>();
            string s = source.OriginalString;
            int q = s.IndexOf('?');
            if (q >= 0)
                foreach (string pair in s.Substring(q + 1).Split('&'))
                {
                    if (pair.Length == 0)
                        continue;
                    int eq = pair.IndexOf('=');
                    string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
                    query[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            return query;
        }

        /// <summary>Goes back a page; a back asked while one is pending (a page's BackKeyPress that
        /// goes back itself, then the key's own) is that same navigation.</summary>
        public void GoBack()
        {
            if (!CanGoBack)
                throw new InvalidOperationException("Cannot go back when CanGoBack is false.");
            if (backPending)
                return;
            backPending = true;
            Dispatcher.Current.BeginInvoke(() =>
            {
                backPending = false;
                if (!CanGoBack)
                    return;
                PhoneApplicationPage current = CurrentPage;
                var entry = backStack[backStack.Count - 1];
                if (!Leave(current, entry.Key, NavigationMode.Back))
                    return;
                backStack.RemoveAt(backStack.Count - 1);
                current?.NavigatedFrom(new NavigationEventArgs(entry.Value, entry.Key) { NavigationMode = NavigationMode.Back });
                Arrive(entry.Value, entry.Key, NavigationMode.Back);
            });
        }

        public JournalEntry RemoveBackEntry()
        {
            if (backStack.Count == 0)
                return null;
            var entry = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            return new JournalEntry(entry.Key);
        }

        /// <summary>The hardware Back key: BackKeyPress, then back, or the app closes on its first page.
        /// While the phone hands all keys to the app, Back comes as the key 0x1B instead.</summary>
        public void PressBack()
        {
            if (PhoneState.Phone.AllKeys)
            {
                PressKey(0x1B);
                return;
            }
            var args = new CancelEventArgs();
            CurrentPage?.PressBack(args);
            if (args.Cancel)
                return;
            if (CanGoBack)
                GoBack();
            else
                CloseApp();
        }

        /// <summary>A hardware key, down then up, to the focused element and up the tree.</summary>
        public void PressKey(int platformKeyCode)
        {
            UIElement target = FocusManager.GetFocusedElement() as UIElement;
            if (target == null || !IsInside(target, CurrentPage))
                target = CurrentPage;
            if (target == null)
                return;
            target.RaiseKeyDown(new KeyEventArgs(platformKeyCode) { OriginalSource = target });
            target.RaiseKeyUp(new KeyEventArgs(platformKeyCode) { OriginalSource = target });
        }

        static bool IsInside(UIElement element, UIElement root)
        {
            for (DependencyObject el = element; el != null; el = (el as UIElement)?.VisualParent)
                if (el == root)
                    return true;
            return false;
        }

        /// <summary>The app closes: the application service's Closing, then Exit.</summary>
        public static void CloseApp()
        {
            Application app = Application.Current;
            if (app == null)
                return;
            foreach (object service in app.ApplicationLifetimeObjects)
                (service as Microsoft.Phone.Shell.PhoneApplicationService)?.RaiseClosing();
            foreach (object service in app.ApplicationLifetimeObjects)
                (service as IApplicationService)?.StopService();
            app.RaiseExit();
            AppClosed?.Invoke(app, EventArgs.Empty);
        }

        internal static void Reset() { appFrame = null; }
    }

}

namespace Microsoft.Phone.Shell
{

    public sealed class LaunchingEventArgs : EventArgs { }
    public sealed class ActivatedEventArgs : EventArgs { public bool IsApplicationInstancePreserved { get; internal set; } }
    public sealed class DeactivatedEventArgs : EventArgs { }
    public sealed class ClosingEventArgs : EventArgs { }

    /// <summary>The app's lifetime: Launching on start, Activated and Deactivated as the phone
    /// switches away and back, Closing on exit.</summary>
    public class PhoneApplicationService : IApplicationService
    {
        static PhoneApplicationService current;

        public PhoneApplicationService()
        {
            current = this;
            State = new Dictionary<string, object>();
        }

        public static PhoneApplicationService Current { get { return current; } }
        public IDictionary<string, object> State { get; private set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>
        /// Does nothing here, so the lifetime events fire only when a Raise method is called; the
        /// real service raises Launching, Activated, Deactivated and Closing itself as the phone
        /// starts, switches and closes the app.
        /// </summary>
        void IApplicationService.StartService(ApplicationServiceContext context) { }
        void IApplicationService.StopService() { }

        public void RaiseLaunching() { Launching?.Invoke(this, new LaunchingEventArgs()); }
        /// <summary>
        /// Always reports a preserved instance; the real service gives false when the app was
        /// tombstoned and its instance rebuilt.
        /// </summary>
        public void RaiseActivated() { Activated?.Invoke(this, new ActivatedEventArgs { IsApplicationInstancePreserved = true }); }
        public void RaiseDeactivated() { Deactivated?.Invoke(this, new DeactivatedEventArgs()); }
        public void RaiseClosing() { Closing?.Invoke(this, new ClosingEventArgs()); }
    }

    public static class SystemTray
    {
        static readonly System.Windows.DependencyProperty IsVisibleProperty = System.Windows.DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SystemTray), null);
        /// <summary>
        /// One static flag for the whole app here; the real tray visibility is an attached property
        /// set on each page.
        /// </summary>
        public static bool IsVisible { get; set; }
    }
}

namespace Microsoft.Phone.InteropServices
{
    /// <summary>Registers a native COM DLL of the phone; here the DLL's stand-in is compiled into the app.</summary>
    public static class ComBridge
    {
        public static uint RegisterComDll(string dllPath, Guid clsid)
        {
            // Registers nothing and always returns 0; on the phone this registers the native DLL
            // so its class can be created.
            return 0;
        }
    }

    /// <summary>The app's call to set up the phone's device layer before XNA; nothing to set up here.</summary>
    public static class Devices
    {
        public static void Initialize() { }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        /// <summary>
        /// Does nothing here; in XNA it dispatches the framework's pending events, such as those of
        /// audio and media.
        /// </summary>
        public static void Update() { }
    }
}
