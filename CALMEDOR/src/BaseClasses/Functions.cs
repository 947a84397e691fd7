namespace CALMEDOR.BaseClasses
{
    public static class Functions
    {
        /// <summary>
        /// Returning true from OnBackButtonPressed consumes the hardware back press, so back on a
        /// root page does not leave the app.
        /// </summary>
        public static bool PreventUserBackOut() => true;
    }
}
