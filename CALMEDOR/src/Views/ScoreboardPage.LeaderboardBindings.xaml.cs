/*
 * Groups static accessors that read, write and locate the ScoreboardViewModel values behind the
 * page's leaderboard: playoff text, panel visibility, title, record list, and the user's team
 * rank, name, week points, minutes remaining and contest score. Each value has a getter that pairs
 * the value with a true flag, a setter, and one or two source methods that return the objects to
 * watch for changes. Values kept on the view model's UsersTeamContestScore have a second source
 * method for that nested object. The methods share no state, and each takes the view model as its
 * only input.
 */
namespace CALMEDOR.Views {
    using System;
    using CALMEDOR.Shared.Models;
    using CALMEDOR.ViewModels;
    using MvvmHelpers;
    using Xamarin.Forms;

    public partial class ScoreboardPage : ContentPage {
        /// <summary>
        /// With a view model this returns the text paired with true; with none it returns default,
        /// that is (null, false), so the flag tells a missing source apart from null text.
        /// </summary>
        private static ValueTuple<string, bool> GetPlayoffsInfo2(ScoreboardViewModel viewModel) {
            if (viewModel != null) {
                return (viewModel.PlayoffsInfo2, true);
            }
            return default;
        }

        /// <summary>
        /// Writes only when a view model exists; on null the value is dropped without error.
        /// </summary>
        private static void SetPlayoffsInfo2(ScoreboardViewModel viewModel, string value) {
            if (viewModel != null) {
                viewModel.PlayoffsInfo2 = value;
            }
        }

        /// <summary>
        /// The view model is the only object whose changes affect this value, so it is the single
        /// source.
        /// </summary>
        private static object PlayoffsInfo2Source(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        /// <summary>
        /// On null the default tuple is (false, false), so a missing view model reads like a hidden
        /// panel unless the caller checks the second item.
        /// </summary>
        private static ValueTuple<bool, bool> GetShowLeaderboardPanel(ScoreboardViewModel viewModel) {
            if (viewModel != null) {
                return (viewModel.ShowLeaderboardPanel, true);
            }
            return default;
        }

        private static void SetShowLeaderboardPanel(ScoreboardViewModel viewModel, bool value) {
            if (viewModel != null) {
                viewModel.ShowLeaderboardPanel = value;
            }
        }

        private static object ShowLeaderboardPanelSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        private static ValueTuple<string, bool> GetLeaderboardTitle(ScoreboardViewModel viewModel) {
            if (viewModel != null) {
                return (viewModel.LeaderboardTitle, true);
            }
            return default;
        }

        private static void SetLeaderboardTitle(ScoreboardViewModel viewModel, string value) {
            if (viewModel != null) {
                viewModel.LeaderboardTitle = value;
            }
        }

        private static object LeaderboardTitleSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        /// <summary>
        /// Hands out the view model's collection reference, so changes to its items reach whoever
        /// holds it; default gives (null, false).
        /// </summary>
        private static ValueTuple<ObservableRangeCollection<TeamContestScoreForMobile>, bool> GetLeaderboardRecords(ScoreboardViewModel viewModel) {
            if (viewModel != null) {
                return (viewModel.LeaderboardRecords, true);
            }
            return default;
        }

        /// <summary>
        /// Replaces the collection reference on the view model rather than its items.
        /// </summary>
        private static void SetLeaderboardRecords(ScoreboardViewModel viewModel, ObservableRangeCollection<TeamContestScoreForMobile> value) {
            if (viewModel != null) {
                viewModel.LeaderboardRecords = value;
            }
        }

        private static object LeaderboardRecordsSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        /// <summary>
        /// Reads through two levels: a null view model or a null UsersTeamContestScore both give
        /// (0, false), so (0, true) is a real rank while (0, false) means no user score is present.
        /// </summary>
        private static ValueTuple<int, bool> GetUserRank(ScoreboardViewModel viewModel) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                return (score.Rank, true);
            }
            return default;
        }

        /// <summary>
        /// The rank is stored on the score object, not the view model, so with no score loaded the
        /// value is discarded.
        /// </summary>
        private static void SetUserRank(ScoreboardViewModel viewModel, int value) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                score.Rank = value;
            }
        }

        /// <summary>
        /// Rank changes when the view model swaps its UsersTeamContestScore or when that object's
        /// Rank changes; this returns the first of those two sources.
        /// </summary>
        private static object UserRankSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        /// <summary>
        /// Returns the nested score object as the second source; it reads viewModel directly, so it
        /// requires a non-null view model.
        /// </summary>
        private static object UserRankScoreSource(ScoreboardViewModel viewModel) {
            return viewModel.UsersTeamContestScore;
        }

        /// <summary>
        /// Same two-step null handling as GetUserRank; a missing score gives (null, false).
        /// </summary>
        private static ValueTuple<string, bool> GetUserTeamName(ScoreboardViewModel viewModel) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                return (score.TeamName, true);
            }
            return default;
        }

        private static void SetUserTeamName(ScoreboardViewModel viewModel, string value) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                score.TeamName = value;
            }
        }

        private static object UserTeamNameSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        private static object UserTeamNameScoreSource(ScoreboardViewModel viewModel) {
            return viewModel.UsersTeamContestScore;
        }

        /// <summary>
        /// Example: a score with WeekPoints 12.5 yields (12.5m, true); with no score the result is
        /// (0m, false).
        /// </summary>
        private static ValueTuple<decimal, bool> GetUserWeekPoints(ScoreboardViewModel viewModel) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                return (score.WeekPoints, true);
            }
            return default;
        }

        private static void SetUserWeekPoints(ScoreboardViewModel viewModel, decimal value) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                score.WeekPoints = value;
            }
        }

        private static object UserWeekPointsSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        private static object UserWeekPointsScoreSource(ScoreboardViewModel viewModel) {
            return viewModel.UsersTeamContestScore;
        }

        /// <summary>
        /// A missing score gives (0, false), which differs from a real zero minutes only by the
        /// flag.
        /// </summary>
        private static ValueTuple<int, bool> GetUserTeamMinutesRemaining(ScoreboardViewModel viewModel) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                return (score.TeamMinutesRemaining, true);
            }
            return default;
        }

        private static void SetUserTeamMinutesRemaining(ScoreboardViewModel viewModel, int value) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                score.TeamMinutesRemaining = value;
            }
        }

        private static object UserTeamMinutesRemainingSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        /// <summary>
        /// As with the other score sources, a non-null view model is required here.
        /// </summary>
        private static object UserTeamMinutesRemainingScoreSource(ScoreboardViewModel viewModel) {
            return viewModel.UsersTeamContestScore;
        }

        private static ValueTuple<decimal, bool> GetUserContestScore(ScoreboardViewModel viewModel) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                return (score.ContestScore, true);
            }
            return default;
        }

        /// <summary>
        /// Updates ContestScore on the shared score object, so every getter reading that object
        /// sees the new value.
        /// </summary>
        private static void SetUserContestScore(ScoreboardViewModel viewModel, decimal value) {
            var score = viewModel?.UsersTeamContestScore;
            if (score != null) {
                score.ContestScore = value;
            }
        }

        private static object UserContestScoreSource(ScoreboardViewModel viewModel) {
            return viewModel;
        }

        private static object UserContestScoreScoreSource(ScoreboardViewModel viewModel) {
            return viewModel.UsersTeamContestScore;
        }
    }
}
