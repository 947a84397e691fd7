/*
 * Provides static accessors that reach a scoreboard starting slot's Team1Player and read or write
 * one of its properties. Each getter returns a tuple whose second item tells whether the path
 * resolved. It gives the player's value with true when both the slot and its Team1Player are
 * non-null. Otherwise it gives the type's default (null, or 0 for decimal) with false. Each setter
 * writes only when both links exist and otherwise returns without effect. The numbered
 * GameStatusTextColor getters all read the same property.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
    /// <summary>
    /// A nested private class whose members are all static and take the slot as their only input,
    /// so it keeps no state of its own.
    /// </summary>
    private sealed class Team1PlayerBindings
    {
        /// <summary>
        /// Example: a slot whose Team1Player is null yields (null, false), so a caller can tell an
        /// absent player from a player whose color is itself null.
        /// </summary>
        private static (Color Item1, bool Item2) GetGameStatusColor(ScoreboardStartingSlotViewModel slot)
        {
            // The local is typed object and recast at each step of the path.
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusColor, true);
                }
            }
            // default(ValueTuple<Color, bool>) is (null, false), the result for a null slot or a
            // null Team1Player.
            return default(ValueTuple<Color, bool>);
        }

        /// <summary>
        /// Returns (Position, true) whenever the slot and player exist, even if Position itself is
        /// null, and (null, false) otherwise.
        /// </summary>
        private static (string Item1, bool Item2) GetPosition(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).Position, true);
                }
            }
            return default(ValueTuple<string, bool>);
        }
        /// <summary>
        /// Writes Position through the same guarded path. A missing slot or player makes the call a
        /// silent no-op, and the value is not stored anywhere.
        /// </summary>
        private static void SetPosition(ScoreboardStartingSlotViewModel slot, string value)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    ((ScoreboardPlayerViewModel)target).Position = value;
                    return;
                }
            }
        }

        /// <summary>
        /// Reads GameStatusTextColor exactly as the other numbered variants do; they differ only in
        /// name.
        /// </summary>
        private static (Color Item1, bool Item2) GetGameStatusTextColor1(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }

        /// <summary>
        /// A true flag with a null string means the player exists but has no headshot URL.
        /// </summary>
        private static (string Item1, bool Item2) GetHeadshotImageUrl(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).HeadshotImageUrl, true);
                }
            }
            return default(ValueTuple<string, bool>);
        }

        private static (Color Item1, bool Item2) GetGameStatusTextColor2(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }

        /// <summary>
        /// Pairs with SetFirstInitialAndLastName below, which follows the same null-guarded path.
        /// </summary>
        private static (string Item1, bool Item2) GetFirstInitialAndLastName(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).FirstInitialAndLastName, true);
                }
            }
            return default(ValueTuple<string, bool>);
        }
        /// <summary>
        /// Writes the name only when the slot and its Team1Player exist; otherwise nothing changes
        /// and no error is raised.
        /// </summary>
        private static void SetFirstInitialAndLastName(ScoreboardStartingSlotViewModel slot, string value)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    ((ScoreboardPlayerViewModel)target).FirstInitialAndLastName = value;
                    return;
                }
            }
        }

        private static (Color Item1, bool Item2) GetGameStatusTextColor3(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }

        private static (Color Item1, bool Item2) GetGameStatusTextColor4(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }

        /// <summary>
        /// With a missing slot or player the result is (null, false).
        /// </summary>
        private static (string Item1, bool Item2) GetStatsText(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).StatsText, true);
                }
            }
            return default(ValueTuple<string, bool>);
        }
        /// <summary>
        /// Setter for StatsText, guarded the same way as the other setters.
        /// </summary>
        private static void SetStatsText(ScoreboardStartingSlotViewModel slot, string value)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    ((ScoreboardPlayerViewModel)target).StatsText = value;
                    return;
                }
            }
        }

        private static (Color Item1, bool Item2) GetGameStatusTextColor5(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }

        /// <summary>
        /// GameStatusLabel has only a getter here, so this path is read-only.
        /// </summary>
        private static (string Item1, bool Item2) GetGameStatusLabel(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusLabel, true);
                }
            }
            return default(ValueTuple<string, bool>);
        }

        /// <summary>
        /// For decimal the default is (0, false). A zero score with true is a real zero, while
        /// false means there is no player.
        /// </summary>
        private static (decimal Item1, bool Item2) GetFantasyPoints(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).FantasyPoints, true);
                }
            }
            return default(ValueTuple<decimal, bool>);
        }
        /// <summary>
        /// Assigns FantasyPoints through the guarded path; a missing player drops the value.
        /// </summary>
        private static void SetFantasyPoints(ScoreboardStartingSlotViewModel slot, decimal value)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    ((ScoreboardPlayerViewModel)target).FantasyPoints = value;
                    return;
                }
            }
        }

        /// <summary>
        /// The last of the numbered GameStatusTextColor reads. Like the others, it yields the
        /// default color and false when no Team1Player is present.
        /// </summary>
        private static (Color Item1, bool Item2) GetGameStatusTextColor6(ScoreboardStartingSlotViewModel slot)
        {
            object target = slot;
            if (slot != null)
            {
                target = ((ScoreboardStartingSlotViewModel)target).Team1Player;
                if (target != null)
                {
                    return (((ScoreboardPlayerViewModel)target).GameStatusTextColor, true);
                }
            }
            return default(ValueTuple<Color, bool>);
        }
    }
}
