/*
 * Declares a private, sealed nested type inside the review page, whose constructor here does no
 * setup.
 */
using CALMEDOR.Services;
using Microsoft.Maui.Controls;
using CommunityToolkit.Mvvm.Messaging;

namespace CALMEDOR.Pages;

public partial class GlobalBidGroupReviewPage : ContentPage
{
    private sealed partial class ReviewScope
    {
        public ReviewScope()
        {
        }
    }
}
