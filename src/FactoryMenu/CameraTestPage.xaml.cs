/*
 * Runs a camera test page that takes one photo or one short video, then navigates back and leaves
 * the saved file's relative path in shared settings. OnNavigatedTo reads the cameraMode query
 * value into TestMode. TestMode decides whether mediaPath, CameraMode and CameraAutoTest use the
 * static CameraDevice members or the CameraQtest ones, and then a PhotoCamera or VideoCamera is
 * built. After the camera raises Initialized, key presses start the test: a photo goes through
 * autofocus, a one-second timer and CaptureImage, while a video records until the counting timer
 * stops it. The save handlers write the path and call GoBack, and testStart stops a second press
 * from starting another capture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Windows.Resources;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Phone;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Devices;
using System.Threading;

namespace FactoryMenu
{
    public partial class CameraTestPage : PhoneApplicationPage
    {
        #region SoundDevice를 위한 변수
        /// <summary>
        /// Sound-control object used by InitSoundDevice for headset routing and volume;
        /// InitSoundDevice assigns SoundComm.Default to it again.
        /// </summary>
        SoundComm cSoundComm = SoundComm.Default;

        /// <summary>
        /// Receives the volume read by GetVolume in InitSoundDevice just before SetVolume raises
        /// the volume to S_Volume.S_MAX.
        /// </summary>
        uint m_VolumeBackup;
        #endregion SoundDevice를 위한 변수

        # region Camera Member Value
        /// <summary>
        /// Holds either a PhotoCamera or a VideoCamera, and the handlers branch on its runtime
        /// type. Any earlier instance is disposed before a new one is assigned, and the camera is
        /// disposed again when the page is left.
        /// </summary>
        private Camera cam;
        private CameraVisualizer viewfinder;
        /// <summary>
        /// Reads and writes the static MediaPath of CameraDevice when TestMode is exactly "Device".
        /// Otherwise it uses CameraQtest, which includes the case where TestMode is still null.
        /// </summary>
        private string mediaPath
        {
            get
            {
                if (this.TestMode == "Device")
                {
                    return CameraDevice.MediaPath;
                }
                return CameraQtest.MediaPath;
            }
            set
            {
                if (this.TestMode == "Device")
                {
                    CameraDevice.MediaPath = value;
                }
                else
                {
                    CameraQtest.MediaPath = value;
                }
            }
        }
        
        private string thumbnailPath { get; set; }

        /// <summary>
        /// Returns the mode string from the selected settings class. OnNavigatedTo and
        /// InitButtonFocus act on "video" and "photo", and any other value creates no camera.
        /// </summary>
        private string CameraMode
        {
            get
            {
                if (TestMode == "Device")
                {
                    return CameraDevice.CameraMode;
                }
                return CameraQtest.CameraMode;
            }
        }

        /// <summary>
        /// Always false in Device mode, so only the CameraQtest settings can put the key handling
        /// into auto mode. In auto mode key 91 starts a capture instead of leaving the page.
        /// </summary>
        private bool CameraAutoTest
        {
            get
            {
                if (this.TestMode == "Device")
                {
                    return false;
                }
                return CameraQtest.TestModeAuto;
            }
        }

        /// <summary>
        /// Set from the cameraMode query string in OnNavigatedTo; it stays null when that key is
        /// absent, which selects CameraQtest.
        /// </summary>
        private string TestMode { get; set; }

        /// <summary>
        /// Set by OnCameraInitialized. Both key branches and the exit path do nothing until it is
        /// true.
        /// </summary>
        private bool CameraInit { get; set; }

        /// <summary>
        /// Set when a key press starts a capture. Both key branches then ignore further presses,
        /// and the exit path also requires it to be false.
        /// </summary>
        private bool testStart { get; set; }

        /// <summary>
        /// Starts as LandscapeLeft, so a first OrientationChanged to LandscapeLeft does not apply
        /// the 0-degree rotation again.
        /// </summary>
        private Microsoft.Phone.Controls.PageOrientation _currentOrientation = PageOrientation.LandscapeLeft;


        #endregion Camera Member Value

        #region Camera Initialized

        /// <summary>
        /// Creates a 640 by 480 viewfinder in the top-left cell of LayoutRoot. The camera is
        /// attached later by SetSource in InitializeVideo or InitializeStill.
        /// </summary>
        private void InitViewfinder()
        {
            viewfinder = new CameraVisualizer();
            viewfinder.Width = 640;
            viewfinder.Height = 480;
            LayoutRoot.Children.Add(viewfinder);
            viewfinder.SetValue(Grid.RowProperty, 0);
            viewfinder.SetValue(Grid.ColumnProperty, 0);
            viewfinder.SetValue(Canvas.LeftProperty, 0.0);
            viewfinder.SetValue(Canvas.TopProperty, 0.0);
        }
        /// <summary>
        /// Shared timer. InitTimer sets it up as the video counter, and phCam_AutoFocusCompleted
        /// replaces it with a one-shot capture delay in photo mode.
        /// </summary>
        DispatcherTimer DT;
        private void InitTimer()
        {
            // Captured by the tick lambda instead of being stored in a field, so the count carries
            // over between ticks of this timer.
            TimeSpan RecordingTime = new TimeSpan(0, 0, 0);
            DT = new DispatcherTimer();
            DT.Interval = new TimeSpan(0, 0, 1);
            DT.Tick += new EventHandler(
                (object s, EventArgs args) =>
                {
                    // Ticks come once a second. Ticks one to five raise the count to 00:00:05 and
                    // show "01" to "05". The sixth tick calls capture_Clicked, which stops the
                    // recording, and then stops the timer.
                    if (RecordingTime >= new TimeSpan(0, 0, 5))
                    {
                        this.capture_Clicked(this, null);
                        DT.Stop();
                    }
                    else
                    {
                        RecordingTime += DT.Interval;

                        // TimeSpan.ToString gives hh:mm:ss, so Substring(6, 2) takes the seconds;
                        // for example, 00:00:03 shows "03".
                        Button_Focus.Content = RecordingTime.ToString().Substring(6, 2);
                    }

                }
                );
        }

        /// <summary>
        /// In video mode the button shows the seconds counter; in photo mode it is shifted by -300
        /// on the left and top. The LostFocus handler takes focus straight back, so key events keep
        /// arising inside the page.
        /// </summary>
        private void InitButtonFocus()
        {
            if (this.CameraMode == "video")
            {
                Button_Focus.Content = "00";
                Button_Focus.Margin = new Thickness(-10, -10, -10, -10);
            }
            else
            {
                Button_Focus.Margin = new Thickness(-300, -300, -10, -10);
            }

            Button_Focus.LostFocus += (object s, RoutedEventArgs args) =>
            {
                Button_Focus.Focus();
            };

        }
        /// <summary>
        /// Builds the viewfinder and the video timer before any navigation happens. It also takes
        /// both autofocus images out of LayoutRoot, so they appear only when a key press or an
        /// autofocus result adds them back.
        /// </summary>
        public CameraTestPage()
        {
            try
            {
                InitializeComponent();
                this.SupportedOrientations = SupportedPageOrientation.Landscape;
                this.InitViewfinder();
                this.InitTimer();

                this.testStart = false;
                this.CameraInit = false;
                this.Loaded += (object s, RoutedEventArgs args) =>
                {
                    Button_Focus.Focus();
                };

                // 초기에 이미지 Remove
                if (this.LayoutRoot.Children.Contains(image_AF_green))
                {
                    this.LayoutRoot.Children.Remove(image_AF_green);
                }
                // The Contains checks keep removal and the later Add calls from acting twice;
                // adding an element that is already a child throws in Silverlight.
                if (this.LayoutRoot.Children.Contains(image_AF_red))
                {
                    this.LayoutRoot.Children.Remove(image_AF_red);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("MainPage() : " + ex.Message);
            }
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Releases the camera whenever the page is left, including on the GoBack calls made
            // after a save or on exit.
            if (this.cam != null)
            {
                this.cam.Dispose();
            }
            base.OnNavigatingFrom(e);
        }

        /// <summary>
        /// TestMode must be set before InitButtonFocus and the switch, because both read CameraMode
        /// through it. An unmatched mode creates no camera, so Initialized never fires and the key
        /// handler is never attached.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs args)
        {
            if (this.NavigationContext.QueryString.ContainsKey("cameraMode"))
            {
                this.TestMode = this.NavigationContext.QueryString["cameraMode"];
            }

            this.InitButtonFocus();

            try
            {
                // Initialize and display the PhotoCamera or VideoCamera
                // depending on the selected content type, where
                // InitializeStill and InitializeVideo are methods that
                // instantiate the PhotoCamera or VideoCamera objects.
                switch (this.CameraMode)
                {
                    case "video":
                        this.InitializeVideo();
                        break;
                    case "photo":
                        this.InitializeStill();
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("OnNavigatedTo : " + ex.Message);
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Key code 130 starts a capture only in manual mode. Key 91 leaves the page in manual mode
        /// and starts a capture in auto mode. Both keys need CameraInit to be true and testStart to
        /// be false.
        /// </summary>
        private void MainPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.PlatformKeyCode == 130)
            {
                if (this.CameraAutoTest == false)
                {
                    if (this.cam is PhotoCamera)
                    {
                        if ((this.CameraInit == true) && (this.testStart == false))
                        {
                            this.testStart = true;
                            var photoCamera = (PhotoCamera)this.cam;
                            // Photo mode only starts focusing here. The capture follows from
                            // AutoFocusCompleted, and the red image stays up until that handler
                            // swaps it for green or its timer removes it.
                            photoCamera.Focus();

                            if (this.LayoutRoot.Children.Contains(image_AF_red) == false)
                            {
                                // 초기에 Remove 시켜서 다시 Add 하는식으로 화면 구성                                    
                                this.LayoutRoot.Children.Add(image_AF_red);
                            }
                        }
                    }
                    else if (this.cam is VideoCamera)
                    {
                        if ((this.CameraInit == true) && (this.testStart == false))
                        {
                            this.testStart = true;
                            // For video, capture_Clicked starts the recording and the counter
                            // timer straight away.
                            this.capture_Clicked(sender, null);
                        }
                    }

                }
            }
            else if (e.PlatformKeyCode == 91)
            {
                if (this.CameraAutoTest == false)
                {
                    if ((this.testStart == false) && (this.CameraInit))
                    {
                        // Writes the literal EXIT into the selected settings class in place of a
                        // media path, then goes back.
                        this.mediaPath = "EXIT";
                        this.NavigationService.GoBack();
                        return;
                    }
                }
                else
                {
                    if (this.cam is PhotoCamera)
                    {
                        if ((this.CameraInit == true) && (this.testStart == false))
                        {
                            this.testStart = true;
                            var photoCamera = (PhotoCamera)this.cam;
                            photoCamera.Focus();

                            if (this.LayoutRoot.Children.Contains(image_AF_red) == false)
                            {
                                // 초기에 Remove 시켜서 다시 Add 하는식으로 화면 구성                                    
                                this.LayoutRoot.Children.Add(image_AF_red);
                            }

                        }
                    }
                    else if (this.cam is VideoCamera)
                    {
                        if ((this.CameraInit == true) && (this.testStart == false))
                        {
                            this.testStart = true;
                            this.capture_Clicked(sender, null);
                        }
                    }

                }
            }
        }

        private void OnCameraInitialized(object sender, EventArgs args)
        {
            if (this.cam is PhotoCamera)
            {
                ((PhotoCamera)this.cam).FlashMode = FlashMode.Auto;
            }

            this.CameraInit = true;

            // The KeyDown change is posted to the Dispatcher because camera events can be raised
            // off the UI thread.
            Dispatcher.BeginInvoke(() =>
            {
                this.KeyDown -= MainPage_KeyDown;   // once, though the camera initializes on each return
                this.KeyDown += MainPage_KeyDown;
            });

        }

        /// <summary>
        /// Plays the focus sound, then on the UI thread swaps red for green only when focus
        /// succeeded. In every case it starts a one-second timer that removes both images and
        /// captures, so a failed focus still takes the photo, with red showing until the tick.
        /// </summary>
        void phCam_AutoFocusCompleted(object sender, Microsoft.Phone.AutoFocusCompletedEventArgs args)
        {
            this.PlaySound("Resource\\aflock.wav");
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (args.Succeeded)
                {
                    if (this.LayoutRoot.Children.Contains(image_AF_red))
                    {
                        this.LayoutRoot.Children.Remove(image_AF_red);
                    }

                    if (this.LayoutRoot.Children.Contains(image_AF_green) == false)
                    {
                        // 초기에 Remove 시켜서 다시 Add 하는식으로 화면 구성                                    
                        this.LayoutRoot.Children.Add(image_AF_green);
                    }
                }

                // Replaces the DT field. The tick stops the timer before anything else, so the
                // delayed capture runs once.
                DT = new DispatcherTimer();
                DT.Interval = new TimeSpan(0, 0, 1);
                DT.Tick += new EventHandler(
                                (object s, EventArgs arg) =>
                                {
                                    DT.Stop();
                                    if (this.LayoutRoot.Children.Contains(image_AF_red))
                                    {
                                        this.LayoutRoot.Children.Remove(image_AF_red);
                                    }

                                    if (this.LayoutRoot.Children.Contains(image_AF_green))
                                    {
                                        this.LayoutRoot.Children.Remove(image_AF_green);
                                    }
                                    this.capture_Clicked(sender, null);
                                }
                                );
                DT.Start();
            }));

        }

        #endregion Camera Initialized

        #region Camera Event Handle
        private void OnThumbnailSavedToDisk(object sender, ContentReadyEventArgs args)
        {
            // Relative path, inside isolated storage, of the thumbnail the camera wrote.
            this.thumbnailPath = args.RelativePath;
            var isoFile = IsolatedStorageFile.GetUserStoreForApplication();
            isoFile.FileExists(args.RelativePath);
       }

        /// <summary>
        /// Raised by ImageSavedToDisk for photos and by RecordingStopped for video. It stores the
        /// relative path through mediaPath and goes back on the UI thread, which in turn disposes
        /// the camera through OnNavigatingFrom.
        /// </summary>
        private void OnMediaSavedToDisk(object sender, ContentReadyEventArgs args)
        {
            IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication();
            isoFile.FileExists(args.RelativePath);

            Dispatcher.BeginInvoke(() =>
            {
                this.mediaPath = args.RelativePath;
                this.NavigationService.GoBack();
            });

        }
        #endregion Event Handle

        #region Camera Init Video/Still between

        /// <summary>
        /// Disposes any earlier camera, creates a VideoCamera, wires its three events and attaches
        /// it to the viewfinder. Any exception shows its full text in a message box.
        /// </summary>
        private void InitializeVideo()
        {
            try
            {
                if (this.cam != null)
                {
                    this.cam.Dispose();
                }
                this.cam = new VideoCamera();
                var videoCamera = (VideoCamera)this.cam;

                // Event handlers.
                videoCamera.Initialized += new EventHandler(OnCameraInitialized);
                // The end of a recording is handled as media saved, so stopping the recording ends
                // the test and navigates back.
                videoCamera.RecordingStopped += new EventHandler<ContentReadyEventArgs>(OnMediaSavedToDisk);
                videoCamera.ThumbnailSavedToDisk += new EventHandler<ContentReadyEventArgs>(OnThumbnailSavedToDisk);

                // Attach the video camera as the source for viewfinderBrush.
                this.viewfinder.SetSource(this.cam);
            }
            catch (Exception ex)
            {
                MessageBox.Show("InitializeVideo : " + ex.ToString());
            }
        }

        /// <summary>
        /// Same sequence as InitializeVideo but with a PhotoCamera. It also subscribes
        /// AutoFocusCompleted, which drives the photo capture after a key press.
        /// </summary>
        private void InitializeStill()
        {
            try
            {
                if (this.cam != null)
                {
                    this.cam.Dispose();
                }
                this.cam = new PhotoCamera();
                var photoCamera = (PhotoCamera)this.cam;

                // Event handlers.
                photoCamera.Initialized += new EventHandler(OnCameraInitialized);
                photoCamera.ImageSavedToDisk += new EventHandler<ContentReadyEventArgs>(OnMediaSavedToDisk);
                photoCamera.ThumbnailSavedToDisk += new EventHandler<ContentReadyEventArgs>(OnThumbnailSavedToDisk);
                photoCamera.AutoFocusCompleted += new System.EventHandler<Microsoft.Phone.AutoFocusCompletedEventArgs>(phCam_AutoFocusCompleted);

                // Attach the photo camera as the source for viewfinderBrush.
                this.viewfinder.SetSource(this.cam);
            }
            catch (Exception ex)
            {
                MessageBox.Show("InitializeStill : " + ex.ToString());
            }
        }
        #endregion Camera Init Video/Still between
        // 재생
        private void PlaySound(string SoundName)
        {
            // Loads the named file from the application package and plays it once at full volume.
            // The instance is not kept, and any failure only shows a message box.
            try
            {
                SoundEffect effect;
                using (var s = TitleContainer.OpenStream(SoundName)) //Xap에 들어있는 Resource를 Stream으로 읽어드림 
                    effect = SoundEffect.FromStream(s); //Stream을 사운드 이펙트로 변환
                SoundEffectInstance instance = effect.CreateInstance(); //효과음을 재생할 Player인스턴스 생성 

                instance.IsLooped = false; //반복여부 설정 (배경음악의 경우 True로 설정 할 수 있다.)
                instance.Volume = 1; //Player의 음량 설정 (1이 100%) 0.5이면 50%
                instance.Play(); //Player 재생 명령
            }
            catch (Exception e)
            {
                MessageBox.Show("PlaySound : " + e.Message);
            }
        }

        /// <summary>
        /// Photo mode captures a still. Video mode toggles: the first call starts the recording and
        /// the timer, and the next call, made by the timer tick, stops it.
        /// </summary>
        private void capture_Clicked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.cam is PhotoCamera)
                {
                    var photoCamera = (PhotoCamera)this.cam;
                    photoCamera.CaptureImage();
                }
                else if (this.cam is VideoCamera)
                {
                    var videoCamera = (VideoCamera)this.cam;

                    if (videoCamera.IsRecording == false)
                    {
                        videoCamera.StartRecording();
                        // The start is posted to the Dispatcher so that DT, a DispatcherTimer, is
                        // started from the UI thread.
                        Dispatcher.BeginInvoke(() =>
                                {
                                    // START Timer
                                    DT.Start();
                                });

                    }
                    else
                    {
                        videoCamera.StopRecording();
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("capture_Clicked : " + ex.ToString());
            }
        }

        /// <summary>
        /// Rotates the whole LayoutRoot about its centre. It reuses a RotateTransform already set
        /// there, or else installs one with origin (0.5, 0.5).
        /// </summary>
        private void RotateViewfinder(double rotateAngle)
        {
            RotateTransform lelemntRotate = null;
            if (this.LayoutRoot.RenderTransform != null && this.LayoutRoot.RenderTransform is RotateTransform)
            {
                lelemntRotate = (RotateTransform)this.LayoutRoot.RenderTransform;
            }
            else
            {
                lelemntRotate = new RotateTransform();
                this.LayoutRoot.RenderTransform = lelemntRotate;
                this.LayoutRoot.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
            }

            lelemntRotate.Angle = rotateAngle;
        }
        /// <summary>
        /// LandscapeRight always gives 180 degrees, and LandscapeLeft gives 0 only when coming from
        /// another orientation. Turning from LandscapeLeft to LandscapeRight and back sets 180 and
        /// then 0.
        /// </summary>
        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            PageOrientation newOrientation = e.Orientation;
            if (newOrientation == PageOrientation.LandscapeRight)
            {
                RotateViewfinder(180);
            }
            else if (newOrientation == PageOrientation.LandscapeLeft && _currentOrientation != newOrientation)
            {
                RotateViewfinder(0);
            }
            // Recorded after every change, including changes that apply no rotation.
            this._currentOrientation = e.Orientation;
        }

        #region SoundCamera 사운드 /카메라 초기화

        /// <summary>
        /// Switches output to the mono speakerphone only when the headset state is HEADSET_LEG_OUT,
        /// saves the current volume into m_VolumeBackup and sets the maximum volume. Each failing
        /// call shows its own message, and the remaining steps still run.
        /// </summary>
        private void InitSoundDevice()
        {
            int nHeadsetState = 0;

            cSoundComm = SoundComm.Default;
            m_VolumeBackup = 0;
            if (cSoundComm.GetHeadsetState(ref nHeadsetState) == true)
            {
                if (nHeadsetState == (int)HEADSET_STATE.HEADSET_LEG_OUT)
                {
                    // SPK로 설정
                    if (cSoundComm.SetSoundDevice((int)DeviceType.DT_SPKR_PHONE_MONO) == false)
                    {
                        MessageBox.Show("SoundDevice SetSoundDevice failed", "Error", MessageBoxButton.OK);
                    }
                }
            }
            else
            {
                MessageBox.Show("SoundDevice GetHeadsetState failed", "Error", MessageBoxButton.OK);
            }

            if (cSoundComm.GetVolume(ref m_VolumeBackup) == false)
            {
                MessageBox.Show("SoundDevice GetVolume failed", "Error", MessageBoxButton.OK);
            }

            if (cSoundComm.SetVolume((uint)S_Volume.S_MAX) == false)
            {
                MessageBox.Show("SoundDevice SetVolume failed", "Error", MessageBoxButton.OK);
            }
        }
        #endregion SoundCamera 사운드 /카메라 초기화

        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Gives focus to Button_Focus once LayoutRoot has loaded, like the Loaded handler set
            // in the constructor.
            Button_Focus.Focus();
        }
    }
}
