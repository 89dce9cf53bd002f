// Stand-in for MediaElement's playing: Play of a source that exists (a stream, or a content
// file of the app) plays it to its end (the blank placeholders end at once: MediaEnded); one
// that doesn't exist, or a stream closed before it is read, fails (MediaFailed). Stop ends it
// without MediaEnded.
using System;
using System.IO;
using PhoneState;

namespace System.Windows.Controls
{
    public partial class MediaElement
    {
        Stream stream;
        int played;

        public Uri Source { get; set; }
        public double Volume { get; set; } = 0.5;
        public event RoutedEventHandler MediaEnded;
        public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

        public void SetSource(Stream streamSource)
        {
            stream = streamSource;
            Source = null;
        }

        public void Play()
        {
            string name = stream != null ? "" : Source?.OriginalString ?? "";
            bool exists = stream != null || File.Exists(Path.Combine(AppContext.BaseDirectory, name));
            Phone.Log("MediaElement.Play(" + name + ")");
            int run = ++played;
            // Here MediaEnded follows on the next dispatcher turn; MediaElement raises it only
            // after the media plays through.
            Dispatcher.BeginInvoke(() =>
            {
                if (run != played)
                    return;
                if (exists && stream?.CanRead != false)   // the player reads its stream while it plays
                    MediaEnded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
                else
                    MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs { OriginalSource = this,
                        ErrorException = stream != null ? new ObjectDisposedException("stream") : new FileNotFoundException("No media at " + Source) });
            });
        }

        public void Stop() { played++; }
    }
}
