/*
 * Builds the playoffs page by loading one season's playoff data synchronously and printing each
 * weekly pick's week, fantasist name, matchup and points to the console.
 */
using System;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class PlayoffsDYNCONPage : ContentPage
    {
        public PlayoffsDYNCONPage()
        {
            InitializeComponent();

            var year = 2025; // or last completed season
            var playoffsTask = PlayoffExtractor.ExtractPlayoffDYNCON(year);
            // The constructor blocks here until extraction finishes, so Result is ready next; a
            // failed task throws an AggregateException here.
            playoffsTask.Wait();
            var playoffsDYNCON = playoffsTask.Result;

            foreach (var pick in playoffsDYNCON.weeklyTop300)
            {
                Console.WriteLine($"Week {pick.week}: {pick.fantasist.FirstName} {pick.fantasist.LastName} — {pick.Team1} vs {pick.Team2} => {pick.points} pts");
            }
        }
    }
}
