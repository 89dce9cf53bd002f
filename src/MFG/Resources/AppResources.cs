namespace MFG.Resources
{
    /// <summary>
    /// The app's string resources (MFG.Resources, which App.xaml.cs imports); the app reads none of them.
    /// </summary>
    public class AppResources
    {
    }
}
