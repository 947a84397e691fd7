using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Plugin.Maui.Audio;
using FFImageLoading.Work;
using CALMEDOR.Pages;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Microsoft.Maui.Platform;
using Microsoft.Maui;
using Microsoft.Extensions.Logging;
using Mopups.Pages;
using Microsoft.Maui.Dispatching;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupAddDropPlayersPage : ContentPage
{

}
