/*
 * Declares one asynchronous contract for the app's account, money, league, draft, contest and chat
 * operations. The areas it covers are session and settings lookup, login and MFA, registration,
 * funds and withdrawals, My Teams, dynasty renewals and sales, lineups, trades, FAAB bids, draft
 * rooms, scoreboards, weekly and playoff challenges, chat, Player One leagues and admin draft
 * controls. Most operations take a single input-model object and return a Task of a dedicated view
 * model, a collection or the shared ResponseModel. The interface holds no state and fixes no order
 * of calls. Any implementing type must supply every member, and code written against the interface
 * can then use that implementation without knowing how the calls are carried out.
 */
using CALMEDOR.Communications;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Every member returns a Task, so each call is awaited. Where the result is a plain Task, as
    /// with the two watchlist save methods, the caller learns only whether the call completed or
    /// threw. Many state-changing actions return the shared ResponseModel, while reads mostly
    /// return a named view model or an IEnumerable of items.
    /// </summary>
    public interface IFFPCWebService
    {
        /// <summary>
        /// Takes the raw session identifier string instead of an input model.
        /// GetMembershipRolesForUser is the only other member keyed this way.
        /// </summary>
        Task<SessVars> GetSessVars(string sessionID);
        /// <summary>
        /// Takes no arguments, so nothing about the caller or session passes through this
        /// signature. The same is true of GetSystemOutageStatus, GetRegistrationViewModel,
        /// GetLeagueCategories, GetNFLTeams, GetOpenSpotsSummaryForUpcomingLeagues and
        /// GetSiteChatMessages.
        /// </summary>
        Task<CALMEDORApplicationSettingsViewModel> GetCALMEDORApplicationSettingsViewModel();
        /// <summary>
        /// MyTeamsInputModel is shared by incomplete purchases, HideCarousel, GetMyTeamsVM, the
        /// state summary, both filter members and GetAdminMsg. Any change to that model's shape
        /// touches all of them.
        /// </summary>
        Task<IEnumerable<IncompletePurchase>> GetIncompletePurchasesForUser(MyTeamsInputModel inputModel);
        Task<IEnumerable<MobileBannerAd>> GetMobileBannerAdsForCarousel(MobileBannerAdsInputModel inputModel);
        Task<ResponseModel> HideCarousel(MyTeamsInputModel inputModel);
        /// <summary>
        /// This is the only member with a bool parameter, so every caller must choose newtonSoft
        /// explicitly. What the flag changes is decided by the implementing type.
        /// </summary>
        Task<MyTeamsVM> GetMyTeamsVM(MyTeamsInputModel inputModel, bool newtonSoft);
        Task<ResponseModel> MarkTargetedMobilePopupCampaignAsSeen(TargetedMobilePopupCampaignInputModel inputModel);
        Task<IEnumerable<TeamStateSummaryItem>> GetTeamsStateSummaryVMForMobile(MyTeamsInputModel inputModel);
        Task<IEnumerable<MobileMyTeamsFilter>> GetMyTeamsFilters(MyTeamsInputModel inputModel);
        Task<ResponseModel> SetMyTeamsLeaguesFiltersValue(MyTeamsInputModel inputModel);
        /// <summary>
        /// Returns a bare string rather than a ResponseModel, as GetCommishMsg and CheckWatchlist
        /// also do, so no status field travels with the text.
        /// </summary>
        Task<string> GetAdminMsg(MyTeamsInputModel inputModel);
        Task<IEnumerable<SiteMessage>> GetSiteMessagesForMobileVM(CommishAdminMessageInputModel inputModel);
        Task<ResponseModel> MarkSiteMessageAsViewedForUser(CommishAdminMessageInputModel inputModel);
        /// <summary>
        /// WithdrawalRequestInputModel is reused by the request lookup, the confirmation-email
        /// resend, GetWithdrawalRequestVM and SubmitWithdrawalRequest.
        /// </summary>
        Task<WithdrawalRequest> GetWithdrawalRequest(WithdrawalRequestInputModel inputModel);
        Task<ResponseModel> ResendWithdrawalRequestConfirmationEmail(WithdrawalRequestInputModel inputModel);
        Task<ResponseModel> GetSystemOutageStatus();
        /// <summary>
        /// LoginPreMFA and Login take the same LoginCredentialsInputModel that ForgotPassword uses.
        /// The MFA members below all take MFAInputModel, and the interface imposes no sequence
        /// among these calls.
        /// </summary>
        Task<ResponseModel> LoginPreMFA(LoginCredentialsInputModel inputModel);
        Task<ResponseModel> Login(LoginCredentialsInputModel inputModel);
        Task<ResponseModel> CheckMFALoginPage(MFAInputModel inputModel);
        /// <summary>
        /// ResendMFA and ValidateMFACode return a bare int, while CreateMFACode and
        /// CheckMFALoginPage return a ResponseModel. What each int value means is defined by the
        /// implementing type, not here.
        /// </summary>
        Task<int> ResendMFA(MFAInputModel inputModel);
        Task<ResponseModel> CreateMFACode(MFAInputModel inputModel);
        Task<int> ValidateMFACode(MFAInputModel inputModel);
        Task<ResponseModel> Logout(LogoutInputModel inputModel);
        Task<ResponseModel> CheckAppDownloadTracker(AppDownloadTrackerInputModel inputModel);
        /// <summary>
        /// Like GetSessVars, this is keyed by a plain session ID string rather than an input model.
        /// </summary>
        Task<IEnumerable<MembershipRole>> GetMembershipRolesForUser(string sessionID);
        Task<ResponseModel> ForgotPassword(LoginCredentialsInputModel inputModel);
        Task<RegistrationViewModel> GetRegistrationViewModel();
        /// <summary>
        /// The with-verification and without-verification registration paths share
        /// RegisterUserInputModel with SaveDetailsForUnverifiedUser, so one model carries the data
        /// for all three.
        /// </summary>
        Task<ResponseModel> RegisterNewUserWithVerification(RegisterUserInputModel inputModel);
        Task<ResponseModel> RegisterNewUserWithoutVerification(RegisterUserInputModel inputModel);
        Task<ResponseModel> SaveDetailsForUnverifiedUser(RegisterUserInputModel inputModel);
        Task<ResponseModel> VerifyUserIdentity(UserVerificationPendingInputModel inputModel);
        Task<UserVerificationPendingVM> GetUserVerificationPendingVM(UserVerificationPendingInputModel inputModel);
        /// <summary>
        /// SessVarsInputModel is also used by the email and phone change requests,
        /// CloseYourAccount, GetUsersTeamsForNav, CheckIfUserHasUnclaimedPrizes and
        /// GetUsersTroubleshootingVM.
        /// </summary>
        Task<UserProfileViewModel> GetUserProfile(SessVarsInputModel inputModel);
        /// <summary>
        /// GetUserAccountBalance, GetAddFundsSettings and AddFunds share AddFundsInputModel.
        /// ValidateDeposit uses its own input model and a result type of the same name.
        /// </summary>
        Task<ResponseModel> GetUserAccountBalance(AddFundsInputModel inputModel);
        Task<AddFundsSettings> GetAddFundsSettings(AddFundsInputModel inputModel);
        Task<ResponseModel> AddFunds(AddFundsInputModel inputModel);
        Task<ValidateDeposit> ValidateDeposit(ValidateDepositInputModel inputModel);
        Task<ResponseModel> SubmitExceptionForm(SubmitExceptionFormInputModel inputModel);
        Task<WithdrawalRequestViewModel> GetWithdrawalRequestVM(WithdrawalRequestInputModel inputModel);
        Task<ResponseModel> SubmitWithdrawalRequest(WithdrawalRequestInputModel inputModel);
        Task<ResponseModel> UpdateUserProfile(UserProfileInputModel inputModel);
        Task<ResponseModel> CreateChangeEmailAddressRequest(SessVarsInputModel inputModel);
        Task<ResponseModel> CreateChangePhoneNumberRequest(SessVarsInputModel inputModel);
        /// <summary>
        /// CloseYourAccount needs only session variables, whereas DeactivateYourAccount below takes
        /// a separate SelfExclusionInputModel.
        /// </summary>
        Task<ResponseModel> CloseYourAccount(SessVarsInputModel inputModel);
        Task<ResponseModel> DeactivateYourAccount(SelfExclusionInputModel inputModel);

        Task<MobileDeviceNotification> GetMobileNotification(NotificationInputModel inputModel);

        Task<IEnumerable<CALMEDORLeagueTypeCategory>> GetLeagueCategories();
        /// <summary>
        /// GetLeaguesForCategory and GetLeagueTypeCategoryVM share LeagueTypeCategoryInputModel.
        /// GetLeagueCategories above supplies the category objects without any input.
        /// </summary>
        Task<IEnumerable<DraftLobbyLeague>> GetLeaguesForCategory(LeagueTypeCategoryInputModel inputModel);
        Task<CALMEDORLeagueTypeCategory> GetLeagueTypeCategoryVM(LeagueTypeCategoryInputModel inputModel);
        Task<IEnumerable<TeamSummaryItemForMobile>> GetUsersTeamsForNav(SessVarsInputModel inputModel);
        Task<DraftRoomEntryVM> GetDraftRoomDoorDetails(DraftRoomInputModel inputModel);
        /// <summary>
        /// AllowUsersToExitLeague and ExitLeague take the same ExitLeagueInputModel but return
        /// different view models. The playoff challenge exit pair further down reuses that input
        /// model too.
        /// </summary>
        Task<AllowUsersToExitLeagueViewModel> AllowUsersToExitLeague(ExitLeagueInputModel inputModel);
        Task<UserExitFromLeagueViewModel> ExitLeague(ExitLeagueInputModel inputModel);
        /// <summary>
        /// Returns the general ResponseModel rather than a dedicated view-model type, as does the
        /// payment call that follows on the same input model.
        /// </summary>
        Task<ResponseModel> GetIncompletePurchaseVM(IncompletePurchaseInputModel inputModel);
        Task<ResponseModel> PayRemainingBalanceForIncompletePurchase(IncompletePurchaseInputModel inputModel);
        Task<ResponseModel> CheckIfUserHasUnclaimedPrizes(SessVarsInputModel inputModel);
        Task<PrizeConfirmationVM> GetUserPrizeOptionsVM(UserPrizeOptionsInputModel inputModel);
        Task<ResponseModel> RedeemPrizes(RedeemPrizesInputModel inputModel);
        /// <summary>
        /// All dynasty renewal members take DynastyRenewalsInputModel. Only GetDynastyTeamRenewalVM
        /// returns a dedicated view model; the status lookup and every renew, orphan, extension and
        /// price action return ResponseModel.
        /// </summary>
        Task<ResponseModel> GetDynastyTeamRenewalStatusVM(DynastyRenewalsInputModel inputModel);        
        Task<DynastyRenewalViewModel> GetDynastyTeamRenewalVM(DynastyRenewalsInputModel inputModel);        
        Task<ResponseModel> RenewDynastyTeam(DynastyRenewalsInputModel inputModel);
        Task<ResponseModel> OrphanDynastyTeam(DynastyRenewalsInputModel inputModel);
        Task<ResponseModel> UnorphanDynastyTeam(DynastyRenewalsInputModel inputModel);
        Task<ResponseModel> RequestRenewalExtensionForDynastyTeam(DynastyRenewalsInputModel inputModel);
        Task<ResponseModel> UpdateDynastyTeamForSalePrice(DynastyRenewalsInputModel inputModel);


        Task<DynastyForSaleMobileVM> GetDynastyForSaleVM(DynastyForSaleInputModel inputModel);
        Task<ResponseModel> DynastyForSaleAddTeamToWatchlist(DynastyWatchListInputModel inputModel);
        Task<ResponseModel> DynastyForSaleRemoveTeamFromWatchlist(DynastyWatchListInputModel inputModel);
        /// <summary>
        /// Returns a concrete List of int, unlike most collection results here, which are
        /// IEnumerable. The add and remove watchlist calls return only a ResponseModel.
        /// </summary>
        Task<List<int>> GetDynastyWatchlist(DynastyWatchListInputModel inputModel);
        Task<DynastyTeamForSaleInfoVM> GetDynastyTeamForSaleInfoVM(DynastyForSaleInputModel inputModel);
        Task<ResponseModel> CreateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel);
        Task<ResponseModel> ValidateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel);
        Task<DynastyTeamForSalePurchaseRequest> GetDynastyTeamForSalePurchaseRequestDetails(DynastyForSaleInputModel inputModel);
        /// <summary>
        /// Applying a promo code returns a ResponseModel, while removing one returns the full
        /// DynastyTeamForSalePurchaseRequest. That is the same type
        /// GetDynastyTeamForSalePurchaseRequestDetails returns, so after a removal the caller
        /// already holds the request data.
        /// </summary>
        Task<ResponseModel> ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel);
        Task<DynastyTeamForSalePurchaseRequest> RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel);
        Task<ResponseModel> UserCancelsDynastyTeamForSalePendingPurchase(DynastyForSaleInputModel inputModel);
        /// <summary>
        /// Completion takes DynastyTeamSalePurchaseInputModel, while every earlier for-sale step
        /// takes DynastyForSaleInputModel.
        /// </summary>
        Task<ResponseModel> CompleteDynastyTeamForSalePurchaseRequest(DynastyTeamSalePurchaseInputModel inputModel);

        Task<LeagueDetailsVMForMobile> GetLeagueDetailsVMForMobile(LeagueDetailsInputModel inputModel);
        Task<string> GetCommishMsg(LeagueInputModel inputModel);
        /// <summary>
        /// Returns a bool rather than a ResponseModel, so only a yes/no outcome reaches the caller.
        /// </summary>
        Task<bool> CommishMessageInteract(MessageInteractInputModel inputModel);
        Task<LineupViewModelForMobile> GetTeamLineup(TeamRosterInputModel inputModel);
        /// <summary>
        /// Both swap-action lookups take TeamRosterSwapInputModel and return
        /// LineupSwapViewModelForMobile, differing only in which operation is invoked.
        /// ExecuteLineupAction then uses its own LineupActionInputModel.
        /// </summary>
        Task<LineupSwapViewModelForMobile> GetTeamLineupSwapActions(TeamRosterSwapInputModel inputModel);
        Task<LineupSwapViewModelForMobile> GetTeamLineupSwapActionsForStartingSlot(TeamRosterSwapInputModel inputModel);
        Task<ResponseModel> ExecuteLineupAction(LineupActionInputModel inputModel);
        Task<ResponseModel> TerminatePlayer(TerminatePlayerInputModel inputModel);
        Task<ResponseModel> DropPlayer(DropPlayerInputModel inputModel);
        Task<TeamRosterPopupVM> GetTeamRosterForCALMEDORLeaderboard(TeamRosterInputModel inputModel);
        Task<ResponseModel> CheckForUnreadLeagueChatMessage(ChatInputModel inputModel);

        Task<PlayerCardViewModelForMobile> GetPlayerCard(PlayerCardInputModel inputModel);
        /// <summary>
        /// CheckWatchlist yields a string, and the two save methods return plain Task with no
        /// result value. The all-leagues variant takes SaveWatchListInputModel instead of
        /// CheckWatchlistInputModel.
        /// </summary>
        Task <string> CheckWatchlist (CheckWatchlistInputModel inputModel);
        Task SaveWatchlistPLayer(CheckWatchlistInputModel inputModel);
        Task SaveWatchlistPLayerAllLeagues(SaveWatchListInputModel inputModel);

        Task<IEnumerable<TradeOfferViewModelForMobile>> GetActiveTradeOffersForTeam(TradeOffersInputModel inputModel);
        /// <summary>
        /// One of only two members with two parameters. The accepting team's ID travels as a
        /// separate int beside the CreateTradeOfferInputModel, and the result is the same
        /// TradeResponseModel that CreateAndOfferTrade2021 returns.
        /// </summary>
        Task<TradeResponseModel> AcceptTradeOffer2021(CreateTradeOfferInputModel inputModel, int usersTeamID);
        /// <summary>
        /// RejectTradeOffer and WithdrawTradeOffer share TradeActionInputModel. The two team-info
        /// reads share NewTradeInputModel with CreateAndOfferTrade2021.
        /// </summary>
        Task<ResponseModel> RejectTradeOffer(TradeActionInputModel inputModel);
        Task<ResponseModel> WithdrawTradeOffer(TradeActionInputModel inputModel);
        Task<NewTradeViewModelForMobile> GetInitiatingTeamInfoForNewTrade(NewTradeInputModel inputModel);
        Task<TradeTeamViewModelForMobile> GetOtherTeamInfoForNewTrade(NewTradeInputModel inputModel);
        Task<TradeResponseModel> CreateAndOfferTrade2021(NewTradeInputModel inputModel);
        /// <summary>
        /// The drop-players view and SetTradeDropPlayers use different input models,
        /// TradeDropPlayersForTeamInputModel and SetTradeDropPlayersInputModel.
        /// </summary>
        Task<DropPlayersForTradeViewModel> GetTradeDropPlayersForTeamVM(TradeDropPlayersForTeamInputModel inputModel);
        Task<ResponseModel> SetTradeDropPlayers(SetTradeDropPlayersInputModel inputModel);

        Task<ResponseModel> PayDynastyFutureSeasonDeposit(PayDynastyFutureSeasonDepositInputModel inputModel);

        /// <summary>
        /// FAABStateInputModel serves both the team's FAAB state and GetFAABBalancesForLeagueTeams.
        /// The per-team bid group members use FAABBidGroupInputModel.
        /// </summary>
        Task<FAABStateForLeagueTeam> GetFAABStateForLeagueTeam(FAABStateInputModel inputModel);
        Task<DeleteBidGroupVM> GetDeleteBidGroupVM(FAABBidGroupInputModel inputModel);
        Task<ResponseModel> DeleteBidGroup(FAABBidGroupInputModel inputModel);
        Task<ResponseModel> DeleteGlobalBidGroup(FAABBidGroupInputModel inputModel);
        Task<FAABFreeAgentsPageForMobile> GetFreeAgentsPage(FAABFAPageInputModel inputModel);
        Task<ResponseModel> SaveBidGroup(FAABBidGroupInputModel inputModel);
        Task<IEnumerable<BidGroup>> GetBidGroupsForTeam(FAABBidGroupInputModel inputModel);
        Task<FAABResultsVM> GetFAABResultsVM(FAABBidGroupInputModel inputModel);
        Task<IEnumerable<BidGroupPlayer>> GetBidGroupPlayerDetails(FAABBidGroupInputModel inputModel);
        Task<IEnumerable<TeamFAABInfo>> GetFAABBalancesForLeagueTeams(FAABStateInputModel inputModel);
        /// <summary>
        /// Every global bid group member from here on takes GlobalBidGroupInputModel, so that one
        /// model carries the data for setup, filtering, proposed league groups, exclusions,
        /// amendments and creation.
        /// </summary>
        Task<GlobalBidGroup> SetupGlobalBidGroup(GlobalBidGroupInputModel inputModel);
        Task<GlobalBidGroup> GetGlobalBidGroupUsingRef(GlobalBidGroupInputModel inputModel);
        Task<CreateGlobalBidGroupVM> GetCreateGlobalBidGroupVM(GlobalBidGroupInputModel inputModel);
        Task<FilteredFreeAgentsForCreateGlobalBidGroupVM> GetFilteredFreeAgentsForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel);
        Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel);
        Task<FilteredRosteredPlayersForCreateGlobalBidGroupVM> GetFilteredRosteredPlayersForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel);
        Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel);
        Task<IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup>> GetProposedLeagueBidGroupsForGlobalBidGroupVM(GlobalBidGroupInputModel inputModel);
        Task<ResponseModel> SaveGlobalBidGroupPlayers(GlobalBidGroupInputModel inputModel);
        Task<ResponseModel> SetExcludeStateForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel);
        /// <summary>
        /// GetConfirmCreateLeagueBidGroupsVM, CreateLeagueBidGroups and UpdateLeagueBidGroups all
        /// return CreateLeagueBidGroupsVM, so the confirmation and the create or update results
        /// share one shape.
        /// </summary>
        Task<CreateLeagueBidGroupsVM> GetConfirmCreateLeagueBidGroupsVM(GlobalBidGroupInputModel inputModel);
        Task<CreateLeagueBidGroupsVM> CreateLeagueBidGroups(GlobalBidGroupInputModel inputModel);
        Task<CreateLeagueBidGroupsVM> UpdateLeagueBidGroups(GlobalBidGroupInputModel inputModel);
        Task<ResponseModel> SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment(GlobalBidGroupInputModel inputModel);
        Task<ProposedLeagueBidGroup> GetProposedBidGroupForLeagueInGlobalBidGroupVM(GlobalBidGroupInputModel inputModel);
        Task<ProposedLeagueBidGroupEditDropPlayersVM> GetProposedLeagueBidGroupEditDropPlayersVM(GlobalBidGroupInputModel inputModel);
        Task<ResponseModel> SetDropPlayerAmmendmentsForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel);


        Task<IEnumerable<NFLTeam>> GetNFLTeams();
        /// <summary>
        /// Nearly all draft room reads take DraftRoomInputModel. The admin draft controls at the
        /// end of the interface reuse it as well.
        /// </summary>
        Task<DraftRoomMobileVM_DraftState> GetDraftState(DraftRoomInputModel inputModel);
        Task<DraftRoomViewModelForMobile> GetDraftRoomViewModel(DraftRoomInputModel inputModel);
        Task<bool> GetDraftOrderSetState(DraftRoomInputModel inputModel);
        Task<DraftOrderVMForDraftRoom> GetDraftOrderVMForDraftRoom(DraftRoomInputModel inputModel);
        Task<IEnumerable<QueuedPlayerForMobile>> GetTeamDraftQueue(DraftRoomInputModel inputModel);
        /// <summary>
        /// Adding, removing and drafting a player share DraftQueuePlayerInputModel. Swapping queued
        /// players uses SwapQueuedPlayersInputModel instead.
        /// </summary>
        Task<ResponseModel> AddPlayerToDraftQueue(DraftQueuePlayerInputModel inputModel);
        Task<ResponseModel> RemovePlayerFromDraftQueue(DraftQueuePlayerInputModel inputModel);
        Task<IEnumerable<DraftRoomMobileVM_ChatMessage>> GetDraftRoomChatMessages(DraftRoomChatMessagesInputModel inputModel);
        Task<IEnumerable<DraftRoomMobileVM_DraftRoomEvent>> GetRecentDraftRoomEvents(DraftRoomInputModel inputModel);
        Task<IEnumerable<DraftRoomMobileVM_DraftedPlayer>> GetTeamRosterForDraftRoom(DraftRoomInputModel inputModel);
        /// <summary>
        /// GetTeamRosterSummary and GetRosterPositionsDraftedByTeam have identical parameter and
        /// result types and differ only in the operation called.
        /// </summary>
        Task<IEnumerable<RosterPositionDrafted>> GetTeamRosterSummary(DraftRoomInputModel inputModel);
        Task<IEnumerable<DraftPickForMobile>> GetDraftHistoryForDraftRoom(DraftRoomInputModel inputModel);
        Task<IEnumerable<Team>> GetLeagueTeams(DraftRoomInputModel inputModel);
        /// <summary>
        /// Reading and setting auto-draft state both use AutoDraftStateInputModel and both return
        /// ResponseModel.
        /// </summary>
        Task<ResponseModel> GetTeamAutoDraftState(AutoDraftStateInputModel inputModel);
        Task<IEnumerable<RosterPositionDrafted>> GetRosterPositionsDraftedByTeam(DraftRoomInputModel inputModel);
        Task<ResponseModel> DraftPlayer(DraftQueuePlayerInputModel inputModel);
        Task<ResponseModel> InsertDraftRoomChatMessage(DraftRoomChatMessagesInputModel inputModel);
        Task<UpcomingDraftPickRosterRequirementsViewModel> GetUpcomingDraftPickRosterRequirementsViewModel(DraftRoomInputModel inputModel);
        Task<ResponseModel> SwapPlayersInDraftQueue(SwapQueuedPlayersInputModel inputModel);
        Task<ResponseModel> SetTeamAutoDraftState(AutoDraftStateInputModel inputModel);
        Task<ResponseModel> InsertDraftRoomHelpRequest(DraftRoomHelpRequestInputModel inputModel);


        
        Task<ScoreboardVM> GetScoreboardVM(MatchupScoreboardInputModel inputModel);
        Task<MatchupScoreboardViewModelForMobile> GetMatchupScoreboardVM(MatchupScoreboardInputModel inputModel);
        Task<MatchupScoreboardViewModelForMobile> GetWeeklyChallengeTeamScoreboardVM(WeeklyChallengeScoreboardInputModel inputModel);
        /// <summary>
        /// GetAllMatchupScores, GetAllMatchups and GetAllTeamScores share
        /// MatchupScoreboardInputModel and return the same MatchupScoreSummaryForMobile collection.
        /// </summary>
        Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchupScores(MatchupScoreboardInputModel inputModel);
        Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchups(MatchupScoreboardInputModel inputModel);
        Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllTeamScores(MatchupScoreboardInputModel inputModel);
        Task<TeamScoreboardStatusVM> GetTeamScoreboardStatusForWeek(MatchupScoreboardInputModel inputModel);
        Task<LeaderboardForScoreboardVM> GetContestLeaderboardForScoreboardVM(MatchupScoreboardInputModel inputModel);
        Task<LeaguePlayoffsViewModel> GetLeaguePlayoffsVM(LeaguePlayoffsInputModel inputModel);

        /// <summary>
        /// Weekly and playoff challenge members form parallel sets on ChallengeContestInputModel.
        /// Both filtered player pools return PlayerSearchPagedResult, but the weekly roster is a
        /// plain collection while the playoff roster is a PlayoffChallengeTeamRosterVM.
        /// </summary>
        Task<WeeklyContestConfigurationVM> GetWeeklyContestConfiguration(ChallengeContestInputModel inputModel);
        Task<PlayerSearchPagedResult> GetWeeklyContestFilteredPlayerPool(ChallengeContestInputModel inputModel);
        Task<IEnumerable<CALMEDORChallengeRosteredPlayerVM>> GetTeamRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> AddPlayerToWeeklyChallengeRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> RemovePlayerFromWeeklyChallengeRoster(ChallengeContestInputModel inputModel);
        Task<IEnumerable<Team>> GetWeeklyChallengeTeamsForUser(ChallengeContestInputModel inputModel);
        Task<ResponseModel> ImportRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> ExportRoster(ChallengeContestInputModel inputModel);
        Task<PlayoffChallengeConfigurationVM> GetPlayoffChallengeConfiguration(ChallengeContestInputModel inputModel);
        Task<PlayerSearchPagedResult> GetPlayoffChallengeFilteredPlayerPool(ChallengeContestInputModel inputModel);
        Task<PlayoffChallengeTeamRosterVM> GetPlayoffChallengeTeamRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> AddPlayerToPlayoffChallengeRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> RemovePlayerFromPlayoffChallengeRoster(ChallengeContestInputModel inputModel);
        Task<IEnumerable<Team>> GetPlayoffChallengeTeamsForUser(ChallengeContestInputModel inputModel);
        Task<ResponseModel> ImportPlayoffChallengeRoster(ChallengeContestInputModel inputModel);
        Task<ResponseModel> ExportPlayoffChallengeRoster(ChallengeContestInputModel inputModel);
        /// <summary>
        /// The playoff exit check and the exit itself reuse ExitLeagueInputModel from the league
        /// exit pair.
        /// </summary>
        Task<AllowUsersToExitPlayoffChallengeLeaguesVM> AllowUsersToExitPlayoffChallengeContest(ExitLeagueInputModel inputModel);
        Task<ResponseModel> ExitPlayoffChallengeContest(ExitLeagueInputModel inputModel);

        /// <summary>
        /// Every chat member through UnmuteChatChannelNotifications takes ChatInputModel, including
        /// the activity feed and direct-message channel creation.
        /// </summary>
        Task<LeagueChatVM> GetLeagueChatVM(ChatInputModel inputModel);
        Task<ResponseModel> AddMessageToChatChannel(ChatInputModel inputModel);

        Task<CreateDirectMessageChannelVM> GetCreateLeagueDirectMessageChannelVM(ChatInputModel inputModel);
        Task<ResponseModel> CreateLeagueDirectMessageChatChannel(ChatInputModel inputModel);
        Task<ChatChannelVM> GetChatChannelVM(ChatInputModel inputModel);
        Task<ResponseModel> SetLastViewedChatChannelMessage(ChatInputModel inputModel);
        Task<ResponseModel> GetLastPostedChatChannelMessage(ChatInputModel inputModel);
        Task<ChatChannelState> GetLatestActivityStateForChatChannel(ChatInputModel inputModel);
        /// <summary>
        /// Unviewed messages and the last-posted state for channels are separate reads.
        /// SetLastViewedChatChannelMessage is the call that records a viewed position.
        /// </summary>
        Task<IEnumerable<ChatChannelMessage>> GetUnviewedChatChannelMessages(ChatInputModel inputModel);
        Task<IEnumerable<ChatChannelState>> GetLastPostedMessageForUsersChatChannels(ChatInputModel inputModel);
        Task<ChatChannelMessage> GetChatChannelMessage(ChatInputModel inputModel);
        Task<UserActivityFeedVM> GetUserActivityFeedVM(ChatInputModel inputModel);
        Task<ResponseModel> DeleteChatChannelMessage(ChatInputModel inputModel);
        Task<IEnumerable<ChatChannelEvent>> GetChatChannelEvents(ChatInputModel inputModel);
        Task<ResponseModel> HideChatChannel(ChatInputModel inputModel);
        Task<ResponseModel> MuteChatChannelNotifications(ChatInputModel inputModel);
        Task<ResponseModel> UnmuteChatChannelNotifications(ChatInputModel inputModel);



        Task<IEnumerable<StandingsForMobile>> GetLeagueStandings(LeagueInputModel inputModel);
        Task<ChopLeagueStandingsVM> GetChopLeagueStandings(LeagueInputModel inputModel);
        Task<CALMEDORLeagueTransactions> GetLeagueTransactionsVM(LeagueTransactionsInputModel inputModel);

        //Team Settings
        Task<TeamSettingsVM> GetTeamSettings(TeamSettingsInputModel inputModel);
        /// <summary>
        /// UpdateTeamSettings2022 takes the same TeamSettingsInputModel as GetTeamSettings and
        /// SetTeamLogoPictureFilename.
        /// </summary>
        Task<ResponseModel> UpdateTeamSettings2022(TeamSettingsInputModel inputModel);
        /// <summary>
        /// The only parameter is a FileResult, so no session, team or league context passes through
        /// this signature. SetTeamLogoPictureFilename is a separate call on TeamSettingsInputModel.
        /// </summary>
        Task<ResponseModel> UploadTeamLogo(FileResult file);
        Task<ResponseModel> SetTeamLogoPictureFilename(TeamSettingsInputModel inputModel);
        Task<LeaderboardInfoForMobile> GetContestLeaderboard(ContestLeaderboardInputModel inputModel);
        /// <summary>
        /// Returns league rules inside a ResponseModel, while GetFantasyLeagueInfo on the same
        /// LeagueInputModel returns a typed FantasyLeague.
        /// </summary>
        Task<ResponseModel> GetLeagueRules(LeagueInputModel inputModel);
        Task<FantasyLeague> GetFantasyLeagueInfo(LeagueInputModel inputModel);

        /// <summary>
        /// All four league message members share LeagueMessagesInputModel for reading threads,
        /// starting one and replying.
        /// </summary>
        Task<LeagueMessagesVM> GetLeagueMessagesVM(LeagueMessagesInputModel inputModel);
        Task<LeagueMessageThreadVM> GetLeagueMessageThreadVM(LeagueMessagesInputModel inputModel);
        Task<ResponseModel> CreateNewLeagueMessageThread(LeagueMessagesInputModel inputModel);
        Task<ResponseModel> PostReplyOnMessageThread(LeagueMessagesInputModel inputModel);
        

        Task<FutureDraftPicksVM> GetFutureDraftPicksVM(FutureDraftPicksInputModel inputModel);
        
        Task<ResponseModel> GetPrizeInfo(PrizeInfoInputModel inputModel);
        Task<ResponseModel> GetPrizeIconInfoForLeague(PrizeInfoInputModel inputModel);
        /// <summary>
        /// GeolocationCheck and GeolocationCheckPlayerOne take the same GeolocationCheckInputModel
        /// and return ResponseModel, differing only in which operation runs.
        /// </summary>
        Task<ResponseModel> GeolocationCheck(GeolocationCheckInputModel inputModel);
        Task<ResponseModel> GeolocationCheckPlayerOne(GeolocationCheckInputModel inputModel);

        //Playoff Challenge
        //-------------------------------------------------------------------------------------------
        Task<ResponseModel> GetJoinLeagueRequestInfo(JoinLeagueRequestInputModel inputModel);
        Task<ResponseModel> GetPlayoffChallengeContestsPurchaseInfoVM(PlayoffChallengeContestsPurchaseRequestInputModel inputModel);

        Task<ResponseModel> JoinPlayoffChallengeContests(JoinPlayoffChallengeContestsInputModel inputModel);
        /// <summary>
        /// ValidatePromoCode and ValidatePromoCodeForDynastyOrphanPurchase share both their input
        /// model and PromoCodeValidationResponse.
        /// </summary>
        Task<PromoCodeValidationResponse> ValidatePromoCode(PromoCodeValidationInputModel inputModel);
        Task<PromoCodeValidationResponse> ValidatePromoCodeForDynastyOrphanPurchase(PromoCodeValidationInputModel inputModel);
        Task<ResponseModel> JoinLeague(JoinLeagueInputModel inputModel);
        Task<IEnumerable<LeagueOpenSpots>> GetOpenSpotsSummaryForUpcomingLeagues();

        //SITE CHAT
        //-------------------------------------------------------------------------------------------
        
        Task<IEnumerable<ChatRoomMessage>> GetSiteChatMessages();
        /// <summary>
        /// Posting uses SiteChatMessagesInputModel, while GetSiteChatMessages above takes no input
        /// at all.
        /// </summary>
        Task<ResponseModel> InsertSiteChatMessage(SiteChatMessagesInputModel inputModel);



        
        /// <summary>
        /// The credits summary and GetCreditLaunchBehavior each use their own input model.
        /// </summary>
        Task<AvailableCreditsVM> GetAvailabeCreditsSummaryVM(AvailableCreditsInputModel inputModel);
        Task<LaunchBehavior> GetCreditLaunchBehavior(LaunchBehaviorInputModel inputModel);
        /// <summary>
        /// All Player One members take PlayerOneInputModel. League creation returns its own
        /// PlayerOneLeagueCreationReturnValue, and the draft speed get and set both return
        /// ResponseModel.
        /// </summary>
        Task<PlayerOneLeagueCreationVM> GetPlayerOneLeagueCreationVM(PlayerOneInputModel inputModel);
        Task<PlayerOneLeagueCreationReturnValue> CreatePlayerOneLeague(PlayerOneInputModel inputModel);
        Task<ResponseModel> StartPlayerOneDraft(PlayerOneInputModel inputModel);
        Task<PlayerOneTheme> GetPlayerOneThemeForLeague(PlayerOneInputModel inputModel);
        Task<PlayerOneOnTheClockVM> GetPlayerOneOnTheClockVM(PlayerOneInputModel inputModel);
        Task<PlayerOneDraftOrderVM> GetPlayerOneDraftOrderVM(PlayerOneInputModel inputModel);
        Task<ResponseModel> GetPlayerOneDraftSpeed(PlayerOneInputModel inputModel);
        Task<ResponseModel> SetPlayerOneDraftSpeed(PlayerOneInputModel inputModel);
        Task<ResponseModel> GetAvailableCreditForPlayerOneLeague(PlayerOneInputModel inputModel);

        //Admin Mode
        Task<IEnumerable<AdminSearchLeague>> AdminLeagueSearch(LeagueSearchInputModel inputModel);
        /// <summary>
        /// Returns the same DraftRoomViewModelForMobile type as GetDraftRoomViewModel, from the
        /// same DraftRoomInputModel.
        /// </summary>
        Task<DraftRoomViewModelForMobile> GetDraftRoomAdminModeViewModel(DraftRoomInputModel inputModel);
        /// <summary>
        /// BeginDraft, RewindDraftPick, RestartDraft, PauseDraft and ResumeDraft all take
        /// DraftRoomInputModel and return ResponseModel, the same input the regular draft room
        /// reads use.
        /// </summary>
        Task<ResponseModel> BeginDraft(DraftRoomInputModel inputModel);
        Task<ResponseModel> RewindDraftPick(DraftRoomInputModel inputModel);
        Task<ResponseModel> RestartDraft(DraftRoomInputModel inputModel);
        Task<ResponseModel> PauseDraft(DraftRoomInputModel inputModel);
        Task<ResponseModel> ResumeDraft(DraftRoomInputModel inputModel);
        /// <summary>
        /// The troubleshooting view is requested with SessVarsInputModel, the same model the
        /// profile and account members use.
        /// </summary>
        Task<UserTroubleshootingVM> GetUsersTroubleshootingVM(SessVarsInputModel inputModel);
    }
}
