/*
 * Shows a captured photo or plays a captured video from isolated storage, and moves back and forth
 * between this page and the camera test page. The static MediaPath and CameraMode carry the file
 * path and the mode between navigations, and OnNavigatedTo branches on them. An empty path opens
 * the camera page in photo mode, "EXIT" goes back, and any other path is shown. After a photo has
 * been shown, a 2000 ms wait switches the mode to video and reopens the camera page. When a video
 * ends, the page goes back. OnNavigatingFrom clears the path and closes the open video stream.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;

using System.IO.IsolatedStorage;
using System.IO;
using System.Windows.Media.Imaging;
using System.Threading;


namespace FactoryMenu
{
    public partial class CameraDevice : PhoneApplicationPage
    {
        #region Properties

        /// <summary>
        /// Static, so a value assigned while another page is shown is still seen here later. The
        /// constructor resets it to empty.
        /// </summary>
        public static string MediaPath { get; set; }
        public static string CameraMode { get; set; }
        /// <summary>
        /// Write-only: each assignment passes the value to Keybd_event.Default.AllKeys. It is set
        /// to true on construction and to false when leaving by back navigation.
        /// </summary>
        bool AllKeys { set { Keybd_event kb = Keybd_event.Default; kb.AllKeys(value); } }
        IsolatedStorageFileStream videoStream;   // read by mediaElement1 while it plays; closed on leaving

      
        private string _PageState;
        public string PageState
        {
            get
            {
                return _PageState;
            }
            set
            {
                _PageState = value;
                // Only "View" changes the layout. It leaves mediaElement1 or imageCapture in
                // ContentGrid according to CameraMode, and removes the other one. Any other mode
                // leaves the grid untouched.
                switch (_PageState)
                {
                    case "View":
                        {
                            if (CameraMode == "video")
                            {
                                if (!this.ContentGrid.Children.Contains(mediaElement1))
                                    this.ContentGrid.Children.Add(mediaElement1);

                                if (this.ContentGrid.Children.Contains(imageCapture))
                                    this.ContentGrid.Children.Remove(imageCapture);
                            }

                            else if (CameraMode == "photo")
                            {
                                if (this.ContentGrid.Children.Contains(mediaElement1))
                                    this.ContentGrid.Children.Remove(mediaElement1);

                                if (!this.ContentGrid.Children.Contains(imageCapture))
                                    this.ContentGrid.Children.Add(imageCapture);

                            }
                            break;
                        }
                }
            }

        }


        #endregion

        public CameraDevice()
        {
            InitializeComponent();
            initMediaElement();
            InitButtonFocus();

            // Both statics start empty, so the first OnNavigatedTo of a new instance takes the
            // branch that opens the camera page in photo mode.
            CameraMode = string.Empty;
            MediaPath = string.Empty;

            AllKeys = true;
            this.Loaded += (bs, be) => { this.Button_Focus.Focus(); };
            this.KeyDown += new KeyEventHandler(CameraMain_KeyDown);
        }

        void CameraMain_KeyDown(object sender, KeyEventArgs e)
        {
            int plat = e.PlatformKeyCode;
        }


        private void initMediaElement()
        {
            mediaElement1.MediaFailed += (be, ee) => { MessageBox.Show("ME_MediaFailed(" + MediaPath + ") :" + ee.ErrorException.Message); };
            // When playback ends, the player is stopped. A queued dispatcher call then waits 2000
            // ms on the UI thread before navigating back.
            mediaElement1.MediaEnded += (sender, e) =>
            {
                mediaElement1.Stop();
                this.Dispatcher.BeginInvoke(() =>
                {
                    System.Threading.Thread.Sleep(2000);
                    this.NavigationService.GoBack();
                });
            };
        }

        public void InitButtonFocus()
        {
            // Refocusing on every focus loss, together with the Loaded handler, keeps keyboard
            // focus on Button_Focus while this page is shown.
            Button_Focus.LostFocus += (sender, e) => { this.Button_Focus.Focus(); };
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e)
        {

            // Clearing the path means that arriving here again without a new path restarts the
            // cycle in photo mode.
            MediaPath = string.Empty;
            if (videoStream != null)
                videoStream.Close();

            // The stream above is closed on any kind of navigation away, but the key setting is
            // reset only for Back.
            if(e.NavigationMode == System.Windows.Navigation.NavigationMode.Back)
                AllKeys = false;
            base.OnNavigatingFrom(e);
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs args)
        {
            // An empty path starts the cycle: the mode is set to photo before the camera page is
            // opened with cameraMode=Device.
            if (MediaPath == string.Empty)
            {
                CameraMode = "photo";
                NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/3.Camera Test/CameraTestPage.xaml?cameraMode=Device", UriKind.Relative));
                return;
            }

            // "EXIT" is a sentinel path that ends the cycle without showing anything.
            if (MediaPath == "EXIT")
            {
                NavigationService.GoBack();
                return;
            }

            // The layout is switched first, so the control that receives the source is in the
            // grid.
            PageState = "View";

            if(CameraMode == "video")
            {
                try
                {
                    IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                    // Not wrapped in using, because the stream must stay open while mediaElement1
                    // reads from it.
                    videoStream = new IsolatedStorageFileStream(MediaPath, FileMode.Open, isoStore);
                    mediaElement1.SetSource(videoStream);
                    mediaElement1.Volume = 1;
                    mediaElement1.Play();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("IsolatedStorageFile : " + ex.Message);
                }
            }
            else if (CameraMode == "photo")
            {
                try
                {
                    IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication();
                    // The photo stream is disposed as soon as the bitmap source has been set from
                    // it.
                    using (IsolatedStorageFileStream isoStream = new IsolatedStorageFileStream(MediaPath, FileMode.Open, isoStore))
                    {
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.SetSource(isoStream);
                        imageCapture.Source = bitmap;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("photoCaptured - ERROR: " + e.ToString());
                }

                // Queued to run after OnNavigatedTo returns. It waits 2000 ms on the UI thread,
                // then sets the mode to video so that the next arrival with a path plays a video.
                Dispatcher.BeginInvoke(() =>
                {
                    System.Threading.Thread.Sleep(2000);
                    CameraMode = "video";
                    NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/3.Camera Test/CameraTestPage.xaml?cameraMode=Device", UriKind.Relative));
                });

            }
        
        }
    }
}
