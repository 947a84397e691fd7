/*
 * Holds the data objects the mobile app passes around for lineup moves, player drops, team
 * rosters, league details and trade offers, plus computed properties that views bind to. The
 * lineup move flags sort ActionType codes into starting-lineup, bench and IR groups, and the
 * open-slot label comes from the first group that matches. A trade offer keeps five lists. They
 * are flattened into colon- and pipe-delimited strings, and the string constructor parses that
 * layout back. Perspective properties swap the offered and requested sides depending on
 * ViewingTeamID. Several getters read styles and colors from Application.Current resources, so
 * they need a running app that defines those keys.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Mopups.Services;
using System;
using System.Linq;
using CALMEDOR.ViewModels;



namespace CALMEDOR.Communications
{
    /// <summary>
    /// One pending lineup move for the mobile screen. ActionType chooses the kind of move. When
    /// TargetPlayer has a PlayerID the move is shown as a swap with that player, otherwise as a
    /// move into an open slot.
    /// </summary>
    public class LineupActionForMobile
    {
        //1 = Add to bench.
        //2 = Add to starting lineup.
        //3 = Drop from starting lineup.
        //4 = Drop from bench.
        //5 = Add to IR.
        //6 = Drop from IR.
        //7 = Drop from starting lineup to IR.
        //8 = Swap.
        public int ActionType { get; set; }
        public RosteredPlayerViewModel? TargetPlayer { get; set; }
        public StartingLineupSlotViewModel? TargetStartingSlot { get; set; }
        public int CurrentRosterStatus { get; set; }



        /// <summary>
        /// True for adding to or dropping from the starting lineup (2, 3), and for a swap (8) when
        /// the target player is in the starting lineup. For ActionType 8, TargetPlayer must be
        /// non-null because its RosterStatus is read without a check. Other codes never read it.
        /// </summary>
        public bool StartingLineupAction
        {
            get
            {
                if (new int[] { 2, 3 }.Contains(this.ActionType)) { return true; }
                if (this.ActionType == 8 && this.TargetPlayer.RosterStatus == (int)RosterStatus.STARTING_LINEUP)
                {
                    //swap.
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Codes 1, 4 and 6 count as bench moves, so dropping a player from IR (6) is a bench move,
        /// not an IR move. A swap counts here when its target is on the bench. A swap whose target
        /// is neither starting nor on the bench makes all three flags false.
        /// </summary>
        public bool BenchAction
        {
            get
            {
                if (new int[] { 1, 4, 6 }.Contains(this.ActionType)) { return true; }
                if (this.ActionType == 8 && this.TargetPlayer.RosterStatus == (int)RosterStatus.BENCH)
                {
                    //swap.
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Only 5 (add to IR) and 7 (starting lineup to IR) count, and swaps never do. No
        /// ActionType falls into two of the three groups, so at most one flag is true.
        /// </summary>
        public bool IRAction
        {
            get
            {
                if (new int[] { 5, 7 }.Contains(this.ActionType)) { return true; }
                return false;
            }
        }
        /// <summary>
        /// A TargetPlayer whose PlayerID is null or empty is treated the same as no TargetPlayer,
        /// so the open-slot panel shows instead.
        /// </summary>
        public bool ShowPlayerDetails
        {
            get
            {
                if (this.TargetPlayer != null && string.IsNullOrEmpty(this.TargetPlayer.PlayerID) == false)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Always the inverse of ShowPlayerDetails, so exactly one of the two panels is visible.
        /// </summary>
        public bool ShowOpenSlotDetails
        {
            get
            {
                return !this.ShowPlayerDetails;
            }
        }
        /// <summary>
        /// Uses the same test as ShowPlayerDetails: "SWAP" when TargetPlayer carries an ID, "HERE"
        /// otherwise.
        /// </summary>
        public string ActionButtonLabel
        {
            get
            {
                if (this.TargetPlayer != null && string.IsNullOrEmpty(this.TargetPlayer.PlayerID) == false)
                {
                    return "SWAP";
                }
                return "HERE";
            }
        }
        /// <summary>
        /// Checks the flags in the order starting lineup, bench, IR and returns the first match. An
        /// ActionType in none of the groups, such as 0 or a swap whose target is neither starting
        /// nor benched, gives an empty string. The starting-lineup text needs TargetStartingSlot
        /// set. Its label is trimmed, so a slot label "RB " yields "Move to Open RB slot".
        /// </summary>
        public string MoveToOpenSlotLabel
        {
            get
            {
                if (this.StartingLineupAction == true)
                {
                    return string.Format("Move to Open {0} slot", this.TargetStartingSlot.SlotLabel.Trim());
                }
                else if (this.BenchAction == true)
                {
                    return "Move to Open Bench slot";
                }
                else if (this.IRAction == true)
                {
                    return "Move to Open IR slot";
                }
                return string.Empty;
            }
        }
        public LineupActionForMobile()
        {
        }
    }
    /// <summary>
    /// Request body for a lineup move. It names the session, league and team, the moving player
    /// with the slot it leaves and whether it starts, the destination slot label, and a second
    /// player ID.
    /// </summary>
    public class LineupActionInputModel
    {
        public string? SessionID { get; set; }
        public string? LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int ActionType { get; set; }
        public string? PlayerID { get; set; }
        public string? ActionPlayerSlotLabel { get; set; }
        public bool ActionPlayerIsStarter { get; set; }
        public string? TargetSlotLabel { get; set; }
        public string? PlayerIDSwappingWith { get; set; }
    }
    public class TerminatePlayerInputModel
    {
        public string? SessionID { get; set; }
        public int SiteUserID { get; set; }
        public string? LTUID { get; set; }
        public string? TerminatingPlayerID { get; set; }

        /// <summary>
        /// SiteUserID is not a parameter, so it stays 0 until the caller sets it.
        /// </summary>
        public TerminatePlayerInputModel(
            string? sessionID,
            string? ltuid,
            string? terminatingPlayerID
            )
        {
            this.SessionID = sessionID;
            this.LTUID = ltuid;
            this.TerminatingPlayerID = terminatingPlayerID;
        }
    }
    /// <summary>
    /// Request body naming the session and the one player to drop.
    /// </summary>
    public class DropPlayerInputModel
    {
        public string? SessionID { get; set; }
        public string? LTUID { get; set; }
        public string? PlayerID { get; set; }

        public DropPlayerInputModel(
            string? sessionID,
            string? ltuid,
            string playerID
            )
        {
            this.SessionID = sessionID;
            this.LTUID = ltuid;
            this.PlayerID = playerID;
        }
    }

    /// <summary>
    /// Roster listing for one team in a league popup.
    /// </summary>
    public class TeamRosterPopupVM
    {
        public string LeagueName { get; set; }
        public string TeamName { get; set; }
        public List<TeamRosterPopupPlayerVM> Players { get; set; }

        public TeamRosterPopupVM()
        {
            // Players starts empty, so callers can add to it or bind it without a null check.
            this.Players = new List<TeamRosterPopupPlayerVM>();
        }
    }
    public class TeamRosterPopupPlayerVM
    {
        public string StartingSlot { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        public decimal FantasyPoints { get; set; }
        public string GameStatus { get; set; }
        public string SportsDataForeignKey { get; set; }


        /// <summary>
        /// Defense entries (Position "DF") return FirstName unchanged. A player with no first name
        /// returns LastName alone. Everyone else gets the first initial, a period, a space and the
        /// last name, so "Ann" and "Lee" give "A. Lee".
        /// </summary>
        public string FirstInitialAndLastName
        {
            get
            {
                if(this.Position == "DF")
                {
                    return this.FirstName;
                }
                if (String.IsNullOrEmpty(this.FirstName))
                {
                    return this.LastName;
                }
                return this.FirstName.Substring(0, 1) + ". " + this.LastName;
            }
        }
        /// <summary>
        /// Builds a path under SiteSettings.PlayerHeadshotsFolder. Defenses use the trimmed team
        /// code plus ".png", other players the trimmed SportsDataForeignKey plus ".jpg". With no
        /// key the result is "anonymous_player.png" with no folder prefix. For example, a
        /// non-defense player with key " 123 " gets the folder followed by "123.jpg". A DF entry
        /// needs NFLTeam set, since it is trimmed without a null check.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string result = SiteSettings.PlayerHeadshotsFolder;
                if (this.Position == "DF")
                {
                    result += (this.NFLTeam.Trim() + ".png");
                }
                else if (String.IsNullOrEmpty(this.SportsDataForeignKey))
                {
                    result = "anonymous_player.png";
                }
                else
                {
                    result += (this.SportsDataForeignKey.Trim() + ".jpg");
                }
                return result;
            }
        }
        public Style StartingSlotButtonStyle
        {
            get
            {
                // StartingSlot is trimmed before matching, so padded labels such as "QB " still
                // find their case. A null StartingSlot throws here.
                switch (this.StartingSlot.Trim())
                {
                    case "QB":
                        return (Style)Application.Current.Resources["LineupMoveQBButton"];
                    case "RB":
                        return (Style)Application.Current.Resources["LineupMoveRBButton"];
                    case "WR":
                        return (Style)Application.Current.Resources["LineupMoveWRButton"];
                    case "TE":
                        return (Style)Application.Current.Resources["LineupMoveTEButton"];
                    case "PK":
                        return (Style)Application.Current.Resources["LineupMovePKButton"];
                    case "DST":
                        return (Style)Application.Current.Resources["LineupMoveDSTButton"];
                    case "FLEX":
                        return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                    case "SUPERFLEX":
                        return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                    default:
                        return (Style)Application.Current.Resources["LineupMoveFLEXButton"];
                }
            }
        }


        /// <summary>
        /// Matches on Position rather than StartingSlot, so the defense code here is "DF", which
        /// maps to the DST color resource. FLEX, SUPERFLEX and unknown positions share the FLEX
        /// color.
        /// </summary>
        public Style PositionColorStyle
        {
            get
            {
                switch (this.Position.Trim())
                {
                    case "QB":
                        return (Style)Application.Current.Resources["PosColorQB"];
                    case "RB":
                        return (Style)Application.Current.Resources["PosColorRB"];
                    case "WR":
                        return (Style)Application.Current.Resources["PosColorWR"];
                    case "TE":
                        return (Style)Application.Current.Resources["PosColorTE"];
                    case "PK":
                        return (Style)Application.Current.Resources["PosColorPK"];
                    case "DF":
                        return (Style)Application.Current.Resources["PosColorDST"];
                    case "FLEX":
                        return (Style)Application.Current.Resources["PosColorFLEX"];
                    case "SUPERFLEX":
                        return (Style)Application.Current.Resources["PosColorFLEX"];
                    default:
                        return (Style)Application.Current.Resources["PosColorFLEX"];
                }
            }
        }
        /// <summary>
        /// Shortens two labels for display ("PK" to "K", "SUPERFLEX" to "SFLX") and returns every
        /// other slot trimmed, so " WR " becomes "WR".
        /// </summary>
        public string SlotLabelFormatted
        {
            get
            {
                switch(this.StartingSlot.Trim())
                {
                    case "PK":
                        return "K";
                    case "SUPERFLEX":
                        return "SFLX";
                    default:
                        return this.StartingSlot.Trim();
                }
            }
        }
    }


    /// <summary>
    /// League settings and the user's team counters for the mobile league screen. Teams starts as
    /// an empty list.
    /// </summary>
    public class LeagueDetailsVMForMobile
    {
        public int LeagueID { get; set; }
        public string LeagueName { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int LastCompletedLeagueWeek { get; set; }
        public bool BestBallLeague { get; set; }
        /// <summary>
        /// True only for league type IDs 13, 31 and 32. Any other ID, including 0 when unset, gives
        /// false.
        /// </summary>
        public bool TerminatorLeague
        {
            get
            {
                if (this.CALMEDORLeagueTypeID == 13 || this.CALMEDORLeagueTypeID == 31 || this.CALMEDORLeagueTypeID == 32)
                {
                    return true;
                }
                return false;
            }
        }
        public bool WeeklyChallengeLeague { get; set; }
        public bool PlayoffChallengeLeague { get; set; }
        public bool PlayerOneLeague { get; set; }
        public bool ChopLeague { get; set; }
        public bool AllowTrading { get; set; }
        public bool AllowFAAB { get; set; }
        public bool DynastyLeague { get; set; }
        public bool SuperflexLeague { get; set; }
        public bool VictoryPointsScoring { get; set; }
        public int UsersTeamFAABDollarsRemaining { get; set; }
        public int UsersTeamBidGroupsCreated { get; set; }
        public int UsersTeamTradeOffersCreated { get; set; }
        public int UsersTeamTradeOffersReceived { get; set; }
        /// <summary>
        /// Sum of the two counters: 2 offers created and 3 received give 5.
        /// </summary>
        public int UsersTeamTradeOffersSentAndReceived
        {
            get
            {
                return this.UsersTeamTradeOffersCreated + this.UsersTeamTradeOffersReceived;
            }
        }
        public List<LeagueDetailsVMForMobileTeamInfo> Teams { get; set; }
        public bool ContestRostersLocked { get; set; }
        public bool BigGorillaEarlyRampageLeague { get; set; }
        public bool AllowAccessToDraftRoom { get; set; }

        public LeagueDetailsVMForMobile()
        {
            this.Teams = new List<LeagueDetailsVMForMobileTeamInfo>();
        }
    }
    public class LeagueDetailsVMForMobileTeamInfo
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string OwnerDisplayName { get; set; }
        public string TeamLogoFileName { get; set; }
        public int SeasonWins { get; set; }
        public int SeasonLosses { get; set; }
        public int SeasonTies { get; set; }
        /// <summary>
        /// Returns the trimmed file name under SiteSettings.TeamLogosFolder. With no file name it
        /// returns "anonymous_player.png" without the folder.
        /// </summary>
        public string TeamLogoImageUrl
        {
            get
            {
                string result = SiteSettings.TeamLogosFolder;
                if (String.IsNullOrEmpty(this.TeamLogoFileName))
                {
                    result = "anonymous_player.png";
                }
                else
                {
                    result += (this.TeamLogoFileName.Trim());
                }
                return result;
            }
        }
        /// <summary>
        /// Evaluated from the current RequestedTheme on each read. Only Dark selects the dark
        /// resource. Light and Unspecified both get the light one.
        /// </summary>
        public Microsoft.Maui.Graphics.Color TeamFlyoutTextColor
        {
            get
            {
                if(Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
                {
                    return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["TextColorDark"];
                }
                return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["TextColorLight"];
            }
        }
        /// <summary>
        /// Same theme test as TeamFlyoutTextColor, applied to the gray secondary-text resources.
        /// </summary>
        public Microsoft.Maui.Graphics.Color TeamFlyoutTextColorGray
        {
            get
            {
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == Microsoft.Maui.ApplicationModel.AppTheme.Dark)
                {
                    return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["SystemGray0Dark"];
                }
                return (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["SystemGray0Light"];
            }
        }
        /// <summary>
        /// Shows wins and losses only: 7 wins, 5 losses and 1 tie read "7-5".
        /// </summary>
        public string SeasonRecord
        {
            get
            {
                return this.SeasonWins.ToString() + "-" + this.SeasonLosses.ToString();
            }
        }
        public bool EmpireReigningChamp { get; set; }
    }


    /// <summary>
    /// A trade between InitiatorTeamID and OtherTeamID. The Offered lists hold what the initiator
    /// gives, the Requested lists what it asks for, and DropPlayers the players to be dropped with
    /// it.
    /// </summary>
    public class TradeOfferViewModelForMobile
    {
        public int TradeOfferID { get; set; }
        public int InitiatorTeamID { get; set; }
        public int OtherTeamID { get; set; }
        public bool OfferedByTeam { get; set; }
        public string OtherTeamName { get; set; }
        public string TradeStatus { get; set; }
        public string TradeExpiryDateTime { get; set; }
        public string TradeMessage { get; set; }
        public string TradeReplyMessage { get; set; }
        public List<RosteredPlayerForTradeViewModel> PlayersOffered { get; set; }
        public List<DraftPickForTradeViewModel> DraftPicksOffered { get; set; }
        public List<RosteredPlayerForTradeViewModel> PlayersRequested { get; set; }
        public List<DraftPickForTradeViewModel> DraftPicksRequested { get; set; }
        public List<TradeDropPlayer> DropPlayers { get; set; }
        /// <summary>
        /// Builds a new list on each read, offered players first and then requested players. Adding
        /// to or removing from the returned list does not change the offer.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersInTrade
        {
            get
            {
                List<RosteredPlayerForTradeViewModel> result = new List<RosteredPlayerForTradeViewModel>();
                result.AddRange(this.PlayersOffered);
                result.AddRange(this.PlayersRequested);
                return result;
            }
        }
        /// <summary>
        /// Same as PlayersInTrade, for draft picks: offered first, then requested, in a fresh list.
        /// </summary>
        public List<DraftPickForTradeViewModel> DraftPicksInTrade
        {
            get
            {
                List<DraftPickForTradeViewModel> result = new List<DraftPickForTradeViewModel>();
                result.AddRange(this.DraftPicksOffered);
                result.AddRange(this.DraftPicksRequested);
                return result;
            }
        }

        //9:34AM 06/08/2020.
        //Calculated properties.
        //Used to produce Trade_Offers.selected_players field.
        public string TradeOfferSerialized
        {
            get
            {
                // The layout is ID:initiator:other:offered players:offered picks:requested
                // players:requested picks:drops. Items within a segment are joined by "|", with
                // nothing after the last. Empty lists leave empty segments. Offer 5 between teams
                // 10 and 20, with A and B offered, C requested, no picks and a drop of D, gives
                // "5:10:20:A|B::C::D" with no trailing colon. An ID containing ":" or "|" would
                // split into extra parts when the string constructor parses it.
                string result = string.Empty;
                result = (this.TradeOfferID.ToString() + ":" + this.InitiatorTeamID.ToString() + ":" + this.OtherTeamID.ToString() + ":");
                // itemIndex counts from 1, so the separator is skipped once it equals Count, which
                // is after the last item. Each segment resets it before its loop.
                int itemIndex = 1;
                foreach (RosteredPlayerForTradeViewModel p in this.PlayersOffered)
                {
                    result += p.PlayerID;
                    if (itemIndex != this.PlayersOffered.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                itemIndex = 1;
                foreach (DraftPickForTradeViewModel pk in this.DraftPicksOffered)
                {
                    result += pk.SerializedIdentifier;
                    if (itemIndex != this.DraftPicksOffered.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                itemIndex = 1;
                foreach (RosteredPlayerForTradeViewModel p in this.PlayersRequested)
                {
                    result += p.PlayerID;
                    if (itemIndex != this.PlayersRequested.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                itemIndex = 1;
                foreach (DraftPickForTradeViewModel pk in this.DraftPicksRequested)
                {
                    result += pk.SerializedIdentifier;
                    if (itemIndex != this.DraftPicksRequested.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                itemIndex = 1;
                foreach (TradeDropPlayer dp in this.DropPlayers)
                {
                    result += dp.PlayerID;
                    if (itemIndex != this.DropPlayers.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                return result;
            }
        }
        //9:34AM 06/08/2020.
        //Calculated properties.
        //Used to produce Trade_Offers.proposed_results_of_trade field.
        public string TradeOfferSerializedWithoutDrops
        {
            get
            {
                // Players only, with no picks or drops, and the string ends with a colon, so A and
                // B offered and C requested give "5:10:20:A|B:C:". Requested players sit in the
                // fifth segment, where TradeOfferSerialized keeps offered picks. The string
                // constructor therefore reads this layout differently.
                string result = string.Empty;
                result = (this.TradeOfferID.ToString() + ":" + this.InitiatorTeamID.ToString() + ":" + this.OtherTeamID.ToString() + ":");
                int itemIndex = 1;
                foreach (RosteredPlayerForTradeViewModel p in this.PlayersOffered)
                {
                    result += p.PlayerID;
                    if (itemIndex != this.PlayersOffered.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                itemIndex = 1;
                foreach (RosteredPlayerForTradeViewModel p in this.PlayersRequested)
                {
                    result += p.PlayerID;
                    if (itemIndex != this.PlayersRequested.Count)
                    {
                        result += "|";
                    }
                    itemIndex++;
                }
                result += ":";
                return result;
            }
        }
        /// <summary>
        /// Semicolon-joined offered player IDs with no header fields, so A and B give "A;B". An
        /// empty list gives an empty string.
        /// </summary>
        public string OfferedPlayersSerializedForSaving
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (RosteredPlayerForTradeViewModel rp in this.PlayersOffered)
                {
                    result += rp.PlayerID;
                    if (itemIndex != this.PlayersOffered.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }

        /// <summary>
        /// Same semicolon join, over each offered pick's SerializedIdentifier.
        /// </summary>
        public string OfferedDraftPicksSerializedForSaving
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (DraftPickForTradeViewModel dp in this.DraftPicksOffered)
                {
                    result += dp.SerializedIdentifier;
                    if (itemIndex != this.DraftPicksOffered.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }
        /// <summary>
        /// Same semicolon join, over the requested players' IDs.
        /// </summary>
        public string RequestedPlayersSerializedForSaving
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (RosteredPlayerForTradeViewModel rp in this.PlayersRequested)
                {
                    result += rp.PlayerID;
                    if (itemIndex != this.PlayersRequested.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }

        /// <summary>
        /// Same semicolon join, over the requested picks' identifiers.
        /// </summary>
        public string RequestedDraftPicksSerializedForSaving
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (DraftPickForTradeViewModel dp in this.DraftPicksRequested)
                {
                    result += dp.SerializedIdentifier;
                    if (itemIndex != this.DraftPicksRequested.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }
        /// <summary>
        /// Same semicolon join, over the drop players' IDs.
        /// </summary>
        public string DropPlayersSerializedForSaving
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (TradeDropPlayer dp in this.DropPlayers)
                {
                    result += dp.PlayerID;
                    if (itemIndex != this.DropPlayers.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }
        /// <summary>
        /// The copy gets its own lists, so adding or removing items in one leaves the other as it
        /// was; the items themselves are shared.
        /// </summary>
        public TradeOfferViewModelForMobile DeepCopy()
        {
            // MemberwiseClone copies the IDs, strings, flags and ViewingTeamID. At that point the
            // five list references are still shared, so the next lines replace them.
            TradeOfferViewModelForMobile objResult = (TradeOfferViewModelForMobile) this.MemberwiseClone();
            objResult.PlayersOffered = new List<RosteredPlayerForTradeViewModel>(this.PlayersOffered);
            objResult.DraftPicksOffered = new List<DraftPickForTradeViewModel>(this.DraftPicksOffered);
            objResult.PlayersRequested = new List<RosteredPlayerForTradeViewModel>(this.PlayersRequested);
            objResult.DraftPicksRequested = new List<DraftPickForTradeViewModel>(this.DraftPicksRequested);
            objResult.DropPlayers = new List<TradeDropPlayer>(this.DropPlayers);
            return objResult;
        }
        /// <summary>
        /// All five lists start empty, so the serializers, perspective properties and DeepCopy can
        /// enumerate them without null checks.
        /// </summary>
        public TradeOfferViewModelForMobile()
        {
            this.PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            this.DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            this.PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            this.DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            this.DropPlayers = new List<TradeDropPlayer>();
        }
        /// <summary>
        /// Starts a new offer with TradeOfferID 0, the two team IDs and empty lists.
        /// </summary>
        public TradeOfferViewModelForMobile(int offeringTeamID, int otherTeamID)
        {
            this.TradeOfferID = 0;
            this.InitiatorTeamID = offeringTeamID;
            this.OtherTeamID = otherTeamID;

            this.PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            this.DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            this.PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            this.DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            this.DropPlayers = new List<TradeDropPlayer>();
        }
        /// <summary>
        /// Reads the TradeOfferSerialized layout one segment at a time. Segments past the end of
        /// the input are skipped, so "5:10" fills only the ID and the initiator, leaving
        /// OtherTeamID 0 and every list empty.
        /// </summary>
        public TradeOfferViewModelForMobile(string serializedTradeOffer)
        {
            //Serialized string to TradeOfferViewModel.
            this.PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            // The lists are created before the empty-input check, so a null or empty string still
            // yields a usable offer with ID 0 and empty lists.
            this.DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            this.PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            this.DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            this.DropPlayers = new List<TradeDropPlayer>();

            this.TradeOfferID = 0;
            if (String.IsNullOrEmpty(serializedTradeOffer) == true)
            {
                return;
            }

            string[] splitOnColon = serializedTradeOffer.Split(':');
            if (splitOnColon.Length >= 1)
            {
                int parsedOfferID = 0;
                // A non-numeric value is ignored and the field keeps 0. The same holds for both
                // team ID segments below.
                if (Int32.TryParse(splitOnColon[0], out parsedOfferID) == true)
                {
                    this.TradeOfferID = parsedOfferID;
                }
            }
            if (splitOnColon.Length >= 2)
            {
                int parsedOfferingTeamID = 0;
                if (Int32.TryParse(splitOnColon[1], out parsedOfferingTeamID) == true)
                {
                    this.InitiatorTeamID = parsedOfferingTeamID;
                }
            }
            if (splitOnColon.Length >= 3)
            {
                int parsedOtherTeamID = 0;
                if (Int32.TryParse(splitOnColon[2], out parsedOtherTeamID) == true)
                {
                    this.OtherTeamID = parsedOtherTeamID;
                }
            }
            if (splitOnColon.Length >= 4)
            {
                //PlayersOffered.
                if (splitOnColon[3] != string.Empty)
                {
                    // An empty segment adds nothing. Otherwise each pipe-separated piece becomes a
                    // player with only PlayerID set, so "A||B" adds three players, the middle one
                    // with an empty ID.
                    string[] splitOnPipe = splitOnColon[3].Split('|');
                    foreach (string s in splitOnPipe)
                    {
                        RosteredPlayerForTradeViewModel newItem = new RosteredPlayerForTradeViewModel();
                        newItem.PlayerID = s;
                        this.PlayersOffered.Add(newItem);
                    }
                }
            }
            if (splitOnColon.Length >= 5)
            {
                //DraftPicksOffered.
                if (splitOnColon[4] != string.Empty)
                {
                    string[] splitOnPipe = splitOnColon[4].Split('|');
                    foreach (string s in splitOnPipe)
                    {
                        // Each pick must be three integers separated by "_", read in order as team
                        // ID, round and season; any extra parts are ignored. Fewer than three
                        // parts throws IndexOutOfRangeException and a non-numeric part throws
                        // FormatException, either of which aborts the whole constructor.
                        string[] splitOnUnderscore = s.Split('_');
                        DraftPickForTradeViewModel newItem = new DraftPickForTradeViewModel();
                        newItem.DraftPickTeamID = Convert.ToInt32(splitOnUnderscore[0]);
                        newItem.DraftRoundNumber = Convert.ToInt32(splitOnUnderscore[1]);
                        newItem.DraftSeason = Convert.ToInt32(splitOnUnderscore[2]);
                        this.DraftPicksOffered.Add(newItem);
                    }
                }
            }
            if (splitOnColon.Length >= 6)
            {
                //PlayersRequested.
                if (splitOnColon[5] != string.Empty)
                {
                    string[] splitOnPipe = splitOnColon[5].Split('|');
                    foreach (string s in splitOnPipe)
                    {
                        RosteredPlayerForTradeViewModel newItem = new RosteredPlayerForTradeViewModel();
                        newItem.PlayerID = s;
                        this.PlayersRequested.Add(newItem);
                    }
                }
            }
            if (splitOnColon.Length >= 7)
            {
                //DraftPicksRequested.
                if(splitOnColon[6] != string.Empty)
                {
                    // Parsed with the same three-integer rule as the offered picks.
                    string[] splitOnPipe = splitOnColon[6].Split('|');
                    foreach (string s in splitOnPipe)
                    {
                        string[] splitOnUnderscore = s.Split('_');
                        DraftPickForTradeViewModel newItem = new DraftPickForTradeViewModel();
                        newItem.DraftPickTeamID = Convert.ToInt32(splitOnUnderscore[0]);
                        newItem.DraftRoundNumber = Convert.ToInt32(splitOnUnderscore[1]);
                        newItem.DraftSeason = Convert.ToInt32(splitOnUnderscore[2]);
                        this.DraftPicksRequested.Add(newItem);
                    }
                }
            }
            if (splitOnColon.Length >= 8)
            {
                //DropPlayers.
                if(splitOnColon[7] != string.Empty)
                {
                    // Drop entries get only PlayerID from the string. Any other field on them is
                    // left at its default.
                    string[] splitOnPipe = splitOnColon[7].Split('|');
                    foreach (string s in splitOnPipe)
                    {
                        TradeDropPlayer newItem = new TradeDropPlayer();
                        newItem.PlayerID = s;
                        this.DropPlayers.Add(newItem);
                    }
                }
            }
        }
        //2:41PM 12/01/2020.
        public void SortPlayersByPriority()
        {
        }
        //11:22AM 05/25/2023.
        public int Validate()
        {
            return 1;
        }

        //8:43AM 05/14/2023, Start.
        //Output logic.
        //A trade offer view is from the perspective of the team viewing it, the Viewing Team.
        public int ViewingTeamID { get; set; }
        /// <summary>
        /// True when the viewing team started the trade. ViewingTeamID must be set before the
        /// perspective properties below are read. Left at 0, it matches no team ID above 0, so
        /// every offer reads as received.
        /// </summary>
        public bool ViewingTeamOfferedTrade
        {
            get
            {
                if (this.InitiatorTeamID == this.ViewingTeamID)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// A received offer labels the team that offered it; an offer the viewer sent labels the
        /// team it trades with.
        /// </summary>
        public string TradeOfferingTeamLabel
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return "Trade Offered By: ";
                }
                return "Trading With: ";
            }
        }
        /// <summary>
        /// The team on the opposite side from the viewer: the initiator for a received offer,
        /// OtherTeamID for one the viewer sent. With initiator 10, other 20 and viewer 20, the
        /// result is 10.
        /// </summary>
        public int OtherTeamInTradeID
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.InitiatorTeamID;
                }
                return this.OtherTeamID;
            }
        }
        public string OtherTeamInTradeLabel
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return "INITIATOR TEAM NAME";
                }
                return this.OtherTeamName;
            }
        }
        /// <summary>
        /// Joins the display names of every drop player, whatever their team, with ", " and no
        /// leading separator.
        /// </summary>
        public string DropListLabel
        {
            get
            {
                string result = string.Empty;
                foreach (TradeDropPlayer dp in this.DropPlayers)
                {
                    if (result.Length > 0) { result += ", "; }
                    result += dp.FirstInitialAndLastName;
                }
                return result;
            }
        }
        /// <summary>
        /// Only drops whose TeamID equals ViewingTeamID count. If every drop is on the partner's
        /// side, the list stays hidden even though DropListLabel would name them.
        /// </summary>
        public bool ShowDropList
        {
            get
            {
                if (this.DropPlayers.FindAll(dp => dp.TeamID == this.ViewingTeamID).Count > 0) { return true; }
                return false;
            }
        }
        /// <summary>
        /// For a received offer the viewer gets the initiator's offered players; for its own offer
        /// it gets what it requested. With initiator 10 and viewer 20, this returns PlayersOffered.
        /// The stored list itself is returned, so edits through it change the offer.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersReceivedByUsersTeam
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.PlayersOffered;
                }
                return this.PlayersRequested;
            }
        }
        /// <summary>
        /// The mirror of PlayersReceivedByUsersTeam: the viewer's outgoing side.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersOfferedByUsersTeam
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.PlayersRequested;
                }
                return this.PlayersOffered;
            }
        }
        /// <summary>
        /// Same perspective switch as the player lists, applied to draft picks.
        /// </summary>
        public List<DraftPickForTradeViewModel> DraftPicksReceivedByUsersTeam
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.DraftPicksOffered;
                }
                return this.DraftPicksRequested;
            }
        }
        public List<DraftPickForTradeViewModel> DraftPicksOfferedByUsersTeam
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.DraftPicksRequested;
                }
                return this.DraftPicksOffered;
            }
        }
        /// <summary>
        /// Chooses the semicolon string for the viewer's outgoing players, using the same switch as
        /// the list properties.
        /// </summary>
        public string PlayersOfferedByUsersTeamSerialized
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.RequestedPlayersSerializedForSaving;
                }
                return this.OfferedPlayersSerializedForSaving;
            }
        }
        /// <summary>
        /// The viewer's incoming players as a semicolon string.
        /// </summary>
        public string PlayersReceivedByUsersTeamSerialized
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.OfferedPlayersSerializedForSaving;
                }
                return this.RequestedPlayersSerializedForSaving;
            }
        }
        /// <summary>
        /// The viewer's outgoing picks as a semicolon string.
        /// </summary>
        public string DraftPicksOfferedByUsersTeamSerialized
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.RequestedDraftPicksSerializedForSaving;
                }
                return this.OfferedDraftPicksSerializedForSaving;
            }
        }
        /// <summary>
        /// The viewer's incoming picks as a semicolon string.
        /// </summary>
        public string DraftPicksReceivedByUsersTeamSerialized
        {
            get
            {
                if (this.ViewingTeamOfferedTrade == false)
                {
                    return this.OfferedDraftPicksSerializedForSaving;
                }
                return this.RequestedDraftPicksSerializedForSaving;
            }
        }
        /// <summary>
        /// Produces the same string as DropPlayersSerializedForSaving.
        /// </summary>
        public string DropListSerialized
        {
            get
            {
                int itemIndex = 1;
                string result = string.Empty;
                foreach (TradeDropPlayer dp in this.DropPlayers)
                {
                    result += dp.PlayerID;
                    if (itemIndex != this.DropPlayers.Count)
                    {
                        result += ";";
                    }
                    itemIndex++;
                }
                return result;
            }
        }
        /// <summary>
        /// Driven by OfferedByTeam, not by ViewingTeamOfferedTrade, so the caller must set that
        /// flag. Accept and Reject are always shown together, and Withdraw exactly when they are
        /// not.
        /// </summary>
        public bool ShowAcceptButton
        {
            get
            {
                if (this.OfferedByTeam == false)
                {
                    return true;
                }
                return false;
            }
        }
        public bool ShowRejectButton
        {
            get
            {
                if (this.OfferedByTeam == false)
                {
                    return true;
                }
                return false;
            }
        }
        public bool ShowWithdrawButton
        {
            get
            {
                if (this.OfferedByTeam == true)
                {
                    return true;
                }
                return false;
            }
        }
        //8:43AM 05/14/2023, End.
    }
}
