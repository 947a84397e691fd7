using CALMEDOR.Data;
using CALMEDOR.Models;
using CALMEDOR.Services;
using CALMEDOR.Views;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.Messaging;
using CALMEDOR.Messages;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupReviewPage : ContentPage
{
    private sealed partial class ReviewScope
    {
        /// <summary>
        /// Takes no arguments and does no work, so every field keeps its default value.
        /// </summary>
        public ReviewScope()
        {
        }
    }
}
