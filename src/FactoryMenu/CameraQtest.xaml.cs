/*
 * Shows a captured photo or recorded video from isolated storage and collects a pass/fail verdict
 * for it. The public static MediaPath decides what each arrival on the page does. When it is
 * empty, the page forwards to the camera test page with cameraMode=Qtest. When it is "EXIT", the
 * page shows the result grid in auto mode and otherwise goes back. Any other value is opened as a
 * file and displayed according to CameraMode. Pass and Fail record the verdict through cTestResult
 * and navigate back, and leaving the page clears MediaPath and closes the video stream.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.IO;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;
using Microsoft.Devices;
using System.Threading;

namespace FactoryMenu
{
    public partial class CameraQtest : PhoneApplicationPage
    {
        // 생성자
        public CameraQtest()
        {            
            InitializeComponent();

            // The auto-test flag is copied once per construction. InitCamera_Result detaches the
            // result grid so it stays hidden until a later step re-adds it.
            TestModeAuto = Auto_All_Test.bIsAutoAllTest;            
            InitCamera_Result();
            initMediaElement();
            InitButtonFocus();

            // Starting empty makes the first OnNavigatedTo forward to the camera page.
            MediaPath = String.Empty;

            // Together with InitButtonFocus, this keeps Button_Focus focused from load onward.
            Loaded += delegate(object sender, RoutedEventArgs e) { Button_Focus.Focus(); };
            KeyDown += CameraMain_KeyDown;
        }

        /// <summary>
        /// Static with a private setter, so only this page's constructor changes it, but every
        /// instance and caller sees the latest value.
        /// </summary>
        public static bool TestModeAuto
        {
            get;
            private set;
        }

        public static String MediaPath { get; set; }

        public static String CameraMode { get; set; }

        #region Rotate
        private PageOrientation _currentOrientation = PageOrientation.LandscapeLeft;

        /// <summary>
        /// An existing RotateTransform is reused. Otherwise one is created with origin (0.5, 0.5),
        /// so the layout turns about its centre rather than its top-left corner.
        /// </summary>
        private void RotateLayoutRoot(double rotateAngle)
        {
            RotateTransform rt = null;

            if (LayoutRoot.RenderTransform != null && LayoutRoot.RenderTransform is RotateTransform)
            {
                rt = LayoutRoot.RenderTransform as RotateTransform;
            }
            else
            {
                rt = new RotateTransform();
                LayoutRoot.RenderTransform = rt;
                LayoutRoot.RenderTransformOrigin = new Point(0.5, 0.5);
            }
            rt.Angle = rotateAngle;
        }

        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            PageOrientation po = e.Orientation;
            // For example, going from LandscapeLeft to LandscapeRight sets the angle to 180, and
            // returning sets it to 0. A repeated LandscapeLeft or any portrait orientation leaves
            // the angle unchanged but is still stored.
            if (po == PageOrientation.LandscapeRight) { RotateLayoutRoot(180); }
            else if (po == PageOrientation.LandscapeLeft && _currentOrientation != po) { RotateLayoutRoot(0); }
            _currentOrientation = e.Orientation;
        }
        #endregion

        private void CameraMain_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only platform key code 91 is acted on. Outside auto mode it navigates back, and in
            // auto mode it is ignored.
            int key = e.PlatformKeyCode;

            switch (key)
            {
                case 91:
                    if (!TestModeAuto) NavigationService.GoBack();
                    break;
            }
        }

        /// <summary>
        /// Starts from GALRALIO_FM_QTestResult.Default and receives exactly one SetResult call per
        /// button press.
        /// </summary>
        GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;
        IsolatedStorageFileStream videoStream;   // read by mediaElement1 while it plays; closed on leaving
     
        private void initMediaElement()
        {
            // Playback errors are reported with the path that failed to play.
            mediaElement1.MediaFailed += (sender, e) => MessageBox.Show("ME_MediaFailed(" + MediaPath + ") :" + e.ErrorException.Message);
            mediaElement1.MediaEnded += (b, d) => 
            {
                mediaElement1.Stop();

                if (TestModeAuto)
                {
                    // The 2000 ms sleep runs on the UI thread inside BeginInvoke, so the page is
                    // frozen for two seconds before the result grid is appended.
                    Dispatcher.BeginInvoke(() =>
                    {                       
                        Thread.Sleep(2000);
                        LayoutRoot.Children.Add(ContentGrid_Result);                        
                     });
                }
            };
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Clearing the path here makes the next arrival start a fresh capture instead of
            // reshowing the old file.
            MediaPath = String.Empty;   // Bug fix - if you go to next page and return
            // The stream exists only after a video was opened, hence the null check.
            if (videoStream != null)
                videoStream.Close();
            base.OnNavigatingFrom(e);
        }

        protected override void OnNavigatedTo(NavigationEventArgs args)
        {
            // Camera Mode 가져오기.
            try
            {
                // Any mode other than "video" changes the prompt to the camera question. An
                // exception while reading the query string is only written to the console, and the
                // code goes on.
                if (NavigationContext.QueryString.ContainsKey("cameraMode"))
                {
                    CameraMode = NavigationContext.QueryString["cameraMode"];

                    if (CameraMode != "video")
                        this.tbText.Text = "Camera Test OK ?";
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
            }            

            // Three cases follow: no media yet, the "EXIT" marker, or a file path to display.
            if (MediaPath == String.Empty)   // Navigate here only if it hasn't been done yet.
            {
                NavigationService.Navigate(new Uri(App.MainFolderName + "/6.Engineer Menu/2.Device Test/3.Camera Test/CameraTestPage.xaml?cameraMode=Qtest", UriKind.Relative));
            }
            else if (MediaPath == "EXIT")
            {
                if (TestModeAuto)
                    LayoutRoot.Children.Add(ContentGrid_Result);
                else
                    NavigationService.GoBack();
            }
            else
            {                
                if (CameraMode == "video")
                {
                    try
                    {
                        IsolatedStorageFile iStorage = IsolatedStorageFile.GetUserStoreForApplication();
                        // Unlike the photo branch, the stream is held in a field and not disposed
                        // here, because the media element keeps reading it while it plays.
                        videoStream = new IsolatedStorageFileStream(MediaPath, FileMode.Open, iStorage);

                        mediaElement1.Visibility = Visibility.Visible;
                        mediaElement1.SetSource(videoStream);
                        mediaElement1.Volume = 1;
                        mediaElement1.Play();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("IsolatedStorageFile : " + ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        IsolatedStorageFile iStorage = IsolatedStorageFile.GetUserStoreForApplication();
                        // The photo stream is disposed as soon as the bitmap source has been set
                        // from it.
                        using (IsolatedStorageFileStream iFileStream = new IsolatedStorageFileStream(MediaPath, FileMode.Open, iStorage))
                        {
                            BitmapImage image = new BitmapImage();
                            image.SetSource(iFileStream);

                            imageCapture.Visibility = Visibility.Visible;
                            imageCapture.Source = image;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("photoCaptured - ERROR: " + ex.ToString());
                    }

                    // In auto mode the result grid appears after two seconds even if loading the
                    // image failed.
                    if (TestModeAuto)
                    {
                        Dispatcher.BeginInvoke(() =>
                        {
                            Thread.Sleep(2000);
                            LayoutRoot.Children.Add(ContentGrid_Result);
                        });
                    }
                }

            }
        }

        #region Focus Setting

        public void InitButtonFocus()
        {
            // Whenever Button_Focus loses focus, it immediately takes it back.
            Button_Focus.LostFocus += delegate(object b, RoutedEventArgs d) { Button_Focus.Focus(); };
        }

        #endregion

        #region Automation Mode

        public void InitCamera_Result()
        {            
            // The grid is removed from the visual tree here and added back to LayoutRoot once the
            // media has been shown.
            LayoutRoot.Children.Remove(ContentGrid_Result);

            // The verdict goes to the Video item when CameraMode is "video" and to the Camera item
            // otherwise.
            btnPass.Click += delegate(object b, RoutedEventArgs d) 
            {
                if (CameraMode == "video")
                {
                    cTestResult.SetResult((uint)Auto_All_Test.NVItemResult.Video, (int)Auto_All_Test.ResultName.Pass);
                }
                else
                {
                    cTestResult.SetResult((uint)Auto_All_Test.NVItemResult.Camera, (int)Auto_All_Test.ResultName.Pass);
                }

                NavigationService.GoBack(); 
            };

            btnFail.Click += delegate(object b, RoutedEventArgs d) 
            {             
                // A failure also raises the global stop flag before the result is recorded.
                Auto_All_Test.bTestStop = true;

                if (CameraMode == "video")
                {
                    cTestResult.SetResult((uint)Auto_All_Test.NVItemResult.Video, (int)Auto_All_Test.ResultName.Fail);
                }
                else
                {
                    cTestResult.SetResult((uint)Auto_All_Test.NVItemResult.Camera, (int)Auto_All_Test.ResultName.Fail);
                }
                                
                NavigationService.GoBack();                 
            };
        }
        #endregion
    }
}
