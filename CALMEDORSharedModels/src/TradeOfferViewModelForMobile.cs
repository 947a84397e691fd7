/*
 * Models a trade proposal between two teams for a mobile client and turns it into flat strings and
 * back. The offer keeps five lists: players offered, picks offered, players requested, picks
 * requested and players to drop. TradeOfferSerialized writes them as colon-separated fields with
 * pipe-separated items, and the string constructor reads that layout back, filling in only the
 * IDs. ViewingTeamID, set after construction, decides through ViewingTeamOfferedTrade which side's
 * lists and semicolon-joined strings belong to the user's team. The player and pick item classes
 * raise property-change events when their trade and drop flags flip, so bound button labels and
 * styles refresh.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CALMEDOR.Shared.Models
{
	public class TradeOfferViewModelForMobile : INotifyPropertyChanged
    {
        public int TradeOfferID { get; set; }
        public int InitiatorTeamID { get; set; }
        public int OtherTeamID { get; set; }
        /// <summary>
        /// Only the accept, reject and withdraw button flags read this value. It is set apart from
        /// ViewingTeamID, so nothing keeps it in step with ViewingTeamOfferedTrade.
        /// </summary>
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
        /// Builds a new list on each read, with offered players first and then requested ones.
        /// Adding to or removing from the result does not change the offer. List.AddRange throws
        /// ArgumentNullException if either source list has been set to null.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersInTrade
        {
            get
            {
                List<RosteredPlayerForTradeViewModel> playersInTrade = new List<RosteredPlayerForTradeViewModel>();
                playersInTrade.AddRange(PlayersOffered);
                playersInTrade.AddRange(PlayersRequested);
                return playersInTrade;
            }
        }
        /// <summary>
        /// Same as PlayersInTrade but for picks: a fresh list, offered picks first, then requested
        /// picks.
        /// </summary>
        public List<DraftPickForTradeViewModel> DraftPicksInTrade
        {
            get
            {
                List<DraftPickForTradeViewModel> picksInTrade = new List<DraftPickForTradeViewModel>();
                picksInTrade.AddRange(DraftPicksOffered);
                picksInTrade.AddRange(DraftPicksRequested);
                return picksInTrade;
            }
        }

        /// <summary>
        /// Writes eight colon-separated fields: ID, initiator, other team, offered players, offered
        /// picks, requested players, requested picks and drops. Example: offer 12 between teams 3
        /// and 7, offering P1 and P2 and requesting pick 3_2_9 with no drops, gives
        /// "12:3:7:P1|P2:::3_2_9:". Player IDs must not contain ':' or '|', or the parser will
        /// split them in the wrong place.
        /// </summary>
        public string TradeOfferSerialized
        {
            get
            {
                string strSerializedTradeOffer = string.Empty;
                strSerializedTradeOffer = TradeOfferID.ToString() + ":" + InitiatorTeamID.ToString() + ":" + OtherTeamID.ToString() + ":";
                // i is the 1-based position of the current item. The pipe is added after every
                // item except the last, and an empty list adds nothing, so its field stays empty
                // between two colons.
                int i = 1;
                foreach (var playerOffered in PlayersOffered)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + playerOffered.PlayerID;
                    if(i != PlayersOffered.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                i = 1;
                foreach (var pickOffered in DraftPicksOffered)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + pickOffered.SerializedIdentifier;
                    if (i != DraftPicksOffered.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                i = 1;
                foreach (var playerRequested in PlayersRequested)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + playerRequested.PlayerID;
                    if (i != PlayersRequested.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                i = 1;
                foreach (var pickRequested in DraftPicksRequested)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + pickRequested.SerializedIdentifier;
                    if (i != DraftPicksRequested.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                // This colon is always written, so the output always splits into eight fields even
                // when there are no drops.
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                i = 1;
                foreach (var playerDropped in DropPlayers)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + playerDropped.PlayerID;
                    if (i != DropPlayers.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                return strSerializedTradeOffer;
            }
        }

        /// <summary>
        /// Uses a different layout from TradeOfferSerialized: ID, initiator, other team, offered
        /// players, requested players, and then a trailing colon. Picks and drops are not included.
        /// With the example above it gives "12:3:7:P1|P2::". The fifth field holds requested
        /// players, not offered picks, so this string does not match the layout the string
        /// constructor reads.
        /// </summary>
        public string TradeOfferSerializedWithoutDrops
        {
            get
            {
                string strSerializedTradeOffer = string.Empty;
                strSerializedTradeOffer = TradeOfferID.ToString() + ":" + InitiatorTeamID.ToString() + ":" + OtherTeamID.ToString() + ":";
                int i = 1;
                foreach (var playerOffered in PlayersOffered)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + playerOffered.PlayerID;
                    if (i != PlayersOffered.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                i = 1;
                foreach (var playerRequested in PlayersRequested)
                {
                    strSerializedTradeOffer = strSerializedTradeOffer + playerRequested.PlayerID;
                    if (i != PlayersRequested.Count)
                    {
                        strSerializedTradeOffer = strSerializedTradeOffer + "|";
                    }
                    i += 1;
                }
                strSerializedTradeOffer = strSerializedTradeOffer + ":";
                return strSerializedTradeOffer;
            }
        }

        /// <summary>
        /// Joins the offered player IDs with semicolons and no header fields, for example "P1;P2".
        /// An empty list gives an empty string.
        /// </summary>
        public string OfferedPlayersSerializedForSaving
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var playerOffered in PlayersOffered)
                {
                    outputString = outputString + playerOffered.PlayerID;
                    if (i != PlayersOffered.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }
                
                return outputString;
            }
        }

        /// <summary>
        /// Joins each offered pick's SerializedIdentifier with semicolons, for example
        /// "3_2_9;4_1_9".
        /// </summary>
        public string OfferedDraftPicksSerializedForSaving
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var pickOffered in DraftPicksOffered)
                {
                    outputString = outputString + pickOffered.SerializedIdentifier;
                    if (i != DraftPicksOffered.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }
                return outputString;
            }
        }

        /// <summary>
        /// Same semicolon join as OfferedPlayersSerializedForSaving, but over PlayersRequested.
        /// </summary>
        public string RequestedPlayersSerializedForSaving
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var playerRequested in PlayersRequested)
                {
                    outputString = outputString + playerRequested.PlayerID;
                    if (i != PlayersRequested.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }

                return outputString;
            }
        }

        /// <summary>
        /// Same semicolon join as OfferedDraftPicksSerializedForSaving, but over
        /// DraftPicksRequested.
        /// </summary>
        public string RequestedDraftPicksSerializedForSaving
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var pickRequested in DraftPicksRequested)
                {
                    outputString = outputString + pickRequested.SerializedIdentifier;
                    if (i != DraftPicksRequested.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }
                return outputString;
            }
        }

        /// <summary>
        /// Joins the drop player IDs with semicolons. It gives the same string as
        /// DropListSerialized.
        /// </summary>
        public string DropPlayersSerializedForSaving
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var playerDropped in DropPlayers)
                {
                    outputString = outputString + playerDropped.PlayerID;
                    if (i != DropPlayers.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }
                return outputString;
            }
        }

        /// <summary>
        /// Leaves all IDs at 0. The five lists are created here because the derived properties loop
        /// over them and would throw on null.
        /// </summary>
        public TradeOfferViewModelForMobile()
        {
            PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            DropPlayers = new List<TradeDropPlayer>();
        }

        public TradeOfferViewModelForMobile(int offeringTeamID, int otherTeamID)
        {
            TradeOfferID = 0;
            InitiatorTeamID = offeringTeamID;
            OtherTeamID = otherTeamID;
            PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            DropPlayers = new List<TradeDropPlayer>();
        }

        /// <summary>
        /// Reads the layout written by TradeOfferSerialized. A null or empty string leaves ID 0 and
        /// five empty lists. Fields are read by position, so a short string simply leaves the later
        /// lists empty.
        /// </summary>
        public TradeOfferViewModelForMobile(string serializedTradeOffer)
        {
            PlayersOffered = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksOffered = new List<DraftPickForTradeViewModel>();
            PlayersRequested = new List<RosteredPlayerForTradeViewModel>();
            DraftPicksRequested = new List<DraftPickForTradeViewModel>();
            DropPlayers = new List<TradeDropPlayer>();
            TradeOfferID = 0;

            if (!string.IsNullOrEmpty(serializedTradeOffer))
            {
                string[] arrTradeDetails = serializedTradeOffer.Split(':');
                if (arrTradeDetails.Length >= 1)
                {
                    int tempTradeOfferID = 0;
                    // When the header field is not a number, TradeOfferID stays 0 and the team IDs
                    // keep their default of 0, rather than throwing.
                    if (int.TryParse(arrTradeDetails[0], out tempTradeOfferID))
                    {
                        TradeOfferID = tempTradeOfferID;
                    }
                    if (arrTradeDetails.Length >= 2)
                    {
                        int tempInitiatingTeamID = 0;
                        if(int.TryParse(arrTradeDetails[1], out tempInitiatingTeamID))
                        {
                            InitiatorTeamID = tempInitiatingTeamID;
                        }
                    }
                    if (arrTradeDetails.Length >= 3)
                    {
                        int tempTradeForTeamID = 0;
                        if (int.TryParse(arrTradeDetails[2], out tempTradeForTeamID))
                        {
                            OtherTeamID = tempTradeForTeamID;
                        }
                    }
                    // An empty field is skipped so that "::" does not add a player with an empty
                    // ID. An empty item inside a field, as in "P1||P2", is still added.
                    if (arrTradeDetails.Length >= 4 && arrTradeDetails[3] != string.Empty)
                    {
                        string[] arrPlayersOffered = arrTradeDetails[3].Split('|');
                        foreach (var playerOffered in arrPlayersOffered)
                        {
                            RosteredPlayerForTradeViewModel rp = new RosteredPlayerForTradeViewModel();
                            // Only PlayerID is filled. Names, position and team stay null until
                            // FillPlayerDetails or a direct assignment sets them.
                            rp.PlayerID = playerOffered;
                            PlayersOffered.Add(rp);
                        }
                    }
                    if (arrTradeDetails.Length >= 5 && arrTradeDetails[4] != string.Empty)
                    {
                        string[] arrDraftPicksOffered = arrTradeDetails[4].Split('|');
                        foreach (var pickOffered in arrDraftPicksOffered)
                        {
                            // Each pick is "team_round_season", in the same order as
                            // SerializedIdentifier, so "3_2_9" gives team 3, round 2, season 9.
                            // Unlike the header fields, a non-numeric part makes Convert.ToInt32
                            // throw FormatException, and fewer than three parts throws
                            // IndexOutOfRangeException.
                            string[] pickDetails = pickOffered.Split('_');
                            DraftPickForTradeViewModel dp = new DraftPickForTradeViewModel();
                            dp.DraftPickTeamID = System.Convert.ToInt32(pickDetails[0]);
                            dp.DraftRoundNumber = System.Convert.ToInt32(pickDetails[1]);
                            dp.DraftSeason = System.Convert.ToInt32(pickDetails[2]);
                            DraftPicksOffered.Add(dp);
                        }
                    }
                    if (arrTradeDetails.Length >= 6 && arrTradeDetails[5] != string.Empty)
                    {
                        string[] arrPlayersRequested = arrTradeDetails[5].Split('|');
                        foreach (var playerRequested in arrPlayersRequested)
                        {
                            RosteredPlayerForTradeViewModel rp = new RosteredPlayerForTradeViewModel();
                            rp.PlayerID = playerRequested;
                            PlayersRequested.Add(rp);
                        }
                    }
                    if (arrTradeDetails.Length >= 7 && arrTradeDetails[6] != string.Empty)
                    {
                        string[] arrDraftPicksRequested = arrTradeDetails[6].Split('|');
                        foreach (var pickRequested in arrDraftPicksRequested)
                        {
                            string[] pickDetails = pickRequested.Split('_');
                            DraftPickForTradeViewModel dp = new DraftPickForTradeViewModel();
                            dp.DraftPickTeamID = System.Convert.ToInt32(pickDetails[0]);
                            dp.DraftRoundNumber = System.Convert.ToInt32(pickDetails[1]);
                            dp.DraftSeason = System.Convert.ToInt32(pickDetails[2]);
                            DraftPicksRequested.Add(dp);
                        }
                    }
                    // Dropped players get only a PlayerID. Their TeamID stays 0, which affects
                    // ShowDropList.
                    if (arrTradeDetails.Length >= 8 && arrTradeDetails[7] != string.Empty)
                    {
                        string[] arrPlayersDropped = arrTradeDetails[7].Split('|');
                        foreach (var playerDropped in arrPlayersDropped)
                        {
                            TradeDropPlayer tp = new TradeDropPlayer();
                            tp.PlayerID = playerDropped;
                            DropPlayers.Add(tp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The copy shares the same five list instances and
        /// their items with this object, so adding, removing or editing players or picks through
        /// the copy also changes this object. Only the value fields, such as the IDs, are separate.
        /// </summary>
        public TradeOfferViewModelForMobile DeepCopy()
        {
            return (TradeOfferViewModelForMobile)this.MemberwiseClone();
        }

        public void SortPlayersByPriority()
		{
            return;
		}

        public int Validate()
        {
            return 1;
        }

        /// <summary>
        /// This must be set before reading any viewer-relative property below. At its default of 0
        /// it matches only an initiator ID of 0.
        /// </summary>
        public int ViewingTeamID { get; set; }
        /// <summary>
        /// True when the viewer is the team that created the offer. Every "by/for user's team"
        /// property below switches on this flag.
        /// </summary>
        public bool ViewingTeamOfferedTrade { get { return (InitiatorTeamID == ViewingTeamID); } }
        /// <summary>
        /// The initiator sees "Trading With: " and the receiving team sees "Trade Offered By: ".
        /// </summary>
        public string TradeOfferingTeamLabel
        {
            get
            {
                if(ViewingTeamOfferedTrade)
                {
                    return "Trading With: ";
                }
                else
                {
                    return "Trade Offered By: ";
                }
            }
        }
        /// <summary>
        /// Returns the team on the opposite side from the viewer. With initiator 3, other team 7
        /// and viewer 7, it returns 3. With viewer 3, it returns 7.
        /// </summary>
        public int OtherTeamInTradeID
        {
            get
            {
                if (ViewingTeamOfferedTrade)
                {
                    return OtherTeamID;
                }
                else
                {
                    return InitiatorTeamID;
                }
            }
        }
        public string OtherTeamInTradeLabel
        {
            get
            {
                if (!ViewingTeamOfferedTrade)
                {
                    return "INITIATOR TEAM NAME";
                }
                else
                {
                    return OtherTeamName;
                }
            }  
        }
        
        /// <summary>
        /// Builds the display names of the drop players joined by ", ", for example "A. Lastone, B.
        /// Lasttwo". The comma is added only when the text so far is non-empty, so an item whose
        /// name comes out empty also drops the separator before the next item.
        /// </summary>
        public string DropListLabel
        {
            get
            {
                string dropListString = string.Empty;
                foreach(var dropPlayer in DropPlayers)
                {
                    if(dropListString.Length > 0)
                    {
                        dropListString = dropListString + ", ";
                    }
                    dropListString = dropListString + dropPlayer.FirstInitialAndLastName;
                }
                return dropListString;
            }
        }

        public bool ShowDropList
        {
            get
            {
                // IF THERE ARE ANY DROPPED PLAYERS FROM USER'S TEAM - SHOW LIST
                return (DropPlayers.FindAll(delegate (TradeDropPlayer dp) { return dp.TeamID == ViewingTeamID; }).Count > 0);
            }
        }
        
        /// <summary>
        /// The initiator's offered items go to the other team, so a viewer who initiated receives
        /// PlayersRequested. The real list is returned, not a copy, so changes to it change the
        /// offer.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersReceivedByUsersTeam
        {
            get
            {
                if(ViewingTeamOfferedTrade)
                {
                    return PlayersRequested;
                }
                else
                {
                    return PlayersOffered;
                }
            }
        }
        /// <summary>
        /// The mirror of PlayersReceivedByUsersTeam: a viewer who initiated gives PlayersOffered,
        /// and otherwise gives PlayersRequested.
        /// </summary>
        public List<RosteredPlayerForTradeViewModel> PlayersOfferedByUsersTeam
        {
            get
            {
                if (ViewingTeamOfferedTrade)
                {
                    return PlayersOffered;
                }
                else
                {
                    return PlayersRequested;
                }
            }
        }

        /// <summary>
        /// Same rule as PlayersReceivedByUsersTeam, applied to picks, and also returning the live
        /// list.
        /// </summary>
        public List<DraftPickForTradeViewModel> DraftPicksReceivedByUsersTeam
        {
            get
            {
                if (ViewingTeamOfferedTrade)
                {
                    return DraftPicksRequested;
                }
                else
                {
                    return DraftPicksOffered;
                }
            }
        }
        /// <summary>
        /// Same rule as PlayersOfferedByUsersTeam, applied to picks.
        /// </summary>
        public List<DraftPickForTradeViewModel> DraftPicksOfferedByUsersTeam
        {
            get
            {
                if (ViewingTeamOfferedTrade)
                {
                    return DraftPicksOffered;
                }
                else
                {
                    return DraftPicksRequested;
                }
            }
        }

        /// <summary>
        /// Picks the semicolon-joined string for the viewer's outgoing players, using the same side
        /// rule as PlayersOfferedByUsersTeam.
        /// </summary>
        public string PlayersOfferedByUsersTeamSerialized
        {
            get
            {
                if(ViewingTeamOfferedTrade)
                {
                    return OfferedPlayersSerializedForSaving;
                }
                else
                {
                    return RequestedPlayersSerializedForSaving;
                }
            }
        }

        /// <summary>
        /// The negated test sends the viewer's incoming players through the same two strings in the
        /// opposite order to PlayersOfferedByUsersTeamSerialized.
        /// </summary>
        public string PlayersReceivedByUsersTeamSerialized
        {
            get
            {
                if (!ViewingTeamOfferedTrade)
                {
                    return OfferedPlayersSerializedForSaving;
                }
                else
                {
                    return RequestedPlayersSerializedForSaving;
                }
            }
        }

        /// <summary>
        /// Picks the semicolon-joined string for the viewer's outgoing picks, using the same side
        /// rule as DraftPicksOfferedByUsersTeam.
        /// </summary>
        public string DraftPicksOfferedByUsersTeamSerialized
        {
            get
            {
                if (ViewingTeamOfferedTrade)
                {
                    return OfferedDraftPicksSerializedForSaving;
                }
                else
                {
                    return RequestedDraftPicksSerializedForSaving;
                }
            }
        }

        /// <summary>
        /// Incoming picks for the viewer: the offered picks when the viewer did not initiate,
        /// otherwise the requested picks.
        /// </summary>
        public string DraftPicksReceivedByUsersTeamSerialized
        {
            get
            {
                if (!ViewingTeamOfferedTrade)
                {
                    return OfferedDraftPicksSerializedForSaving;
                }
                else
                {
                    return RequestedDraftPicksSerializedForSaving;
                }
            }
        }

        /// <summary>
        /// Produces the same semicolon-joined drop IDs as DropPlayersSerializedForSaving, for
        /// example "P4;P5".
        /// </summary>
        public string DropListSerialized
        {
            get
            {
                int i = 1;
                string outputString = string.Empty;
                foreach (var playerDropped in DropPlayers)
                {
                    outputString = outputString + playerDropped.PlayerID;
                    if (i != DropPlayers.Count)
                    {
                        outputString = outputString + ";";
                    }
                    i += 1;
                }
                return outputString;
            }
        }

        // FOR SHOWING ACCEPT / REJECT / WITHDRAW BUTTONS
        public bool ShowAcceptButton
        {
            get
            {
                // Accept and Reject show when OfferedByTeam is false and Withdraw shows when it is
                // true, so only one of the two sets is ever visible. These flags depend only on
                // OfferedByTeam, not on ViewingTeamID.
                return !OfferedByTeam;
            }
        }

        public bool ShowRejectButton
        {
            get
            {
                return !OfferedByTeam;
            }
        }

        public bool ShowWithdrawButton
        {
            get
            {
                return OfferedByTeam;
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }

    // THIS CLASS IS USED FOR BOTH THE ROSTERED PLAYERS LISTVIEW AND THE PLAYERS IN TRADE LISTVIEW ON PLAYER PICKER PAGE
    public class RosteredPlayerForTradeViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// A single instance can back both the roster list and the in-trade list. The AddedToTrade
        /// and AddedToDropList flags carry that item's state between the two.
        /// </summary>
        public int TeamID { get; set; }
        public string PlayerID { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string Position { get; set; }
        public string NFLTeam { get; set; }
        public string NextGameOpponent { get; set; }
        public string NextGameKickoff { get; set; }
        public decimal AvgFantasyPoints { get; set; }
        public decimal OwnedPercentage { get; set; }
        public string InjuryStatus { get; set; }
        public string SportsDataForeignKey { get; set; }
        /// <summary>
        /// A defense ("DF") uses its trimmed team code plus ".png" inside the headshots folder. A
        /// player with no foreign key gets the bare name "anonymous.png", with no folder prefix.
        /// Any other player gets the folder plus the trimmed key plus ".jpg", so key "123" becomes
        /// folder + "123.jpg". A "DF" item with a null NFLTeam throws NullReferenceException on
        /// Trim.
        /// </summary>
        public string HeadshotImageUrl
        {
            get
            {
                string imageUrl = SiteSettings.PlayerHeadshotsFolder;
                if (Position == "DF")
                {
                    imageUrl = imageUrl + NFLTeam.Trim() + ".png";
                }
                else if (string.IsNullOrEmpty(SportsDataForeignKey))
                {
                    imageUrl = "anonymous.png";
                }
                else
                {
                    imageUrl = imageUrl + SportsDataForeignKey.Trim() + ".jpg";
                }
                return imageUrl;
            }
        }
        /// <summary>
        /// A defense shows its FirstName unchanged. A player with no first name shows only
        /// LastName. Otherwise it takes the first letter, so "Alex" "Smith" gives "A. Smith".
        /// </summary>
        public string FirstInitialAndLastName
        {
            get
            {
                if(Position == "DF")
                {
                    return FirstName;
                }
                else if(string.IsNullOrEmpty(FirstName))
                {
                    return LastName;
                }
                else
                {
                    return FirstName.Substring(0, 1) + ". " + LastName;
                }
               
            }
        }

        /// <summary>
        /// Position is trimmed before matching, so "QB " still maps to PosColorQB, and a null
        /// Position throws. "DF" maps to PosColorDST. FLEX, SUPERFLEX and any unknown code all
        /// share PosColorFLEX. The "as" cast gives null when the resource is not a Style.
        /// </summary>
        public Xamarin.Forms.Style PositionColorStyle
        {
            get
            {
                string stylePositionCode = Position.Trim();
                switch (stylePositionCode)
                {
                    case ("QB"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorQB"] as Xamarin.Forms.Style;
                    case ("RB"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorRB"] as Xamarin.Forms.Style;
                    case ("WR"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorWR"] as Xamarin.Forms.Style;
                    case ("TE"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorTE"] as Xamarin.Forms.Style;
                    case ("PK"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorPK"] as Xamarin.Forms.Style;
                    case ("DF"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorDST"] as Xamarin.Forms.Style;
                    case ("FLEX"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorFLEX"] as Xamarin.Forms.Style;
                    case ("SUPERFLEX"):
                        return Xamarin.Forms.Application.Current.Resources["PosColorFLEX"] as Xamarin.Forms.Style;
                    default:
                        return Xamarin.Forms.Application.Current.Resources["PosColorFLEX"] as Xamarin.Forms.Style;
                }
            }
        }

        /// <summary>
        /// This backing field is what the setter compares against, so events fire only on real
        /// changes.
        /// </summary>
        private bool addedToTrade;
        public bool AddedToTrade
        {
            get
            {
                return this.addedToTrade;
            }
            set
            {
                // Events fire only when the value actually changes. The label and style properties
                // have no setters and are computed from this flag, so they must be named here or
                // bound buttons keep showing the old text and style.
                if (value != addedToTrade)
                {
                    addedToTrade = value;
                    NotifyPropertyChanged("AddedToTrade");
                    NotifyPropertyChanged("AddPlayerToTradeOfferButtonLabel");
                    NotifyPropertyChanged("AddPlayerToTradeOfferButtonStyle");
                }
            }
        }

        private bool addedToDropList;
        public bool AddedToDropList
        {
            get
            {
                return this.addedToDropList;
            }
            set
            {
                // Same pattern as AddedToTrade: the drop button's label and style are recomputed
                // from this flag and need their own events.
                if (value != addedToDropList)
                {
                    addedToDropList = value;
                    NotifyPropertyChanged("AddedToDropList");
                    NotifyPropertyChanged("AddPlayerToTradeOfferDropListButtonLabel");
                    NotifyPropertyChanged("AddPlayerToTradeOfferDropListButtonStyle");
                }
            }
        }

        public string AddPlayerToTradeOfferButtonLabel
        {
            get
            {
                // Shows "TRADE" while the player is not in the offer and "ADDED" once it is.
                return (!AddedToTrade ? "TRADE" : "ADDED");
            }
        }

        public Xamarin.Forms.Style AddPlayerToTradeOfferButtonStyle
        {
            get
            {
                // Added items use the SetLineupHereButton style. Items not added use
                // SetLineupMoveButton.
                return (AddedToTrade ? Xamarin.Forms.Application.Current.Resources["SetLineupHereButton"] as Xamarin.Forms.Style : Xamarin.Forms.Application.Current.Resources["SetLineupMoveButton"] as Xamarin.Forms.Style);
            }
        }

        public string AddPlayerToTradeOfferDropListButtonLabel
        {
            get
            {
                // The drop button toggles between "DROP" and "REMOVE". The style below follows the
                // same flag.
                return (!AddedToDropList ? "DROP" : "REMOVE");
            }
        }

        public Xamarin.Forms.Style AddPlayerToTradeOfferDropListButtonStyle
        {
            get
            {
                return (AddedToDropList ? Xamarin.Forms.Application.Current.Resources["SetLineupMoveButtonActive"] as Xamarin.Forms.Style : Xamarin.Forms.Application.Current.Resources["SetLineupMoveButton"] as Xamarin.Forms.Style);
            }
        }

        /// <summary>
        /// Copies display fields from another item onto this one. An item that holds only a
        /// PlayerID, as the string constructor makes, can take on names, team and game data this
        /// way. PlayerID, TeamID, OwnedPercentage, InjuryStatus and both flags are left as they
        /// were. These plain setters raise no change events.
        /// </summary>
        public void FillPlayerDetails(RosteredPlayerForTradeViewModel rp)
        {
            this.FirstName = rp.FirstName;
            this.LastName = rp.LastName;
            this.Position = rp.Position;
            this.NFLTeam = rp.NFLTeam;
            this.SportsDataForeignKey = rp.SportsDataForeignKey;
            this.NextGameOpponent = rp.NextGameOpponent;
            this.NextGameKickoff = rp.NextGameKickoff;
            this.AvgFantasyPoints = rp.AvgFantasyPoints;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters pass names explicitly because each change must also announce the dependent
        /// label and style properties. The null check skips the call when nothing is subscribed.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }

    // THIS CLASS IS USED FOR THE DRAFT PICKS LISTVIEW AND THE PICKS IN TRADE LISTVIEW ON PLAYER PICKER PAGE
    public class DraftPickForTradeViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Chooses the format used by SetActualRoundPickDescription: the exact pick slot when true,
        /// the round label when false.
        /// </summary>
        public bool CurrentSeason { get; set; }
        public int DraftRoundNumber { get; set; }
        public int DraftSeason { get; set; }
        public int DraftPickTeamID { get; set; }
        public string DraftPickTeamName { get; set; }
        public string DraftPickDescription { get; set; }
        public int ActualRoundPickNumber { get; set; }
        public string ActualRoundPickDescription { get; set; }
        public string DraftRoundLabel { get; set; }

        /// <summary>
        /// When ActualRoundPickNumber is 0 this gives the round as an ordinal, and otherwise
        /// "round.pick" with a two-digit pick. Round 2 pick 0 gives "2nd", round 2 pick 5 gives
        /// "2.05", and round 12 pick 0 gives "12th" through the default case. Rounds 21 to 23 and
        /// 31 to 33 get st, nd and rd, but 11, 12 and 13 fall to "th".
        /// </summary>
        public string DraftRoundLabelForTransactionsReport
        {
            get
            {
                string labelText = string.Empty;
                switch (DraftRoundNumber)
                {
                    case 1:
                    case 21:
                    case 31:
                        if (ActualRoundPickNumber == 0)
                        {
                            labelText = DraftRoundNumber.ToString() + "st";
                        }
                        else
                        {
                            labelText = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    case 2:
                    case 22:
                    case 32:
                        if (ActualRoundPickNumber == 0)
                        {
                            labelText = DraftRoundNumber.ToString() + "nd";
                        }
                        else
                        {
                            labelText = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    case 3:
                    case 23:
                    case 33:
                        if (ActualRoundPickNumber == 0)
                        {
                            labelText = DraftRoundNumber.ToString() + "rd";
                        }
                        else
                        {
                            labelText = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                    default:
                        if (ActualRoundPickNumber == 0)
                        {
                            labelText = DraftRoundNumber.ToString() + "th";
                        }
                        else
                        {
                            labelText = DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00");
                        }
                        break;
                }

                return labelText;
            }
        }

        /// <summary>
        /// Sets both descriptions in one call. For the current season, season 9 round 1 pick 3 for
        /// team "Owls" gives "9 Pick 1.03 (Owls)". Otherwise, and always for DraftPickDescription,
        /// it uses DraftRoundLabel, which must be assigned first; a null label or name just leaves
        /// an empty gap in the text.
        /// </summary>
        public void SetActualRoundPickDescription()
        {
            if (CurrentSeason)
            {
                ActualRoundPickDescription = DraftSeason.ToString() + " Pick " + DraftRoundNumber.ToString() + "." + ActualRoundPickNumber.ToString("00") + " (" + DraftPickTeamName + ")";
            }
            else
            {
                ActualRoundPickDescription = DraftSeason.ToString() + " " + DraftRoundLabel + " (" + DraftPickTeamName + ")";
            }
            DraftPickDescription = DraftSeason.ToString() + " " + DraftRoundLabel + " (" + DraftPickTeamName + ")";
        }

        /// <summary>
        /// The fixed-width padding makes ordinary string order match numeric order, so season 9
        /// round 2 pick 5 gives "0009_02_05". This only holds while seasons fit in four digits and
        /// rounds and picks fit in two; a pick of 100 prints as "100".
        /// </summary>
        public string PickForSorting
        {
            get
            {
                return DraftSeason.ToString("0000") + "_" + DraftRoundNumber.ToString("00") + "_" + ActualRoundPickNumber.ToString("00");
            }
        }

        /// <summary>
        /// No padding is used, and the order team_round_season is what the string constructor
        /// splits on '_'. Two picks with the same team, round and season produce the same
        /// identifier.
        /// </summary>
        public string SerializedIdentifier
        {
            get
            {
                return DraftPickTeamID.ToString() + "_" + DraftRoundNumber.ToString() + "_" + DraftSeason.ToString();
            }
        }

        private bool addedToTrade;
        public bool AddedToTrade
        {
            get
            {
                return this.addedToTrade;
            }
            set
            {
                if (value != addedToTrade)
                {
                    // Same change-only pattern as the player item, naming the pick button's
                    // dependent label and style.
                    addedToTrade = value;
                    NotifyPropertyChanged("AddedToTrade");
                    NotifyPropertyChanged("AddDraftPickToTradeOfferButtonLabel");
                    NotifyPropertyChanged("AddDraftPickToTradeOfferButtonStyle");
                }
            }
        }

        public string AddDraftPickToTradeOfferButtonLabel
        {
            get
            {
                return (!AddedToTrade ? "TRADE" : "ADDED");
            }
        }

        public Xamarin.Forms.Style AddDraftPickToTradeOfferButtonStyle
        {
            get
            {
                return (AddedToTrade ? Xamarin.Forms.Application.Current.Resources["SetLineupHereButton"] as Xamarin.Forms.Style : Xamarin.Forms.Application.Current.Resources["SetLineupMoveButton"] as Xamarin.Forms.Style);
            }
        }

        /// <summary>
        /// Copies only the team name and description. Round, season, team ID and pick number keep
        /// this item's values, and no change events are raised.
        /// </summary>
        public void FillPickDetails(DraftPickForTradeViewModel dp)
        {
            this.DraftPickTeamName = dp.DraftPickTeamName;
            this.DraftPickDescription = dp.DraftPickDescription;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }

    /// <summary>
    /// Holds a player in a trade's drop list. TeamID is what ShowDropList compares with the viewer.
    /// The constructor below also copies the same team into RosteredTeamID.
    /// </summary>
    public class TradeDropPlayer
    {
        public int TeamID { get; set; }
        public string PlayerID { get; set; }
        public string PositionCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string NFLTeamCode { get; set; }
        public decimal PointsPerGame { get; set; }
        public int PositionRanking { get; set; }
        public int Salary { get; set; }
        public int RosterStatus { get; set; }
        public bool Locked { get; set; }
        public int RosteredTeamID { get; set; }
        public string FirstInitialAndLastName
        {
            get
            {
                // Follows the same naming rule as
                // RosteredPlayerForTradeViewModel.FirstInitialAndLastName, but reads PositionCode.
                if (PositionCode == "DF")
                {
                    return FirstName;
                }
                else if (string.IsNullOrEmpty(FirstName))
                {
                    return LastName;
                }
                else
                {
                    return FirstName.Substring(0, 1) + ". " + LastName;
                }
            }
        }
        public string PlayerLabel
        {
            get
            {
                // Gives the full name and team code, for example "Alex Smith, ABC". Null parts
                // become empty text.
                return FirstName + " " + LastName + ", " + NFLTeamCode;
            }
        }

        public TradeDropPlayer() { }
        /// <summary>
        /// Copies identity, name, team and roster status from the roster item. PointsPerGame,
        /// PositionRanking, Salary and Locked keep their defaults.
        /// </summary>
        public TradeDropPlayer(RosteredPlayerViewModel rp) {
            TeamID = rp.TeamID;
            PlayerID = rp.PlayerID;
            PositionCode = rp.Position;
            FirstName = rp.FirstName;
            LastName = rp.LastName;
            NFLTeamCode = rp.NFLTeam;
            RosteredTeamID = rp.TeamID;
            RosterStatus = rp.RosterStatus;
        }
    }

    /// <summary>
    /// Has no constructor, so all three lists stay null until a caller or deserializer assigns
    /// them.
    /// </summary>
    public class NewTradeViewModelForMobile
    {
        public int InitiatingTeamID { get; set; }
        public List<TradeWithTeam> OtherTeamsInLeague { get; set; }
        public List<RosteredPlayerForTradeViewModel> InitiatingTeamRoster { get; set; }
        public List<DraftPickForTradeViewModel> InitiatingTeamDraftPicks { get; set; }
    }

    // FOR CHOOSE A PLAYER PICKER LISTVIEW ON TRADE PROPOSAL PAGE
    public class TradeWithTeam
    {
        public int TeamID { get; set; }
        public string TeamName { get; set; }
    }

    /// <summary>
    /// The other team's roster and picks, with the same null-until-assigned lists.
    /// </summary>
    public class TradeTeamViewModelForMobile
    {
        public int OtherTeamID { get; set; }
        public List<RosteredPlayerForTradeViewModel> OtherTeamRoster { get; set; }
        public List<DraftPickForTradeViewModel> OtherTeamDraftPicks { get; set; }
    }

    /// <summary>
    /// A result object with no constructor, so Roster and DropList are null until they are
    /// assigned.
    /// </summary>
    public class DropPlayersForTradeViewModel
    {
        public int ResultCode { get; set; }
        public string InvalidRosterMessage { get; set; }
        public int NumPlayersToDrop { get; set; }
        public List<RosteredPlayerViewModel> Roster { get; set; }
        public List<RosteredPlayerViewModel> DropList { get; set; }
    }
}
