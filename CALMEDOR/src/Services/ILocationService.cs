/*
 * Declares an asynchronous lookup whose Task yields a MAUI Location.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Devices.Sensors;

namespace CALMEDOR.Services
{
    public interface ILocationService
    {
        Task<Location> GetLocationAsync();
    }
}
