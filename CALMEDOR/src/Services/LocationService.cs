using System.Threading.Tasks;
using Microsoft.Maui.Devices.Sensors;

namespace CALMEDOR.Services
{
    /// <summary>
    /// Reads the device location through MAUI's Geolocation.
    /// </summary>
    public class LocationService : ILocationService
    {
        public Task<Location> GetLocationAsync() => Geolocation.Default.GetLocationAsync();
    }
}
