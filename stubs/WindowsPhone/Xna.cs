// Stand-in for the XNA parts the app uses: TitleContainer opens the app's content files;
// a SoundEffect plays (the device log shows it) what it was read from.
using System;
using System.IO;

namespace Microsoft.Xna.Framework
{
    public static class TitleContainer
    {
        public static Stream OpenStream(string name)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, name.Replace('\\', '/')));
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public sealed class SoundEffect : IDisposable
    {
        internal string Name;

        public static SoundEffect FromStream(Stream stream)
        {
            return new SoundEffect { Name = Path.GetFileName((stream as FileStream)?.Name) };
        }

        public SoundEffectInstance CreateInstance() { return new SoundEffectInstance { Effect = this }; }
        public bool IsDisposed { get; private set; }
        public void Dispose() { IsDisposed = true; }
    }

    public sealed class SoundEffectInstance : IDisposable
    {
        internal SoundEffect Effect;

        public bool IsLooped { get; set; }
        public float Volume { get; set; } = 1;
        public bool IsDisposed { get; private set; }

        public void Play() { PhoneState.Phone.Log("SoundEffect.Play(" + Effect.Name + (IsLooped ? ", looped)" : ")")); }
        public void Stop() { PhoneState.Phone.Log("SoundEffect.Stop(" + Effect.Name + ")"); }
        public void Dispose() { IsDisposed = true; }
    }
}

// Namespaces the app imports without taking a type from them: a namespace exists only by a type.
namespace Microsoft.Xna.Framework.GamerServices { internal static class Imported { } }
namespace Microsoft.Xna.Framework.Graphics { internal static class Imported { } }
namespace Microsoft.Xna.Framework.Input.Touch { internal static class Imported { } }
namespace Microsoft.Xna.Framework.Media { internal static class Imported { } }
namespace Microsoft.Phone.Info { internal static class Imported { } }
namespace Microsoft.Phone.Net.NetworkInformation { internal static class Imported { } }
namespace Microsoft.Phone.Media { internal static class Imported { } }
namespace Microsoft.Phone.Tasks { internal static class Imported { } }
namespace System.Windows.Media.Effects { internal static class Imported { } }
