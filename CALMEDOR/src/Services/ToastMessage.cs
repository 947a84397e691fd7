using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;

namespace CALMEDOR
{
    /// <summary>
    /// IMessage for DependencyService: shows the text as a toast. The platform heads that supplied
    /// IMessage in the Xamarin version are not part of this build.
    /// </summary>
    public class ToastMessage : IMessage
    {
        public void ShortAlert(string message) => Toast.Make(message, ToastDuration.Short).Show();

        public void LongAlert(string message) => Toast.Make(message, ToastDuration.Long).Show();
    }
}
