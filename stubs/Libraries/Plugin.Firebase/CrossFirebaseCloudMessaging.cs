// Stand-in for Plugin.Firebase's cloud messaging (Plugin.Firebase.CloudMessaging), which NuGet
// does not serve here. There is no Firebase service on this machine: the checks fail with an
// exception, which the callers catch, and no device token is ever given out.
using System;
using System.Threading.Tasks;

namespace Plugin.Firebase.CloudMessaging
{
    public interface IFirebaseCloudMessaging
    {
        Task CheckIfValidAsync();
        Task<string> GetTokenAsync();
    }

    public static class CrossFirebaseCloudMessaging
    {
        static readonly IFirebaseCloudMessaging current = new UnavailableCloudMessaging();

        public static IFirebaseCloudMessaging Current => current;

        sealed class UnavailableCloudMessaging : IFirebaseCloudMessaging
        {
            const string Reason = "Firebase Cloud Messaging is not available on this device.";

            public Task CheckIfValidAsync() => Task.FromException(new InvalidOperationException(Reason));

            public Task<string> GetTokenAsync() => Task.FromException<string>(new InvalidOperationException(Reason));
        }
    }
}
