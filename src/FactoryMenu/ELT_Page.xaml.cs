/*
 * Runs an automatic hardware test loop that opens five test pages one after another (LCD,
 * ringtone, vibrator, camera mode, camera preview) and repeats the sequence a requested number of
 * times or endlessly. On first navigation the page reads the "REP" query value, builds an ordered
 * delegate chain of the five launchers and starts a one-shot timer that opens the first page. Each
 * launcher writes the mode, current round and maximum into ELT_AutoTestClass, hooks
 * LayoutRoot.Loaded and navigates away. When this page loads again, Automatic_Test_CB reads
 * ELT_AutoTest_rettype to pick the next launcher, start a new round or leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Navigation;

namespace FactoryMenu
{
	public partial class ELT_Page : Microsoft.Phone.Controls.PhoneApplicationPage
	{
		#region variable
		/// <summary>
		/// Multicast delegate combining the five launchers; the order of the += lines in
		/// OnNavigatedTo fixes the order of the invocation list.
		/// </summary>
		private delProcHandler procHandlerAll;
		/// <summary>
		/// Invocation list of procHandlerAll: index 0 is LCD, 1 ringtone, 2 vibrator, 3 camera
		/// mode, 4 camera preview. Automatic_Test_CB depends on this order. The initial five-slot
		/// array is replaced in OnNavigatedTo.
		/// </summary>
		private Delegate[] dels = new Delegate[5];
		/// <summary>
		/// One-shot timer that defers the first navigation out of OnNavigatedTo by 10 ms.
		/// </summary>
		private DispatcherTimer m_timer2Run = new DispatcherTimer();
		/// <summary>
		/// Round counter starting at 1; a maximum of -1 means repeat without end.
		/// </summary>
		private int m_repetition_cur = 0;
		private int m_repetition_max = 0;
		private int m_repetition = 0;
		
		/// <summary>
		/// Lets setup run only on the first navigation. Returning from a test page calls
		/// OnNavigatedTo again, but the flag is already false, so the chain is not rebuilt.
		/// </summary>
		private bool m_bELT_PageEnter = false;
		#endregion
		
		#region "Initialize"
        public ELT_Page()
		{
			this.InitializeComponent();
			m_bELT_PageEnter = true;
			
			// Set for the whole run and cleared again on both exit paths in Automatic_Test_CB.
			ELT_GlobalClass.b_AllKey = true;
		}
		#endregion
		
		#region "OnNavigatedTo and Timer2Run_Tick"
		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
			if(m_bELT_PageEnter)
			{
				m_bELT_PageEnter = false;
				String str_size;
				
				if (this.NavigationContext.QueryString.ContainsKey("REP"))
    				str_size = this.NavigationContext.QueryString["REP"];
				else
				{
    				str_size = "false";
    				MessageBox.Show("ELT_Page QueryString Error");
    				return;
				}
				
				// "InfiniteTime" maps to -1. Any other value must parse as Int16, or Convert
				// throws; for example, "3" gives 3.
				if(str_size.CompareTo("InfiniteTime") == 0)
				{
					m_repetition = -1;
				}
				else
				{
					m_repetition = Convert.ToInt16(str_size);
				}
					
				m_repetition_cur = 1;
				m_repetition_max = m_repetition;
				procHandlerAll += new delProcHandler(launch_lcd);
				procHandlerAll += new delProcHandler(launch_ringtone);
				procHandlerAll += new delProcHandler(launch_vibrator);
				procHandlerAll += new delProcHandler(launch_camera_mode);
				procHandlerAll += new delProcHandler(launch_camera_preview);
				dels = procHandlerAll.GetInvocationList();
				
				m_timer2Run.Interval = new TimeSpan(0, 0, 0, 0, 10); //10ms
				m_timer2Run.Tick += new EventHandler(Timer2Run_Tick);
				m_timer2Run.Start();
			}
		}
			
		void Timer2Run_Tick(object sender, EventArgs e)
		{
			// Stopping and unhooking makes this tick fire only once.
			m_timer2Run.Stop();
			m_timer2Run.Tick -= new EventHandler(Timer2Run_Tick);
			do_1_turn(m_repetition);
		}
		#endregion
		
		#region "Automatic_Test"
		/// <summary>
		/// Resets the counters and starts a round at dels[0], the LCD test.
		/// </summary>
		private void do_1_turn(int repetition_max)
		{
			m_repetition_cur = 1;
			m_repetition_max = repetition_max;
			dels[0].DynamicInvoke(true, m_repetition_cur, repetition_max);
		}
		
		private void launch_lcd(bool mode, int cur, int max)
		{
			try
			{
				ELT_AutoTestClass.ELT_AutoTest_mode = mode;
				ELT_AutoTestClass.ELT_AutoTest_cur = cur;
				ELT_AutoTestClass.ELT_AutoTest_max = max;
				// Hooked before navigating so that LayoutRoot_Loaded fires when this page is shown
				// again. The handler unhooks itself, so each launch leaves exactly one
				// subscription.
				LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
				this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT1_LCD.xaml?pageName=Automatic Mode", UriKind.Relative));
			}
			catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
		}
		
		private void launch_ringtone(bool mode, int cur, int max)
		{
			ELT_AutoTestClass.ELT_AutoTest_mode = mode;
			ELT_AutoTestClass.ELT_AutoTest_cur = cur;
			ELT_AutoTestClass.ELT_AutoTest_max = max;
			LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
			this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT2_Ringtone.xaml?pageName=Automatic Mode", UriKind.Relative));
		}

		private void launch_vibrator(bool mode, int cur, int max)
		{
			ELT_AutoTestClass.ELT_AutoTest_mode = mode;
			ELT_AutoTestClass.ELT_AutoTest_cur = cur; 
			ELT_AutoTestClass.ELT_AutoTest_max = max;		
			LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
			this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT3_Vibrator.xaml?pageName=Automatic Mode", UriKind.Relative));
		}
		
		private void launch_camera_mode(bool mode, int cur, int max)
		{
			ELT_AutoTestClass.ELT_AutoTest_mode = mode;
			ELT_AutoTestClass.ELT_AutoTest_cur = cur; 
			ELT_AutoTestClass.ELT_AutoTest_max = max;		
			LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
			this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT4_CameraMode.xaml?pageName=Automatic Mode", UriKind.Relative));
		}

		private void launch_camera_preview(bool mode, int cur, int max)
		{
			ELT_AutoTestClass.ELT_AutoTest_mode = mode;
			ELT_AutoTestClass.ELT_AutoTest_cur = cur; 
			ELT_AutoTestClass.ELT_AutoTest_max = max;		
			LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
			this.NavigationService.Navigate(new Uri(App.MainFolderName + "/2.ELT Mode/2.Manual Mode/ELT4_CameraPreview.xaml?pageName=Automatic Mode", UriKind.Relative));
		}
		
		public void Automatic_Test_CB()
		{
			try
			{
				// A value of -1 aborts the run. It restores ambient light control, drops the
				// launchers and leaves the page.
				if(ELT_AutoTestClass.ELT_AutoTest_rettype == -1)//backkey
				{
					BacklightComIF MyBacklightIF = BacklightComIF.Default;
					MyBacklightIF.ALCControl((int)AmbientLightControlMode.OPEN);
					
					m_bELT_PageEnter = false;
					procHandlerAll -= new delProcHandler(launch_lcd);
					procHandlerAll -= new delProcHandler(launch_ringtone);
					procHandlerAll -= new delProcHandler(launch_vibrator);
					procHandlerAll -= new delProcHandler(launch_camera_mode);
					procHandlerAll -= new delProcHandler(launch_camera_preview);
					ELT_GlobalClass.b_AllKey = false;
					if (this.NavigationService.CanGoBack)
                    {
						this.NavigationService.GoBack();
                    }
					else{
						Keybd_event MyKeybd_event = Keybd_event.Default;
						MyKeybd_event.KeyPress((int)KeyCode.VK_ESCAPE);
					}	
				}
				else if(ELT_AutoTestClass.ELT_AutoTest_rettype < 4)//others
				{
					// Values 0 to 3 launch the next test; for example, 1 (ringtone finished)
					// invokes dels[2], the vibrator.
					dels[ELT_AutoTestClass.ELT_AutoTest_rettype + 1].DynamicInvoke(true, m_repetition_cur, m_repetition_max);
				}
				else//camera preview
				{
					// Any value of 4 or above means camera preview finished, so a round is
					// complete.
					if(m_repetition_max == -1)
					{
						m_repetition_cur ++ ;
						dels[0].DynamicInvoke(true, m_repetition_cur, m_repetition_max);
					}
					else
					{
						// Post-increment compares before counting. With max 3, rounds end at cur 1
						// and 2 and launch rounds 2 and 3; at cur 3 the test fails and the run
						// ends.
						if((m_repetition_cur ++) < m_repetition_max)
						{
							dels[0].DynamicInvoke(true, m_repetition_cur, m_repetition_max);
						}
						else
						{
						    BacklightComIF MyBacklightIF = BacklightComIF.Default;
                    		MyBacklightIF.ALCControl((int)AmbientLightControlMode.OPEN);
							
							m_bELT_PageEnter = false;	
							// Resets the counter after the post-increment has pushed it past the
							// maximum.
							m_repetition_cur = 1;
							procHandlerAll -= new delProcHandler(launch_lcd);
							procHandlerAll -= new delProcHandler(launch_ringtone);
							procHandlerAll -= new delProcHandler(launch_vibrator);
							procHandlerAll -= new delProcHandler(launch_camera_mode);
							procHandlerAll -= new delProcHandler(launch_camera_preview);
							ELT_GlobalClass.b_AllKey = false;
							// If there is no back entry, an Escape key press is sent instead.
							if (this.NavigationService.CanGoBack)
                        	{
								this.NavigationService.GoBack();
                        	}
							else{
								Keybd_event MyKeybd_event = Keybd_event.Default;
								MyKeybd_event.KeyPress((int)KeyCode.VK_ESCAPE);
							}	
						}
					}
				}
			}
			catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
		}
		#endregion
		
		#region "LayoutRoot_Loaded"
		private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
			// Unhooked first so that later Loaded events from other causes do not advance the
			// sequence.
			LayoutRoot.Loaded -= new RoutedEventHandler(LayoutRoot_Loaded);
			Automatic_Test_CB();
		}
		#endregion
		
		/// <summary>
		/// Empty body, so size changes have no effect.
		/// </summary>
		private void PhoneApplicationPage_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			
		}
	}
}
