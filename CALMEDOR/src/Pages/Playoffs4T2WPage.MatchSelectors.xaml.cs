using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    /// <summary>
    /// Playoffs4T2WPage. Inherits from ContentPage
    /// </summary>
    public partial class Playoffs4T2WPage : ContentPage
    {
        #region Private Methods

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a condition on a <see cref="PlayoffMatch"/> and the value for that condition from the <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        /// <returns>(cond, val)</returns>
        private (bool, bool) Match2DisplayPoints1(Playoffs4T2WPageViewModel? ppvm) => (ppvm?.Match2?.DisplayPoints, ppvm?.Match2 is not null) switch
        {
            (bool _DisplayPoints, true) => (_DisplayPoints, true),
            (_, _) => (default(bool), false),
        };

        /// <summary>
        /// Returns the <see cref="Playoffs4T2WPageViewModel"/> itself
        /// </summary>
        /// <param name="ppvm"></param>
        private object? ViewModel1(Playoffs4T2WPageViewModel? ppvm) => ppvm;

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        private object? Match2(Playoffs4T2WPageViewModel? ppvm) => ppvm is not null ? ppvm.Match2 : null;

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a value on a <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        private (decimal, bool) Match2DisplayPoints2(Playoffs4T2WPageViewModel? ppvm) => (ppvm?.Match2?.Team2Points, ppvm?.Match2 is not null) switch
        {
            (decimal _Team2Points, true) => (_Team2Points, true),
            (_, _) => (default(decimal), false),
        };

        /// <summary>
        /// Returns the <see cref="Playoffs4T2WPageViewModel"/> itself
        /// </summary>
        /// <param name="ppvm"></param>
        private object? ViewModel2(Playoffs4T2WPageViewModel? ppvm) => ppvm;

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        private object? Match3(Playoffs4T2WPageViewModel? ppvm) => ppvm is not null ? ppvm.Match2 : null;

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a property on a <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        private (Style?, bool) Match2StyleDisplayPoints(Playoffs4T2WPageViewModel? ppvm) => (ppvm?.Match2?.Team2Style, ppvm?.Match2 is not null) switch
        {
            (var _Team2Style, true) => (_Team2Style, true),
            (_, _) => (default(Style), false),
        };

        /// <summary>
        /// Returns the <see cref="Playoffs4T2WPageViewModel"/> itself
        /// </summary>
        /// <param name="ppvm"></param>
        private object? ViewModel3(Playoffs4T2WPageViewModel? ppvm) => ppvm;

        /// <summary>
        /// Converts a <see cref="Playoffs4T2WPageViewModel"/> to a <see cref="PlayoffMatch"/>
        /// </summary>
        /// <param name="ppvm"></param>
        private object? Match4(Playoffs4T2WPageViewModel? ppvm) => ppvm is not null ? ppvm.Match2 : null;

        #endregion Private Methods
    }
}
