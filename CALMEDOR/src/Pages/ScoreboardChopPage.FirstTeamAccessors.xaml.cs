/*
 * Reads and writes properties of the Team1Player object held by a ScoreboardStartingSlotViewModel,
 * with one group of static methods for each property. Each group has a getter that returns the
 * value paired with a flag, may have a setter, and has two methods that return the slot and its
 * Team1Player, the two objects on the path from slot to value. Every method accepts a null slot or
 * a null Team1Player: getters report absence through the flag, and setters do nothing. The class
 * holds no state, so the methods can be called in any order.
 */
using CALMEDOR.Communications;
using System.Text.Json;

namespace CALMEDOR.Pages;

public partial class ScoreboardChopPage : ContentPage
{
	private sealed partial class Team1PlayerBindings
	{
		/// <summary>
		/// The constructor does no work, and nothing in the class reads or keeps instance data.
		/// </summary>
		public Team1PlayerBindings()
		{
		}

		/// <summary>
		/// Returns (GameStatusColor, true) when both the slot and its Team1Player exist. Otherwise
		/// it returns the default tuple, whose flag is false and whose Color is null, so a caller
		/// must test HasValue rather than the color to tell a missing player from a player whose
		/// color is null.
		/// </summary>
		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusColor(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		/// <summary>
		/// Returns the slot unchanged, the first object on the path Slot -&gt; Team1Player -&gt;
		/// GameStatusColor.
		/// </summary>
		private static object? SlotForGameStatusColor(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		/// <summary>
		/// Returns the second object on that path, or null when the slot or its player is missing.
		/// </summary>
		private static object? PlayerForGameStatusColor(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// A null slot still yields (null, false) because of the ?. operator, the same result as a
		/// slot that has no Team1Player.
		/// </summary>
		private static (string Value, bool HasValue) GetPosition(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.Position, true) : default((string, bool));
		}

		/// <summary>
		/// Writes only when a player is present. With a null slot or a null Team1Player the value
		/// is discarded without any error, so the caller gets no sign that the write did not
		/// happen.
		/// </summary>
		private static void SetPosition(ScoreboardStartingSlotViewModel a, string b)
		{
			if (a?.Team1Player is { } player)
			{
				player.Position = b;
			}
		}

		private static object? SlotForPosition(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForPosition(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// Reads the same GameStatusTextColor property as the other five numbered groups. The
		/// numbers only keep the six groups apart, and all six return identical results for the
		/// same slot.
		/// </summary>
		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor1(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor1(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor1(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (string Value, bool HasValue) GetHeadshotImageUrl(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.HeadshotImageUrl, true) : default((string, bool));
		}

		private static object? SlotForHeadshotImageUrl(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForHeadshotImageUrl(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor2(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor2(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor2(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// Returns the player's FirstInitialAndLastName. HasValue is true even when that string is
		/// null or empty, because the flag only reports whether a player was found.
		/// </summary>
		private static (string Value, bool HasValue) GetFirstInitialAndLastName(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.FirstInitialAndLastName, true) : default((string, bool));
		}

		/// <summary>
		/// Follows the same pattern as SetPosition: a write to a slot without a Team1Player has no
		/// effect.
		/// </summary>
		private static void SetFirstInitialAndLastName(ScoreboardStartingSlotViewModel a, string b)
		{
			if (a?.Team1Player is { } player)
			{
				player.FirstInitialAndLastName = b;
			}
		}

		private static object? SlotForFirstInitialAndLastName(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForFirstInitialAndLastName(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor3(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor3(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor3(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// Returns the string exactly as the player holds it; any leading space comes from the
		/// player, not from this method.
		/// </summary>
		private static (string Value, bool HasValue) GetNFLTeamFormattedStringLeadingSpace(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.NFLTeamFormattedStringLeadingSpace, true) : default((string, bool));
		}

		private static object? SlotForNFLTeamFormattedStringLeadingSpace(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForNFLTeamFormattedStringLeadingSpace(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor4(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor4(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor4(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (string Value, bool HasValue) GetStatsText(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.StatsText, true) : default((string, bool));
		}

		private static void SetStatsText(ScoreboardStartingSlotViewModel a, string b)
		{
			if (a?.Team1Player is { } player)
			{
				player.StatsText = b;
			}
		}

		private static object? SlotForStatsText(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForStatsText(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor5(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor5(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor5(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// GameStatusLabel has a getter but no setter here, as do the color, headshot and
		/// team-string groups. Only Position, FirstInitialAndLastName, StatsText and FantasyPoints
		/// can be written.
		/// </summary>
		private static (string Value, bool HasValue) GetGameStatusLabel(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusLabel, true) : default((string, bool));
		}

		private static object? SlotForGameStatusLabel(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusLabel(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// With no player the result is (0m, false), so a real zero score can be told apart from
		/// absence only by HasValue.
		/// </summary>
		private static (decimal Value, bool HasValue) GetFantasyPoints(ScoreboardStartingSlotViewModel a)
		{
			return a?.Team1Player is { } player ? (player.FantasyPoints, true) : default((decimal, bool));
		}

		/// <summary>
		/// Assigns the decimal exactly as given, with no rounding or range check.
		/// </summary>
		private static void SetFantasyPoints(ScoreboardStartingSlotViewModel a, decimal b)
		{
			if (a?.Team1Player is { } player)
			{
				player.FantasyPoints = b;
			}
		}

		private static object? SlotForFantasyPoints(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForFantasyPoints(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}

		/// <summary>
		/// This is the last of the six identical GameStatusTextColor readers; like the others, it
		/// returns (null, false) when no player is present.
		/// </summary>
		private static (Microsoft.Maui.Graphics.Color Value, bool HasValue) GetGameStatusTextColor6(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player is { } player ? (player.GameStatusTextColor, true) : default((Microsoft.Maui.Graphics.Color, bool));
		}

		private static object? SlotForGameStatusTextColor6(ScoreboardStartingSlotViewModel a)
		{
			return a;
		}

		private static object? PlayerForGameStatusTextColor6(ScoreboardStartingSlotViewModel? a)
		{
			return a?.Team1Player;
		}
	}
}
