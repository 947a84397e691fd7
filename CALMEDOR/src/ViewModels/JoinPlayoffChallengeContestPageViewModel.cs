/*
 * Runs the page where a user buys teams in the $200 and $35 tiers of a playoff challenge contest.
 * On each appearance, Refresh checks the device location through the location service and then
 * asks the web service to confirm that location. Only on the first successful load does it fetch
 * purchase data into ContestsPurchaseViewModel, build the option lists and preselect counts. The
 * selection setters write parsed counts into that shared object, and AddFunds,
 * ApplyRemovePromoCode and JoinLeague read from it, so those commands expect Refresh to have
 * loaded it first. JoinLeague validates locally, asks for confirmation, sends the purchase and
 * navigates to the teams page on success.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;
using CALMEDOR.Services;

namespace CALMEDOR.ViewModels;

[ObservableObject]
public partial class JoinPlayoffChallengeContestPageViewModel : BaseViewModel
{
    /// <summary>
    /// Web service used for the server geolocation check, loading purchase info, validating promo
    /// codes and submitting the join.
    /// </summary>
    private readonly CALMEDOR.Communications.IFFPCWebService calmedorWebService;
    private readonly CALMEDOR.Services.ILocationService locationService;
    /// <summary>
    /// Refresh repeats the location checks on every appearance but loads purchase data and builds
    /// the lists only while this is true. It becomes false only at the end of a successful load, so
    /// a failed purchase-info request is retried on the next appearance.
    /// </summary>
    private bool firstLoad = true;


    [ObservableProperty]
    bool isBusy;

    /// <summary>
    /// Purchase data deserialized in Refresh. It is shared state: the two selection setters write
    /// chosen counts into it, and the promo, deposit and join commands read fees, balances, limits
    /// and promo fields from it.
    /// </summary>
    [ObservableProperty]
    PlayoffChallengeContestsPurchaseViewModel contestsPurchaseViewModel;

    /// <summary>
    /// Filled once in Refresh with counts 0 to 10 and then 20, 30, 40 and 50, each kept only if it
    /// is strictly below the number of unowned $200 teams.
    /// </summary>
    [ObservableProperty]
    public ObservableRangeCollection<Lookup> numberOf200DollarTeamsToPurchaseOptions = new ObservableRangeCollection<Lookup>();

    /// <summary>
    /// Built the same way as the $200 list, but against the number of unowned $35 teams.
    /// </summary>
    [ObservableProperty]
    public ObservableRangeCollection<Lookup> numberOf35DollarTeamsToPurchaseOptions = new ObservableRangeCollection<Lookup>();

    [ObservableProperty]
    string popupAction = "cancelled";

    [ObservableProperty]
    string howMany200DollarTeamsToPurchaseLabel = string.Empty;

    [ObservableProperty]
    string howMany35DollarTeamsToPurchaseLabel = string.Empty;

    [ObservableProperty]
    bool display200DollarTeamsForSaleOption;

    [ObservableProperty]
    bool display35DollarTeamsForSaleOption;

    [ObservableProperty]
    string teamName = string.Empty;

    /// <summary>
    /// Backing field for the selected $200 count. It stays null if Refresh finds no matching option
    /// to preselect.
    /// </summary>
    Lookup numberOf200DollarTeamsToPurchase;
    public Lookup NumberOf200DollarTeamsToPurchase
    { 
        get => numberOf200DollarTeamsToPurchase;
        // Stores the choice, then parses its ShortName into the shared purchase object.
        // ContestsPurchaseViewModel must already be assigned when this runs, which Refresh ensures
        // by loading it before the lists are built and selected.
        set
        {
            SetProperty(ref numberOf200DollarTeamsToPurchase, value);

            int selectedNumber = 0;
            // int.TryParse sets the out value to 0 on failure, so a non-numeric ShortName records
            // 0 teams.
            int.TryParse(NumberOf200DollarTeamsToPurchase.ShortName, out selectedNumber);
            ContestsPurchaseViewModel.Num200DollarContestTeamsToPurchase = selectedNumber;
        }
    }

    Lookup numberOf35DollarTeamsToPurchase;
    public Lookup NumberOf35DollarTeamsToPurchase
    { 
        get => numberOf35DollarTeamsToPurchase;
        // Mirrors the $200 setter for the $35 tier and writes to
        // Num35DollarContestTeamsToPurchase.
        set
        {
            SetProperty(ref numberOf35DollarTeamsToPurchase, value);

            int selectedNumber = 0;
            int.TryParse(NumberOf35DollarTeamsToPurchase.ShortName, out selectedNumber);
            ContestsPurchaseViewModel.Num35DollarContestTeamsToPurchase = selectedNumber;
        }
    }


    [ObservableProperty]
    string coManagerName = string.Empty;

    [ObservableProperty]
    string coManagerEmailAddress = string.Empty;

    [ObservableProperty]
    bool showLocationNotAvilableMessageOnly;

    [ObservableProperty]
    bool showJoinLeagueForm;

    /// <summary>
    /// NotifyPropertyChangedFor raises a change for ShowValidationMessage whenever this message
    /// changes, so the visibility binding stays in step with it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowValidationMessage))]
    string validationMessage = string.Empty;

    public bool ShowValidationMessage => !string.IsNullOrEmpty(ValidationMessage);

    /// <summary>
    /// Set by GetGeolocationInfo and read by Refresh for the coordinates sent to the server check.
    /// </summary>
    Microsoft.Maui.Devices.Sensors.Location geoLocationInfo;

    public JoinPlayoffChallengeContestPageViewModel(IFFPCWebService calmedorWebService, CALMEDOR.Services.ILocationService locationService) : base()
    {
        this.calmedorWebService = calmedorWebService;
        this.locationService = locationService;
    }

    [RelayCommand]
    async Task Appearing()
    {
        await Refresh();
    }

    async Task Refresh()
    {
        IsBusy = true;
     
        // GetGeolocationInfo returns false when no location is obtained, including after an
        // exception, for which it has already shown an alert.
        bool getGeoLResult = await GetGeolocationInfo();
        if (getGeoLResult) 
        {
            if(geoLocationInfo == null)
            {
                var message = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Location not detected", message, "OK");
                ShowLocationNotAvilableMessageOnly = true;
                return;
            }

            // Sends the session id with the longitude and latitude to the server, which decides
            // whether the location is allowed.
            GeolocationCheckInputModel geoCheckInput = new GeolocationCheckInputModel(Communications.SiteSettings.SessionID, geoLocationInfo.Longitude, geoLocationInfo.Latitude);
            Communications.ResponseModel result = await calmedorWebService.GeolocationCheck(geoCheckInput);

            // If the server rejects the location, its message is shown and the page navigates back
            // one level, so the form is never shown.
            if (!result.Status)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Geolocation Check Failed", result.Message, "Ok");

                await Shell.Current.GoToAsync("..");
                return;
            }
        }
        else
        {
            // Without a location only the unavailable message is shown and the join form stays
            // hidden.
            ShowLocationNotAvilableMessageOnly = true;
            return;
        }

        if (firstLoad)
        {
            PlayoffChallengeContestsPurchaseRequestInputModel inputModel = new PlayoffChallengeContestsPurchaseRequestInputModel(Communications.SiteSettings.SessionID);

            Communications.ResponseModel result = await calmedorWebService.GetPlayoffChallengeContestsPurchaseInfoVM(inputModel);

            if (result.Status)
            {
                // The response data arrives as a Newtonsoft JObject and is converted into the
                // typed purchase model.
                Newtonsoft.Json.Linq.JObject viewData = (Newtonsoft.Json.Linq.JObject)result.Data;
                ContestsPurchaseViewModel = viewData.ToObject<PlayoffChallengeContestsPurchaseViewModel>();
            }
            else
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Request Failed", result.Message, "Ok");
                return;
            }

            //populate both lists
            NumberOf200DollarTeamsToPurchaseOptions.Clear();
            NumberOf35DollarTeamsToPurchaseOptions.Clear();

            // The comparison is strict. For example, with 25 unowned teams the list gets 0 to 10,
            // then 20, but not 30. With 10 unowned it gets 0 to 9, and with 0 unowned the list
            // stays empty.
            for (int x = 0; x <= 10; x++)
            {
                if(ContestsPurchaseViewModel.NumUnowned200DollarContestTeams > x)
                    NumberOf200DollarTeamsToPurchaseOptions.Add(new Lookup(x.ToString(), x.ToString()));

                if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams > x)
                    NumberOf35DollarTeamsToPurchaseOptions.Add(new Lookup(x.ToString(), x.ToString()));
            }

            for (int x = 20; x <= 50; x += 10)
            {
                if (ContestsPurchaseViewModel.NumUnowned200DollarContestTeams > x)
                    NumberOf200DollarTeamsToPurchaseOptions.Add(new Lookup(x.ToString(), x.ToString()));

                if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams > x)
                    NumberOf35DollarTeamsToPurchaseOptions.Add(new Lookup(x.ToString(), x.ToString()));
            }

            // Both counts default to "0". The tier whose league ID matches the league the join was
            // started from is preselected as "1".
            string num200DollarTeamsToPurchase = "0";
            string num35DollarTeamsToPurchase = "0";

            if(SiteSettings.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID == ContestsPurchaseViewModel.LeagueIDFor200DollarContest)
            {
                num200DollarTeamsToPurchase = "1";
            }
            else if (SiteSettings.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID == ContestsPurchaseViewModel.LeagueIDFor35DollarContest)
            {
                num35DollarTeamsToPurchase = "1";
            }

            // The same flag also selects the validation branch and is sent with the join request.
            if (ContestsPurchaseViewModel.DRContestsOpenForSale)
            {
                HowMany200DollarTeamsToPurchaseLabel = "How many $200 CALMEDOR Playoff Challenge Divisional Round teams would you like to purchase ($200 each)?";
                HowMany35DollarTeamsToPurchaseLabel = "How many $35 CALMEDOR Playoff Challenge Divisional Round teams would you like to purchase ($35 each)?";
            }
            else
            {
                HowMany200DollarTeamsToPurchaseLabel = "How many $200 CALMEDOR Playoff Challenge teams would you like to purchase ($200 each)?";
                HowMany35DollarTeamsToPurchaseLabel = "How many $35 CALMEDOR Playoff Challenge teams would you like to purchase ($35 each)?";
            }


            // A tier with no unowned teams is hidden and its preselection is forced back to "0".
            if (ContestsPurchaseViewModel.NumUnowned200DollarContestTeams <= 0)
            {
                num200DollarTeamsToPurchase = "0";
                Display200DollarTeamsForSaleOption = false;
            }
            else
            {
                Display200DollarTeamsForSaleOption = true;
            }

            if (ContestsPurchaseViewModel.NumUnowned35DollarContestTeams <= 0)
            {
                num35DollarTeamsToPurchase = "0";
                Display35DollarTeamsForSaleOption = false;
            }
            else
            {
                Display35DollarTeamsForSaleOption = true;
            }

            // The preselection is looked up by ShortName in the built list. For example, with 1
            // unowned $200 team the list holds only "0", so a preselected "1" is not found.
            Lookup numberOf200DollarTeamsToPurchaseSelectedVal = NumberOf200DollarTeamsToPurchaseOptions.Where(l => l.ShortName == num200DollarTeamsToPurchase).FirstOrDefault();
            Lookup numberOf35DollarTeamsToPurchaseSelectedVal = NumberOf35DollarTeamsToPurchaseOptions.Where(l => l.ShortName == num35DollarTeamsToPurchase).FirstOrDefault();

            // Assigning through the property runs its setter, which also pushes the count into
            // ContestsPurchaseViewModel. When no match is found, the selection and the shared
            // count are left as they were.
            if (numberOf200DollarTeamsToPurchaseSelectedVal != null)
            {
                NumberOf200DollarTeamsToPurchase = numberOf200DollarTeamsToPurchaseSelectedVal;
            }

            if (numberOf35DollarTeamsToPurchaseSelectedVal != null)
            {
                NumberOf35DollarTeamsToPurchase = numberOf35DollarTeamsToPurchaseSelectedVal;
            }
            
            firstLoad = false;
        }

        // Reached on every appearance whose location checks pass, including after the first load.
        ShowJoinLeagueForm = true;
        IsBusy = false;
    }

    [RelayCommand]
    async Task AddFunds()
    {
        // Deposit needed is the total fee minus the account balance, clamped at zero. For example,
        // a fee of 235 with a balance of 100 gives 135, formatted with two decimals into the
        // add-funds route query.
        decimal amountToDeposit = ContestsPurchaseViewModel.TotalPurchaseFee - ContestsPurchaseViewModel.UserAccountBalance;
        if (amountToDeposit < 0)
           amountToDeposit = 0;

        string route = "addfundspage?PrepopulatedDepositAmount=" + amountToDeposit.ToString("F2");
        await Shell.Current.GoToAsync(route);
    }

    [RelayCommand]
    async Task ApplyRemovePromoCode()
    {
        // Clears any earlier error first. The command toggles: when a manual code is applied, it
        // removes it locally and returns without calling the server.
        ValidationMessage = string.Empty;

        if (ContestsPurchaseViewModel.ManualPromoCodeApplied)
        {
            ContestsPurchaseViewModel.PromoCode = string.Empty;
            ContestsPurchaseViewModel.ManualPromoCodeDescription = string.Empty;
            ContestsPurchaseViewModel.AmountToReduceLeaguePriceWithPromoCodeApplied = 0;
            ContestsPurchaseViewModel.ManualPromoCodeApplied = false;

            return;
        }

        string promoCode = ContestsPurchaseViewModel.PromoCode;

        // An empty code shows a toast through the IMessage dependency service and is not sent.
        if (string.IsNullOrEmpty(promoCode))
        {
            var toastMessage = Microsoft.Maui.Controls.DependencyService.Get<CALMEDOR.Services.IMessage>();
            toastMessage.LongAlert("Enter promo code");
            return;
        }

        // The code is validated against the league the join was started from.
        PromoCodeValidationInputModel promoCodeInput =
            new PromoCodeValidationInputModel(
                Communications.SiteSettings.SessionID,
                Communications.SiteSettings.CurrentPlayoffChallengeContestJoinSettings.JoinInitiatedForPlayoffChallengeLeagueID,
                    promoCode
                );

        // The first promo code already on this purchase is sent as OtherPromoCodeOnPurchase, so
        // the server sees it alongside the new code.
        if (ContestsPurchaseViewModel.PromoCodesAppliedToThisPurchase.Count > 0)
        {
            promoCodeInput.OtherPromoCodeOnPurchase = ContestsPurchaseViewModel.PromoCodesAppliedToThisPurchase[0].PromoCode;
        }

        PromoCodeValidationResponse promoCodeValidationResponse = await calmedorWebService.ValidatePromoCode(promoCodeInput);

        if (promoCodeValidationResponse.IsValid)
        {
            // Stores the code as returned by the server, together with its description and price
            // reduction, then marks it applied.
            ContestsPurchaseViewModel.PromoCode = promoCodeValidationResponse.PromoCode;
            ContestsPurchaseViewModel.ManualPromoCodeDescription = promoCodeValidationResponse.PromoCodeDescription;
            ContestsPurchaseViewModel.AmountToReduceLeaguePriceWithPromoCodeApplied = promoCodeValidationResponse.AmountToReduceLeaguePriceWithPromoCodeApplied;
            ContestsPurchaseViewModel.ManualPromoCodeApplied = true;


        }
        else
        {
            // An invalid code leaves the purchase unchanged and shows the server's reason.
            ValidationMessage = promoCodeValidationResponse.InvalidReason;
        }
    }


    [RelayCommand]
    async Task JoinLeague()
    {
        // Clears the previous message so an old error is not left showing.
        ValidationMessage = string.Empty;

        ValidationResult validation = ValidateJoinLeague();

        if (!validation.IsValid)
        {
            ValidationMessage = validation.ValidationFailureMessage;
            return;
        }

        string confirmationMessage = "Are you sure you want to complete this purchase?";

        // Choosing Cancel ends the command with nothing sent.
        bool answer = await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Confirm Purchase", confirmationMessage, "Join", "Cancel");

        if (answer)
        {
            int numTeamsToPurchase200 = 0;
            int numTeamsToPurchase35 = 0;

            // The null-conditional passes null when nothing is selected; TryParse then fails and
            // the count stays 0.
            int.TryParse(NumberOf200DollarTeamsToPurchase?.ShortName, out numTeamsToPurchase200);
            int.TryParse(NumberOf35DollarTeamsToPurchase?.ShortName, out numTeamsToPurchase35);

            string activePromoCode = string.Empty;

            // A promo code is sent only when one is marked applied and it is not blank after
            // trimming.
            if (ContestsPurchaseViewModel.ManualPromoCodeApplied && ContestsPurchaseViewModel.PromoCode.Trim() != string.Empty)
            {
                activePromoCode = ContestsPurchaseViewModel.PromoCode.Trim();
            }

            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
            // even number. For example, a fee of 234.5 is sent as 234 and 235.5 as 236.
            JoinPlayoffChallengeContestsInputModel inputModel = new JoinPlayoffChallengeContestsInputModel(Communications.SiteSettings.SessionID,
                ContestsPurchaseViewModel.DRContestsOpenForSale,
                numTeamsToPurchase200, numTeamsToPurchase35,
                TeamName.Trim(), ContestsPurchaseViewModel.CoManagerAdded,
                CoManagerName.Trim(), CoManagerEmailAddress.Trim(),
                Convert.ToInt32(ContestsPurchaseViewModel.TotalPurchaseFee),
                activePromoCode);

            Communications.ResponseModel result = await calmedorWebService.JoinPlayoffChallengeContests(inputModel);

            // Success is judged by ResultCode equal to 1, not by Status as in the other calls.
            if(result.ResultCode == 1)
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Success", result.Message, "Ok");

                // Goes to the lobby root without animation, then to the My Teams route.
                string route = "//LobbyPage";
                await Shell.Current.GoToAsync(route, false);

                await Shell.Current.GoToAsync("//MyTeamsPage");
                await Shell.Current.GoToAsync("//MyTeamsPage");
            }
            else
            {
                await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Join Failed", result.Message, "Ok");

                return;
            }
        }
    }

    /// <summary>
    /// Checks run in order and the first failure is returned: a non-zero total count, then the
    /// per-tier limits, then the team name, then the co-manager fields. For example, owning 2 $200
    /// teams with a maximum of 3 and buying 2 gives 4 &gt; 3, so it fails.
    /// </summary>
    private ValidationResult ValidateJoinLeague()
    {
        int num200DollarTeamsToPurchase = 0;
        int num35DollarTeamsToPurchase = 0;

        // A missing selection counts as 0 teams for that tier.
        if (NumberOf200DollarTeamsToPurchase != null)
        {
            int.TryParse(NumberOf200DollarTeamsToPurchase.ShortName, out num200DollarTeamsToPurchase);
        }

        if (NumberOf35DollarTeamsToPurchase != null)
        {
            int.TryParse(NumberOf35DollarTeamsToPurchase.ShortName, out num35DollarTeamsToPurchase);
        }

        if(num200DollarTeamsToPurchase == 0 && num35DollarTeamsToPurchase == 0)
        {
            return new ValidationResult(false, "Enter the number of teams you would like to purchase.");
        }

        // Both branches apply the same owned-plus-new against maximum check to each tier.
        if (ContestsPurchaseViewModel.DRContestsOpenForSale)
        {
            if ((ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + num200DollarTeamsToPurchase) > ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest)
            {
                return new ValidationResult(false, "You are not able to purchase an additional " + num200DollarTeamsToPurchase
                    + " teams in the $200 CALMEDOR Playoff Challenge. The maximum number of teams per user is "
                     + ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest
                    + ". (Owned teams: " + ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + ")");
            }

            if ((ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + num35DollarTeamsToPurchase) > ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest)
            {
                return new ValidationResult(false, "You are not able to purchase an additional " + num35DollarTeamsToPurchase
                    + " teams in the $35 CALMEDOR Playoff Challenge. The maximum number of teams per user is "
                     + ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest
                    + ". (Owned teams: " + ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + ")");
            }
        }
        else
        {
            if ((ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + num200DollarTeamsToPurchase) > ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest)
            {
                return new ValidationResult(false, "You are not able to purchase an additional " + num200DollarTeamsToPurchase
                    + " teams in the $200 CALMEDOR Playoff Challenge. The maximum number of teams per user is "
                     + ContestsPurchaseViewModel.MaxTeamsPerUserIn200DollarContest
                    + ". (Owned teams: " + ContestsPurchaseViewModel.Num200DollarContestTeamsOwnedByUser + ")");
            }

            if ((ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + num35DollarTeamsToPurchase) > ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest)
            {
                return new ValidationResult(false, "You are not able to purchase an additional " + num35DollarTeamsToPurchase
                    + " teams in the $35 CALMEDOR Playoff Challenge. The maximum number of teams per user is "
                     + ContestsPurchaseViewModel.MaxTeamsPerUserIn35DollarContest
                    + ". (Owned teams: " + ContestsPurchaseViewModel.Num35DollarContestTeamsOwnedByUser + ")");
            }
        }

        // Fails only on a null or empty name. The name is trimmed later, when it is sent.
        if (string.IsNullOrEmpty(TeamName))
        {
            return new ValidationResult(false, "Team Name cannot be empty.");
        }

        // Co-manager name and email are required only when the co-manager option is on.
        if (ContestsPurchaseViewModel.CoManagerAdded)
        {
            if (string.IsNullOrEmpty(CoManagerName) || string.IsNullOrEmpty(CoManagerEmailAddress))
            {
                return new ValidationResult(false, "Co-Manager name and email address cannot be empty when you have selected the Co-Manager option.");
            }
        }

        return new ValidationResult(true, "Valid");
    }

    /// <summary>
    /// Stores the location in geoLocationInfo and returns whether one was obtained.
    /// </summary>
    private async Task<bool> GetGeolocationInfo()
    {
        try
        {
            geoLocationInfo = await locationService.GetLocationAsync();

            if (geoLocationInfo == null)
            {
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            var message = "CALMEDOR are unable to detect your location. Contact admin with the following error: " + ex.Message;
            if (ex.Message.IndexOf("Denied") > -1)
            {
                message = "CALMEDOR are unable to detect your location. You will be unable to make a deposit or register for a league until we are able to detect that you are not currently in a restricted jurisdiction according to CALMEDOR’s Terms & Conditions.";
            }

            await Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Location not detected", message, "OK");
            return false;
        }
    }

    /// <summary>
    /// Navigates one level back in the Shell stack.
    /// </summary>
    [RelayCommand]
    async Task Back()
    {
        await Shell.Current.GoToAsync("..");
    }
}
