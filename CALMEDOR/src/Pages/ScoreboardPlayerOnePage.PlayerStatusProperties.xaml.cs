/*
 * Exposes display values for a scoreboard page, read from the first team's player in
 * Subscriber_StartingLineup1, with default colors, empty strings or zero when the lineup or player
 * is null. Name and fantasy points also write back to that player.
 */
namespace CALMEDOR.Pages;

public partial class ScoreboardPlayerOnePage : ContentPage{

	#region GetScoreboardPlayerOnePath ...

	#region Player1Status ...

	public Color Player1Status_BackgroundColor
		=> Subscriber_StartingLineup1?.Team1Player?.GameStatusColor ?? default;

	/// <summary>
	/// Unlike the other strings, this one has no fallback, so it yields null when the lineup is
	/// missing.
	/// </summary>
	public string Player1Status_ImageLabel 
		=> Subscriber_StartingLineup1?.SlotLabelShortened;

	public Color Player1Status_ImageLabelTextColor 
		=> Subscriber_StartingLineup1?.Team1Player?.GameStatusTextColor
		?? default;

	public string Player1Status_HeadshotImageUrl
		=> Subscriber_StartingLineup1?.Team1Player?.HeadshotImageUrl
		?? "";

	public Color Player1Status_GameStatusTextColor
		=> Subscriber_StartingLineup1?.Team1Player?.GameStatusTextColor
		?? default;

	public string Player1Status_FirstInitialAndLastName 
	{
		get => Subscriber_StartingLineup1?.Team1Player?.FirstInitialAndLastName
			?? "";
		set
		{
			// The pattern binds only a non-null player, so a set without one is silently dropped.
			if (Subscriber_StartingLineup1?.Team1Player is { } player)
				player.FirstInitialAndLastName = value;
		}
	}

	public string Player1Status_NFLTeamFormattedStringLeadingSpace 
		=> Subscriber_StartingLineup1?.Team1Player?.NFLTeamFormattedStringLeadingSpace
		?? "";

	public decimal Player1Status_FantasyPoints
	{
		get => Subscriber_StartingLineup1?.Team1Player?.FantasyPoints
			?? default;
		set
		{
			if (Subscriber_StartingLineup1?.Team1Player is { } player)
				player.FantasyPoints = value;
		}
	}
	
	public Color Player1Status_PlayerGameStatusTextColor
		=> Subscriber_StartingLineup1?.Team1Player?.GameStatusTextColor
		?? default;

	public string Player1Status_Label 
		=> Subscriber_StartingLineup1?.Team1Player?.GameStatusLabel
		?? "";

	#endregion Player1Status

	#endregion GetScoreboardPlayerOnePath
}
