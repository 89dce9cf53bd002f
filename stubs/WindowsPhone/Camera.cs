// Stand-in for the Microsoft.Phone camera classes (PhotoCamera, VideoCamera, CameraVisualizer):
// a camera initialises once a visualizer shows it; a photo or a recording is saved as a blank
// file to isolated storage (Photo.jpg, Video.mp4, with a thumbnail) and its path reported.
// Events come through the dispatcher, as the phone raises them off the caller's thread.
using System;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Threading;

namespace Microsoft.Phone
{
    public enum FlashMode { On = 1, Off = 2, Auto = 3 }

    public class ContentReadyEventArgs : EventArgs
    {
        internal ContentReadyEventArgs(string relativePath) { RelativePath = relativePath; }
        public string RelativePath { get; private set; }
    }

    public class AutoFocusCompletedEventArgs : EventArgs
    {
        internal AutoFocusCompletedEventArgs(bool succeeded) { Succeeded = succeeded; }
        public bool Succeeded { get; private set; }
    }

    public abstract class Camera : IDisposable
    {
        public event EventHandler Initialized;
        public event EventHandler<ContentReadyEventArgs> ThumbnailSavedToDisk;

        internal void Initialize()
        {
            Raise(() => Initialized?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>Saves NAME (and its thumbnail) blank to isolated storage; SAVED then gets its path.</summary>
        internal void Save(string name, Action<ContentReadyEventArgs> saved)
        {
            string thumbnail = System.IO.Path.GetFileNameWithoutExtension(name) + "_th.jpg";
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.CreateFile(name).Dispose();
                store.CreateFile(thumbnail).Dispose();
            }
            Raise(() => ThumbnailSavedToDisk?.Invoke(this, new ContentReadyEventArgs(thumbnail)));
            Raise(() => saved(new ContentReadyEventArgs(name)));
        }

        internal static void Raise(Action raise) { Dispatcher.Current.BeginInvoke(raise); }

        public void Dispose() { }
    }

    public sealed class PhotoCamera : Camera
    {
        public FlashMode FlashMode { get; set; }
        public event EventHandler<ContentReadyEventArgs> ImageSavedToDisk;
        public event EventHandler<AutoFocusCompletedEventArgs> AutoFocusCompleted;

        public void Focus()
        {
            PhoneState.Phone.Log("PhotoCamera.Focus()");
            Raise(() => AutoFocusCompleted?.Invoke(this, new AutoFocusCompletedEventArgs(true)));
        }

        public void CaptureImage()
        {
            PhoneState.Phone.Log("PhotoCamera.CaptureImage() = Photo.jpg");
            Save("Photo.jpg", e => ImageSavedToDisk?.Invoke(this, e));
        }
    }

    public sealed class VideoCamera : Camera
    {
        public bool IsRecording { get; private set; }
        public event EventHandler<ContentReadyEventArgs> RecordingStopped;

        public void StartRecording()
        {
            PhoneState.Phone.Log("VideoCamera.StartRecording()");
            IsRecording = true;
        }

        public void StopRecording()
        {
            PhoneState.Phone.Log("VideoCamera.StopRecording() = Video.mp4");
            IsRecording = false;
            Save("Video.mp4", e => RecordingStopped?.Invoke(this, e));
        }
    }

    /// <summary>The viewfinder: showing a camera initialises it.</summary>
    public class CameraVisualizer : FrameworkElement
    {
        public void SetSource(Camera camera) { camera.Initialize(); }
    }
}
