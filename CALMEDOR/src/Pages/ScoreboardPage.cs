/*
 * Declares, for a scoreboard page, a team record with optional id and logo fields, an empty
 * context class, and two case-insensitive word sets of name suffixes and conjunctions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;

namespace CALMEDOR.Pages
{
    public partial class ScoreboardPage : ContentPage
    {
        /// <summary>
        /// Omitted optional members default to Guid.Empty and null logo URLs.
        /// </summary>
        private sealed record TeamData(
            string TeamName,
            string Team,
            Guid SelectedTeamId = default,
            string LogoUrl = null,
            string SelectedTeamLogoUrl = null);

        private sealed partial class ScoreboardContext
        {
            public ScoreboardContext()
            {
            }
        }

        /// <summary>
        /// Matching ignores case, so entries that differ only in ASCII case, such as JR and Jr,
        /// count as one member.
        /// </summary>
        private static readonly HashSet<string> _suffixes = new(StringComparer.OrdinalIgnoreCase)
        {
            "JR", "II", "SR", "III", "IV", "ʟʟᴄ", "Jr", "Sr", "jr", "sr", "ɪɪ", "ɪɪɪ", "ɪᴠ"
        };
        private static readonly HashSet<string> _conjunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "and", "&"
        };
    }
}
