/*
 * Plain request models and result-code tables live together in one namespace and carry data for
 * session-based account, funds, league and draft-room operations. Most request types only hold
 * values: a caller builds one through whichever constructor matches the fields that operation
 * needs, and any property a constructor does not assign keeps its type default (null, 0 or false).
 * Two types derive strings from lists. SubmitExceptionFormInputModel joins its form elements on
 * each read, and LeagueTypeCategoryInputModel joins its filter lists once in its full constructor.
 * The result-code classes hold only int constants, which are read through the type name, and no
 * type shares state with another.
 */
using System;
using System.Collections.Generic;

namespace CALMEDOR.Communications
{
    /// <summary>
    /// Holds only the session identifier, assigned once by the single constructor. There is no
    /// parameterless constructor, so creating one always requires a session value, which may still
    /// be null.
    /// </summary>
    public class SessVarsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        #endregion
        #region Constructors
        public SessVarsInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        #endregion
    }
    /// <summary>
    /// SiteUserID is never assigned by any constructor here, so it stays 0 unless a caller sets it
    /// after construction.
    /// </summary>
    public class MyTeamsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int MyTeamsLeagueFilterID { get; set; }
        public bool FilterValue { get; set; }
        public int SiteUserID { get; set; }
        #endregion
        #region Constructors
        public MyTeamsInputModel()
        {
        }
        /// <summary>
        /// Explicitly sets the filter to 0 and the flag to false, which are the same values the
        /// parameterless constructor leaves through type defaults.
        /// </summary>
        public MyTeamsInputModel(string sessionID)
        {
            SessionID = sessionID;
            MyTeamsLeagueFilterID = 0;
            FilterValue = false;
        }
        public MyTeamsInputModel(string sessionID, int myTeamsLeagueFilterID, bool filterValue)
        {
            SessionID = sessionID;
            MyTeamsLeagueFilterID = myTeamsLeagueFilterID;
            FilterValue = filterValue;
        }
        #endregion
    }
    /// <summary>
    /// Only a parameterless constructor exists, so all three ids start at 0 and must be set through
    /// the property setters.
    /// </summary>
    public class CommishAdminMessageInputModel
    {
        #region Properties
        public int SiteUserID { get; set; }
        public int SiteMessageID { get; set; }
        public int LeagueID { get; set; }
        #endregion
        #region Constructors
        public CommishAdminMessageInputModel() { }
        #endregion
    }
    /// <summary>
    /// PrioritizedTargetedMobilePopupCampaignID and SeenByUser are not set by the constructor and
    /// start at 0 and false.
    /// </summary>
    public class TargetedMobilePopupCampaignInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int TargetedMobilePopupCampaignID { get; set; }
        public bool SeenByUser { get; set; }
        public int PrioritizedTargetedMobilePopupCampaignID { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// The parameter has the same name as the property, so "this." is required on the
        /// assignment below. Without it the parameter would be assigned to itself and the property
        /// would stay 0.
        /// </summary>
        public TargetedMobilePopupCampaignInputModel(string sessionID, int TargetedMobilePopupCampaignID)
        {
            SessionID = sessionID;
            this.TargetedMobilePopupCampaignID = TargetedMobilePopupCampaignID;
        }
        #endregion
    }
    /// <summary>
    /// Keyed by carousel id alone, with no session field, unlike most request models in this
    /// namespace.
    /// </summary>
    public class MobileBannerAdsInputModel
    {
        #region Properties
        public int CarouselID { get; set; }
        #endregion
        #region Constructors
        public MobileBannerAdsInputModel(int carouselID)
        {
            CarouselID = carouselID;
        }
        #endregion
    }
    /// <summary>
    /// Only a parameterless constructor is provided, so session, email and password are all null
    /// until set through the setters.
    /// </summary>
    public class LoginCredentialsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        #endregion
        #region Constructors
        public LoginCredentialsInputModel()
        {
        }
        #endregion
    }
    public class LogoutInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        #endregion
        #region Constructors
        public LogoutInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        #endregion
    }
    /// <summary>
    /// Only int constants are declared, so instances carry no data. Codes are compared by value,
    /// for example a returned 3 matches InvalidEmailPassword.
    /// </summary>
    public class LoginResultCode
    {
        #region Properties
        public const int LoginSuccessful = 1;
        public const int InvalidSessionID = 2;
        public const int InvalidEmailPassword = 3;
        public const int AccountLocked = 4;
        public const int AccountDeactivatedByUser = 5;
        public const int AccountLockedAwaitingUserVerification = 6;
        #endregion
        #region Constructors
        public LoginResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// AppVersion is a decimal, so a version such as 2.15 is held as one number and not as separate
    /// major and minor parts. Platform and device version stay free-form strings.
    /// </summary>
    public class AppDownloadTrackerInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public decimal AppVersion { get; set; }
        public string DevicePlatform { get; set; }
        public string DeviceVersion { get; set; }
        #endregion
        #region Constructors
        public AppDownloadTrackerInputModel(string sessionID, decimal appVersion, string devicePlatform, string deviceVersion)
        {
            SessionID = sessionID;
            AppVersion = appVersion;
            DevicePlatform = devicePlatform;
            DeviceVersion = deviceVersion;
        }
        #endregion
    }
    /// <summary>
    /// SiteMessageID is not a constructor parameter and stays 0 unless it is set afterwards.
    /// </summary>
    public class MessageInteractInputModel
    {
        #region Properties
        public int SiteUserID { get; set; }
        public int LeagueID { get; set; }
        public int SiteMessageID { get; set; }
        public string MessageText { get; set; }
        public int MessageType { get; set; }
        #region Constructors
        /// <summary>
        /// Parameters share their property names, so each assignment needs "this." to reach the
        /// property instead of the parameter.
        /// </summary>
        public MessageInteractInputModel(int SiteUserID, int LeagueID, string MessageText, int MessageType)
        {
            this.SiteUserID = SiteUserID;
            this.LeagueID = LeagueID;
            this.MessageText = MessageText;
            this.MessageType = MessageType;
        }
        #endregion
        #endregion
    }
    /// <summary>
    /// The constant values are not unique across all names. Codes 1 to 17 and 100 sit in one range,
    /// and 500 to 504 in another.
    /// </summary>
    public class RegistrationResultCode
    {
        #region Properties
        /// <summary>
        /// RegistrationSuccessful and VerificationSuccessfulAccountUnlocked both equal 1, so a
        /// returned 1 can only be read by knowing which operation produced it.
        /// </summary>
        public const int RegistrationSuccessful = 1;
        public const int VerificationSuccessfulAccountUnlocked = 1;
        public const int InvalidSessionID = 2;
        public const int MinorDetectedByTSEVO = 3;
        public const int AccountWithSameNameExists = 4;
        public const int AccountWithSameEmailExists = 5;
        public const int InvalidEmailAddress = 6;
        public const int PasswordInvalid = 7;
        public const int UsernameInvalid = 8;
        public const int UserRejected = 9;
        public const int InvalidState = 10;
        public const int MembershipNotFoundForThisUsername = 11;
        public const int ChangeEmailAddressDisabled = 12;
        public const int UserProfileImagesPathNotDefined = 13;
        public const int TeamLogoImagesPathNotDefined = 14;
        public const int InvalidRegistrationPromoCode = 15;
        public const int BlockedByTSEVO = 16;
        public const int IdentityCouldNotBeVerifiedByTSEVO = 17;
        public const int UnknownException = 100;
        /// <summary>
        /// Codes 500 and 501 report that registration succeeded while the account was locked. A
        /// caller checking only for 1 would treat these as failures.
        /// </summary>
        public const int RegistrationSuccessfulButLockAccountDueToExcessFailedVerificationAttempts = 500;
        public const int RegistrationSuccessfulButLockAccountBecauseIDHasNotBeenVerifiedYet = 501;
        public const int PendingUserEmailAddressNotAvailable = 502;
        public const int PendingUserNotFound = 503;
        public const int AccountCannotBeVerified = 504;
        #endregion
        #region Constructors
        public RegistrationResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// ProfileUpdateSuccessful is 1 and InvalidSessionID is 2, matching the values of the same two
    /// outcomes in the login and registration tables.
    /// </summary>
    public class UpdateUserProfileResultCode
    {
        #region Properties
        public const int ProfileUpdateSuccessful = 1;
        public const int InvalidSessionID = 2;
        public const int DisplayNameAlreadyUsed = 3;
        public const int OldPasswordIsNotValid = 4;
        public const int ErrorChangingPassowrd = 5;
        public const int NewAndConfirmPasswordMustMatch = 6;
        public const int NewPasswordEmpty = 7;
        public const int MembershipNotFoundForThisUser = 8;
        public const int NewEmailAddressAlreadyUsed = 9;
        public const int UpdatingEmailAddressFailed = 10;
        public const int UserNotFound = 11;
        public const int ChangeEmailAddressDisabled = 12;
        public const int UnknownException = 100;
        #endregion
        #region Constructors
        public UpdateUserProfileResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// DurationInMonths is a plain int, and nothing here checks its range, so 0 or a negative
    /// number is stored as given.
    /// </summary>
    public class SelfExclusionInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int DurationInMonths { get; set; }
        #endregion
        #region Constructors
        public SelfExclusionInputModel(string sessionID, int durationInMonths)
        {
            SessionID = sessionID;
            DurationInMonths = durationInMonths;
        }
        #endregion
    }
    /// <summary>
    /// The values fall into groups: 1, 2, 100, 101 and 102 for lookup and errors, and 1000 and 1001
    /// for verification outcomes. Numeric order does not follow declaration order, because 102 is
    /// declared after 1001.
    /// </summary>
    public class UserVerificationPendingResultCode
    {
        #region Properties
        public const int UserFound = 1;
        public const int InvalidSessionID = 2;
        public const int UnknownException = 100;
        public const int UserNotFound = 101;
        public const int VerificationSuccessful = 1000;
        public const int UnableToVerifyUser = 1001;
        public const int UnknownExceptionVerifyingUser = 102;
        #endregion
        #region Constructors
        public UserVerificationPendingResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// Most fields are strings, including the amount and expiry parts, so nothing here parses or
    /// checks them. Parsing falls to whatever reads the model.
    /// </summary>
    public class AddFundsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        /// <summary>
        /// DepositAmount is text here, while ValidateDepositInputModel carries the deposit amount
        /// as a decimal.
        /// </summary>
        public string DepositAmount { get; set; }
        public string CCNameOnCard { get; set; }
        public string CCType { get; set; }
        public string CCNumber { get; set; }
        public string CCExpiryMonth { get; set; }
        public string CCExpiryYear { get; set; }
        public string BillingAddress { get; set; }
        public string BillingCity { get; set; }
        public string BillingStateProv { get; set; }
        public string BillingZIP { get; set; }
        public string BillingCountry { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public string DepositState { get; set; }
        #endregion
        #region Constructors
        public AddFundsInputModel()
        {
        }
        public AddFundsInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        /// <summary>
        /// Takes longitude before latitude. Both are doubles, so swapping the arguments compiles
        /// and silently stores the wrong coordinates.
        /// </summary>
        public AddFundsInputModel(string sessionID, double longitude, double latitude)
        {
            SessionID = sessionID;
            Longitude = longitude;
            Latitude = latitude;
        }
        #endregion
    }
    /// <summary>
    /// CodeException is 0, which is also the default value of an int, so an unset result field
    /// reads as CodeException.
    /// </summary>
    public class AddFundsResultCode
    {
        #region Properties
        public const int CodeException = 0;
        public const int FundsAddedSuccessfully = 1;
        public const int InvalidSessionID = 2;
        public const int UserNotLoggedIn = 3;
        public const int DepositAmountInvalid = 4;
        public const int DuplicateDepositCheckFailed = 5;
        public const int InvalidCCDetails = 6;
        public const int InvalidCCDetailsInCIM = 7;
        public const int CardCouldNotBeChargedByCIM = 8;
        public const int CardCouldNotBeChargedByPMA = 9;
        public const int Geoblocked = 10;
        public const int RestrictedAccount = 11;
        #endregion
        #region Constructors
        public AddFundsResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// The override fields are strings that sit beside the computed inputs for location, home state
    /// and calendar-month and calendar-year totals. When one is null it leaves that value unset.
    /// </summary>
    public class ValidateDepositInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int SiteUserID { get; set; }
        public double DepositLocationLatitude { get; set; }
        public double DepositLocationLongitude { get; set; }
        public string UsersHomeStateOverride { get; set; }
        public string DepositStateOverride { get; set; }
        public decimal DepositAmount { get; set; }
        public string CalendarMonthDepositsForStateOverride { get; set; }
        public string CalendarYearDepositsForStateOverride { get; set; }
        #endregion
        #region Constructors
        public ValidateDepositInputModel()
        {
        }
        #endregion
    }
    /// <summary>
    /// Carries an exception form as a list of id/value pairs, plus a flattened string form built
    /// from that list each time it is read.
    /// </summary>
    public class SubmitExceptionFormInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int SiteUserID { get; set; }
        public string DepositState { get; set; }
        public string Period { get; set; }
        public int ExceptionFormID { get; set; }
        public List<ExceptionFormElement> FormElements { get; set; }
        /// <summary>
        /// Builds "id~value" pieces joined by "|", with no trailing separator. For example,
        /// elements (a,1) and (b,2) give "a~1|b~2", a single element (a,1) gives "a~1", and an
        /// empty list gives an empty string. ElementID and Value are inserted as-is. The result is
        /// rebuilt on every read and never cached.
        /// </summary>
        public string FormElementsSerialized
        {
            get
            {
                string formElementsSerialized = string.Empty;
                // count is 1-based, so count < FormElements.Count is true for every element except
                // the last. That is how the separator is left off the end.
                int count = 1;
                // FormElements must be non-null when this is read. A null list makes the foreach
                // throw a NullReferenceException.
                foreach (ExceptionFormElement formElement in FormElements)
                {
                    formElementsSerialized += formElement.ElementID + "~" + formElement.Value;
                    if (count < FormElements.Count)
                    {
                        formElementsSerialized += "|";
                    }
                    count++;
                }
                return formElementsSerialized;
            }
        }
        #endregion
        #region Constructors
        public SubmitExceptionFormInputModel()
        {
            // Starts with an empty list so that reading FormElementsSerialized on a new instance
            // returns an empty string instead of throwing.
            FormElements = new List<ExceptionFormElement>();
        }
        #endregion
    }
    /// <summary>
    /// A single name/value pair used in SubmitExceptionFormInputModel.FormElements. Both parts are
    /// strings and start as null.
    /// </summary>
    public class ExceptionFormElement
    {
        #region Properties
        public string ElementID { get; set; }
        public string Value { get; set; }
        #endregion
        #region Constructors
        public ExceptionFormElement()
        {
        }
        #endregion
    }
    /// <summary>
    /// Each constructor fills a different subset of fields. Amount and WithdrawalType are shared.
    /// Account and routing numbers go with one overload, postal address fields with another, and an
    /// existing transaction id with a third.
    /// </summary>
    public class WithdrawalRequestInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public decimal Amount { get; set; }
        public int WithdrawalType { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string AccountNumber { get; set; }
        public string RoutingNumber { get; set; }
        public int WithdrawalRequestAccountTranID { get; set; }
        #endregion
        #region Constructors
        public WithdrawalRequestInputModel()
        {
        }
        public WithdrawalRequestInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        /// <summary>
        /// Sets only session, amount and type. The account and address fields stay null here,
        /// rather than the empty strings that the longer overloads assign.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
        }
        /// <summary>
        /// Fills the account and routing numbers and blanks the address fields to empty strings, so
        /// that they read as empty rather than null.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType, string accountNumber, string routingNumber)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
            AccountNumber = accountNumber;
            RoutingNumber = routingNumber;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
        }
        /// <summary>
        /// The reverse of the account overload: the address fields come from the arguments, and
        /// AccountNumber and RoutingNumber are blanked to empty strings.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, decimal amount, int withdrawalType, string address1, string address2, string city, string state, string country, string zip)
        {
            SessionID = sessionID;
            Amount = amount;
            WithdrawalType = withdrawalType;
            AccountNumber = string.Empty;
            RoutingNumber = string.Empty;
            Address1 = address1;
            Address2 = address2;
            City = city;
            State = state;
            Country = country;
            Zip = zip;
        }
        /// <summary>
        /// Identifies an existing withdrawal by its transaction id. Amount and WithdrawalType stay
        /// 0.
        /// </summary>
        public WithdrawalRequestInputModel(string sessionID, int accountTranID)
        {
            SessionID = sessionID;
            WithdrawalRequestAccountTranID = accountTranID;
        }
        #endregion
    }
    /// <summary>
    /// The same value covers more than one outcome. W9FormCompletedSuccessfully and
    /// ACHWithdrawalRequestSubmittedSuccessfully are both 1, so the meaning depends on the call
    /// that returned it.
    /// </summary>
    public class WithdrawalRequestResultCode
    {
        #region Properties
        public const int W9FormCompletedSuccessfully = 1;
        public const int ACHWithdrawalRequestSubmittedSuccessfully = 1;
        public const int CheckWithdrawalRequestSubmittedSuccessfully = 2;
        /// <summary>
        /// Error codes start at 100 here, unlike the login and funds tables, where InvalidSessionID
        /// is 2.
        /// </summary>
        public const int InvalidSessionID = 100;
        public const int UserNotLoggedIn = 101;
        public const int WithdrawalAmountAboveAccountBalance = 103;
        public const int W9FormRequired = 200;
        public const int CodeException = 500;
        #endregion
        #region Constructors
        public WithdrawalRequestResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// Pairs a session with one notification id. Both are required by the only constructor.
    /// </summary>
    public class NotificationInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int NotificationID { get; set; }
        #endregion
        #region Constructors
        public NotificationInputModel(string sessionID, int notificationID)
        {
            SessionID = sessionID;
            NotificationID = notificationID;
        }
        #endregion
    }
    /// <summary>
    /// The filter properties are colon-joined strings and not lists, so the full constructor
    /// flattens each incoming list once at construction.
    /// </summary>
    public class LeagueTypeCategoryInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int CALMEDORLeagueTypeCategoryID { get; set; }
        public bool GetLeagues { get; set; }
        public bool ApplyFilters { get; set; }
        public string DraftSpeedTypeSatelliteFilters { get; set; }
        public string DraftDaySatelliteFilters { get; set; }
        public string LeagueFormatSatelliteFilters { get; set; }
        public string EntryFeeSatelliteFilters { get; set; }
        public string DraftTypeDynastyFilters { get; set; }
        public string EntryFeeDynastyFilters { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Each of the six filter lists is joined with ":" into its matching property. For example,
        /// ["A","B","C"] becomes "A:B:C", ["A"] becomes "A", and an empty list becomes an empty
        /// string. Every list must be non-null, or its foreach throws a NullReferenceException.
        /// </summary>
        public LeagueTypeCategoryInputModel(string sessionID, int calmedorLeagueTypeCategoryID, bool getLeagues, bool applyFilters, List<string> draftSpeedTypeSatelliteFilters, List<string> draftDaySatelliteFilters, List<string> leagueFormatSatelliteFilters, List<string> entryFeeSatelliteFilters, List<string> draftTypeDynastyFilters, List<string> entryFeeDynastyFilters)
        {
            SessionID = sessionID;
            CALMEDORLeagueTypeCategoryID = calmedorLeagueTypeCategoryID;
            GetLeagues = getLeagues;
            ApplyFilters = applyFilters;
            // Every filter string starts empty, so the += appends below build on "" and not on
            // null, and an empty list leaves "".
            DraftSpeedTypeSatelliteFilters = string.Empty;
            DraftDaySatelliteFilters = string.Empty;
            LeagueFormatSatelliteFilters = string.Empty;
            EntryFeeSatelliteFilters = string.Empty;
            DraftTypeDynastyFilters = string.Empty;
            EntryFeeDynastyFilters = string.Empty;
            // count is 1-based and is reset to 1 before each list. The separator is appended only
            // while count is below that list's Count, which leaves no trailing colon.
            int count = 1;
            foreach (string draftSpeedTypeSatelliteFilter in draftSpeedTypeSatelliteFilters)
            {
                DraftSpeedTypeSatelliteFilters += draftSpeedTypeSatelliteFilter;
                if (count < draftSpeedTypeSatelliteFilters.Count)
                {
                    DraftSpeedTypeSatelliteFilters += ":";
                }
                count++;
            }
            // The reset is needed because count has reached Count + 1 after the previous loop.
            // Without it, no colon would be added between this list's items.
            count = 1;
            foreach (string draftDaySatelliteFilter in draftDaySatelliteFilters)
            {
                DraftDaySatelliteFilters += draftDaySatelliteFilter;
                if (count < draftDaySatelliteFilters.Count)
                {
                    DraftDaySatelliteFilters += ":";
                }
                count++;
            }
            count = 1;
            foreach (string leagueFormatSatelliteFilter in leagueFormatSatelliteFilters)
            {
                LeagueFormatSatelliteFilters += leagueFormatSatelliteFilter;
                if (count < leagueFormatSatelliteFilters.Count)
                {
                    LeagueFormatSatelliteFilters += ":";
                }
                count++;
            }
            count = 1;
            foreach (string entryFeeSatelliteFilter in entryFeeSatelliteFilters)
            {
                EntryFeeSatelliteFilters += entryFeeSatelliteFilter;
                if (count < entryFeeSatelliteFilters.Count)
                {
                    EntryFeeSatelliteFilters += ":";
                }
                count++;
            }
            count = 1;
            foreach (string draftTypeDynastyFilter in draftTypeDynastyFilters)
            {
                DraftTypeDynastyFilters += draftTypeDynastyFilter;
                if (count < draftTypeDynastyFilters.Count)
                {
                    DraftTypeDynastyFilters += ":";
                }
                count++;
            }
            count = 1;
            foreach (string entryFeeDynastyFilter in entryFeeDynastyFilters)
            {
                EntryFeeDynastyFilters += entryFeeDynastyFilter;
                if (count < entryFeeDynastyFilters.Count)
                {
                    EntryFeeDynastyFilters += ":";
                }
                count++;
            }
        }
        /// <summary>
        /// Leaves GetLeagues and ApplyFilters false and all six filter strings null, unlike the
        /// full constructor, which sets them to empty strings.
        /// </summary>
        public LeagueTypeCategoryInputModel(string sessionID, int calmedorLeagueTypeCategoryID)
        {
            SessionID = sessionID;
            CALMEDORLeagueTypeCategoryID = calmedorLeagueTypeCategoryID;
        }
        public LeagueTypeCategoryInputModel(string sessionID, int calmedorLeagueTypeCategoryID, bool getLeagues)
        {
            SessionID = sessionID;
            CALMEDORLeagueTypeCategoryID = calmedorLeagueTypeCategoryID;
            GetLeagues = getLeagues;
        }
        #endregion
    }
    /// <summary>
    /// The two constructors serve two lookups. One is by league id alone, and the other is by
    /// league type and entry fee. Whichever fields a constructor leaves out stay 0.
    /// </summary>
    public class PrizeInfoInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int CALMEDORLeagueTypeID { get; set; }
        public int EntryFee { get; set; }
        #endregion
        #region Constructors
        public PrizeInfoInputModel(int leagueID)
        {
            LeagueID = leagueID;
        }
        /// <summary>
        /// Overload resolution picks by argument count, so a single int fills LeagueID and two ints
        /// fill CALMEDORLeagueTypeID and EntryFee.
        /// </summary>
        public PrizeInfoInputModel(int calmedorLeagueTypeID, int entryFee)
        {
            CALMEDORLeagueTypeID = calmedorLeagueTypeID;
            EntryFee = entryFee;
        }
        #endregion
    }
    /// <summary>
    /// Coordinates are doubles, and this constructor too takes longitude before latitude.
    /// </summary>
    public class GeolocationCheckInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        #endregion
        #region Constructors
        public GeolocationCheckInputModel(string sessionID, double longitude, double latitude)
        {
            SessionID = sessionID;
            Longitude = longitude;
            Latitude = latitude;
        }
        #endregion
    }
    /// <summary>
    /// SuperChopContestLeague is not set by either constructor and starts as false.
    /// </summary>
    public class JoinLeagueRequestInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public bool SuperChopContestLeague { get; set; }
        public double Longitude { get; set; }
        public double Latitude { get; set; }
        public bool IgnoreCredit { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// IgnoreCredit is set to false explicitly, which matches its default. The four-argument
        /// constructor relies on the default instead.
        /// </summary>
        public JoinLeagueRequestInputModel()
        {
            IgnoreCredit = false;
        }
        /// <summary>
        /// Longitude precedes latitude, as in the other location-bearing models here.
        /// </summary>
        public JoinLeagueRequestInputModel(string sessionID, int leagueID, double longitude, double latitude)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            Longitude = longitude;
            Latitude = latitude;
        }
        #endregion
    }
    /// <summary>
    /// Carries only the session, so any purchase details must be resolved from that session or
    /// supplied elsewhere.
    /// </summary>
    public class PlayoffChallengeContestsPurchaseRequestInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        #endregion
        #region Constructors
        public PlayoffChallengeContestsPurchaseRequestInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        #endregion
    }
    /// <summary>
    /// OtherPromoCodeOnPurchase and DynastyTeamForSalePurchaseRequestID are not constructor
    /// parameters and start as null and 0.
    /// </summary>
    public class PromoCodeValidationInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public string PromoCode { get; set; }
        public string OtherPromoCodeOnPurchase { get; set; }
        public int DynastyTeamForSalePurchaseRequestID { get; set; }
        #endregion
        #region Constructors
        public PromoCodeValidationInputModel(string sessionID, int leagueID, string promoCode)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            PromoCode = promoCode;
        }
        #endregion
    }
    /// <summary>
    /// A response shape rather than a request. It carries a validity flag, an optional reason text,
    /// and three decimal amounts for the promo price, the resulting league price and the reduction
    /// applied.
    /// </summary>
    public class PromoCodeValidationResponse
    {
        #region Properties
        public string PromoCode { get; set; }
        public bool IsValid { get; set; }
        public Decimal PromoPrice { get; set; }
        public string InvalidReason { get; set; }
        /// <summary>
        /// Decimal is used for the money values here, while the join models carry PurchaseTotal as
        /// an int.
        /// </summary>
        public Decimal LeaguePriceWithPromoCodeApplied { get; set; }
        public Decimal AmountToReduceLeaguePriceWithPromoCodeApplied { get; set; }
        public string PromoCodeDescription { get; set; }
        #endregion
        #region Constructors
        public PromoCodeValidationResponse()
        {
        }
        #endregion
    }
    /// <summary>
    /// IgnoreCredit is not among the constructor parameters and stays false unless set afterwards.
    /// </summary>
    public class JoinLeagueInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int LeagueID { get; set; }
        public string TeamName { get; set; }
        public bool CoManager { get; set; }
        public string CoManagerName { get; set; }
        public string CoManagerEmail { get; set; }
        public bool CoManagerAtVegasDraft { get; set; }
        public bool DepositPaymentOnly { get; set; }
        public int PurchaseTotal { get; set; }
        public string ManualPromoCodeApplied { get; set; }
        public bool IgnoreCredit { get; set; }
        #endregion
        #region Constructors
        public JoinLeagueInputModel()
        {
        }
        /// <summary>
        /// Copies every argument directly, with no checks. CoManager details are stored even when
        /// coManager is false.
        /// </summary>
        public JoinLeagueInputModel(string sessionID, int leagueID, string teamName, bool coManager, string coManagerName, string coManagerEmail, bool coManagerAtVegasDraft, bool depositPaymentOnly, int purchaseTotal, string manualPromoCodeApplied)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
            TeamName = teamName;
            CoManager = coManager;
            CoManagerName = coManagerName;
            CoManagerEmail = coManagerEmail;
            CoManagerAtVegasDraft = coManagerAtVegasDraft;
            DepositPaymentOnly = depositPaymentOnly;
            PurchaseTotal = purchaseTotal;
            ManualPromoCodeApplied = manualPromoCodeApplied;
        }
        #endregion
    }
    /// <summary>
    /// Team counts are split by two fixed price tiers. PurchaseTotal is an int, so only whole
    /// amounts can be carried.
    /// </summary>
    public class JoinPlayoffChallengeContestsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public bool DRContestsPurchase { get; set; }
        public int NumberOf200DollarTeamsToPurchase { get; set; }
        public int NumberOf35DollarTeamsToPurchase { get; set; }
        public string TeamName { get; set; }
        public bool CoManager { get; set; }
        public string CoManagerName { get; set; }
        public string CoManagerEmail { get; set; }
        public int PurchaseTotal { get; set; }
        public string ManualPromoCodeApplied { get; set; }
        #endregion
        #region Constructors
        public JoinPlayoffChallengeContestsInputModel()
        {
        }
        public JoinPlayoffChallengeContestsInputModel(string sessionID, bool drContestsPurchase, int numberOf200DollarTeamsToPurchase, int numberOf35DollarTeamsToPurchase, string teamName, bool coManager, string coManagerName, string coManagerEmail, int purchaseTotal, string manualPromoCodeApplied)
        {
            SessionID = sessionID;
            DRContestsPurchase = drContestsPurchase;
            NumberOf200DollarTeamsToPurchase = numberOf200DollarTeamsToPurchase;
            NumberOf35DollarTeamsToPurchase = numberOf35DollarTeamsToPurchase;
            TeamName = teamName;
            CoManager = coManager;
            CoManagerName = coManagerName;
            CoManagerEmail = coManagerEmail;
            PurchaseTotal = purchaseTotal;
            ManualPromoCodeApplied = manualPromoCodeApplied;
        }
        #endregion
    }
    /// <summary>
    /// ErrorCreatingPurchase is 90 and sits apart from the 1 to 7 range of the other outcomes.
    /// </summary>
    public class JoinLeagueResultCode
    {
        #region Properties
        public const int JoinLeagueSuccessful = 1;
        public const int InvalidSessionID = 2;
        public const int FailedServerSideTotalPurchaseAmountValidation = 3;
        public const int InsufficientFundsInUserAccount = 4;
        public const int CoManagerDetailsMissing = 5;
        public const int TeamAssignmentFailed = 6;
        public const int Geoblocked = 7;
        public const int ErrorCreatingPurchase = 90;
        #endregion
        #region Constructors
        public JoinLeagueResultCode()
        {
        }
        #endregion
    }
    /// <summary>
    /// Five constructors each set a different pair or single field. Fields a constructor does not
    /// take stay null or 0.
    /// </summary>
    public class DraftRoomInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public string LTUID { get; set; }
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int LastDraftRoomEventID { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// A single string argument picks this overload and fills LTUID. SessionID stays null.
        /// </summary>
        public DraftRoomInputModel(string ltuid)
        {
            LTUID = ltuid;
        }
        public DraftRoomInputModel(int leagueID)
        {
            LeagueID = leagueID;
        }
        public DraftRoomInputModel(string sessionID, int leagueID)
        {
            SessionID = sessionID;
            LeagueID = leagueID;
        }
        /// <summary>
        /// Sets LeagueID and TeamID. It has the same (int, int) shape that the event-id overload
        /// would have without its bool.
        /// </summary>
        public DraftRoomInputModel(int leagueID, int teamID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
        }
        /// <summary>
        /// The bool is never read. It exists only to give this overload a signature distinct from
        /// (int leagueID, int teamID), so that two ints plus any bool fill LastDraftRoomEventID
        /// instead of TeamID.
        /// </summary>
        public DraftRoomInputModel(int leagueID, int lastDraftRoomEventID, bool dummy)
        {
            LeagueID = leagueID;
            LastDraftRoomEventID = lastDraftRoomEventID;
        }
        #endregion
    }
    /// <summary>
    /// PlayerID is a string while the league and team ids are ints, the same split used by the
    /// player card and watch-list models.
    /// </summary>
    public class DraftQueuePlayerInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string PlayerID { get; set; }
        #endregion
        #region Constructors
        public DraftQueuePlayerInputModel()
        {
        }
        #endregion
    }
    /// <summary>
    /// MostRecentChatID is not set by either constructor and starts at 0.
    /// </summary>
    public class DraftRoomChatMessagesInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int SiteUserID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        public string Message { get; set; }
        public int MostRecentChatID { get; set; }
        #endregion
        #region Constructors
        public DraftRoomChatMessagesInputModel()
        {
        }
        public DraftRoomChatMessagesInputModel(int leagueID)
        {
            LeagueID = leagueID;
        }
        #endregion
    }
    /// <summary>
    /// The two-argument constructor leaves AutoDraftState at 0. The three-argument one sets it
    /// explicitly.
    /// </summary>
    public class AutoDraftStateInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public int AutoDraftState { get; set; }
        #endregion
        #region Constructors
        public AutoDraftStateInputModel(int leagueID, int teamID)
        {
            LeagueID = leagueID;
            TeamID = teamID;
        }
        public AutoDraftStateInputModel(int leagueID, int teamID, int autoDraftState)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            AutoDraftState = autoDraftState;
        }
        #endregion
    }
    /// <summary>
    /// All three values are required by the only constructor. TeamName travels with TeamID.
    /// </summary>
    public class DraftRoomHelpRequestInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string TeamName { get; set; }
        #endregion
        #region Constructors
        public DraftRoomHelpRequestInputModel(int leagueID, int teamID, string teamName)
        {
            LeagueID = leagueID;
            TeamID = teamID;
            TeamName = teamName;
        }
        #endregion
    }
    /// <summary>
    /// Identifies a player within a league. The player id is a string and the league id is an int.
    /// </summary>
    public class PlayerCardInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public string PlayerID { get; set; }
        #endregion
        #region Constructors
        public PlayerCardInputModel(int leagueID, string playerID)
        {
            LeagueID = leagueID;
            PlayerID = playerID;
        }
        #endregion
    }
    /// <summary>
    /// Same league, player and team triple as the save model below, but typed as ints and set
    /// through the constructor.
    /// </summary>
    public class CheckWatchlistInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public string PlayerID { get; set; }
        public int TeamID { get; set; }
        #endregion
        #region Constructors
        public CheckWatchlistInputModel(int leagueID, string playerID, int teamID)
        {
            LeagueID = leagueID;
            PlayerID = playerID;
            TeamID = teamID;
        }
        #endregion
    }
    /// <summary>
    /// Every field is a string, including the ids. Values pass through as text and are not parsed
    /// here.
    /// </summary>
    public class SaveWatchListInputModel
    {
        #region Properties
        public string LeagueID { get; set; }
        public string PlayerID { get; set; }
        public string TeamID { get; set; }
        public string DBID { get; set; }
        public string Indicator { get; set; }
        #endregion
        #region Constructors
        public SaveWatchListInputModel()
        {
        }
        #endregion
    }
    /// <summary>
    /// Names two queued players by string id within one team's queue. Only a parameterless
    /// constructor exists, so all fields are set through setters.
    /// </summary>
    public class SwapQueuedPlayersInputModel
    {
        #region Properties
        public int LeagueID { get; set; }
        public int TeamID { get; set; }
        public string MovingPlayerID { get; set; }
        public string ReplacedPlayerID { get; set; }
        #endregion
        #region Constructors
        public SwapQueuedPlayersInputModel()
        {
        }
        #endregion
    }
    /// <summary>
    /// The constructor takes the session first and the LTUID second, the reverse of the property
    /// declaration order.
    /// </summary>
    public class ExitLeagueInputModel
    {
        #region Properties
        public string LTUID { get; set; }
        public string SessionID { get; set; }
        #endregion
        #region Constructors
        public ExitLeagueInputModel(string sessionID, string ltuid)
        {
            SessionID = sessionID;
            LTUID = ltuid;
        }
        #endregion
    }
    /// <summary>
    /// Pairs the session with the id of one purchase. Both come from the only constructor.
    /// </summary>
    public class IncompletePurchaseInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public int PurchaseID { get; set; }
        #endregion
        #region Constructors
        public IncompletePurchaseInputModel(string sessionID, int purchaseID)
        {
            SessionID = sessionID;
            PurchaseID = purchaseID;
        }
        #endregion
    }
    public class UserPrizeOptionsInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        #endregion
        #region Constructors
        public UserPrizeOptionsInputModel(string sessionID)
        {
            SessionID = sessionID;
        }
        #endregion
    }
    /// <summary>
    /// PrizeSelections is a single string, so any multi-prize choice arrives already encoded by the
    /// caller.
    /// </summary>
    public class RedeemPrizesInputModel
    {
        #region Properties
        public string SessionID { get; set; }
        public string PrizeSelections { get; set; }
        #endregion
        #region Constructors
        public RedeemPrizesInputModel(string sessionID, string prizeSelections)
        {
            SessionID = sessionID;
            PrizeSelections = prizeSelections;
        }
        #endregion
    }
    /// <summary>
    /// As in AddFundsResultCode, CodeException is 0, so an unset int result reads as CodeException.
    /// </summary>
    public class RedeemPrizesResultCode
    {
        #region Properties
        public const int CodeException = 0;
        public const int PrizesRedeemedSuccessfully = 1;
        public const int InvalidSessionID = 2;
        public const int UserNotLoggedIn = 3;
        /// <summary>
        /// Codes 4 and 5 cover selecting no prize and selecting more than one prize for a single
        /// award.
        /// </summary>
        public const int NoPrizeSelectedForAward = 4;
        public const int MultiplePrizeSelectedForAward = 5;
        #endregion
        #region Constructors
        public RedeemPrizesResultCode()
        {
        }
        #endregion
    }
}
