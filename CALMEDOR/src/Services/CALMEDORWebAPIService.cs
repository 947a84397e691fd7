/*
 * Wraps the server's JSON web API for the mobile app: each public method builds a request body by
 * string concatenation, posts it to a relative endpoint through one shared HttpClient and turns
 * the reply into a model. Almost every call goes through GetResponseModel, which parses the reply
 * into a ResponseModel and records whether the round trip finished without an exception;
 * GetTradeResponseModel, WriteToAppErrorLog and UploadTeamLogo post on their own. A caller gets
 * that ResponseModel untouched or a typed value taken from its Data, mostly by casting Data to
 * JObject or JArray and calling ToObject. Only GetSessVarsTester, GetAddFundsSettings,
 * ValidateDeposit and the two trade methods inspect a flag, Status or ResultCode before using
 * Data. Free text goes through JsonEscape, while IDs, flags and most list strings are concatenated
 * as they are; the HttpClient created in the static constructor is the only state shared between
 * calls.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using CALMEDOR.Shared.Models;

namespace CALMEDOR.Services
{
	public static class CALMEDORWebAPIService
    {

		/// <summary>
		/// The single HttpClient that every request in this class is sent through. It is created
		/// once and reused for the life of the process, so its BaseAddress applies to every
		/// relative endpoint string below and there is no per-call client setup.
		/// </summary>
		private static HttpClient client;

		/// <summary>
		/// Runs once, before the first use of any member of the class. App.apiUrl must already hold
		/// an absolute URI at that moment: a null or relative value makes the Uri constructor
		/// throw, and the runtime then reports TypeInitializationException on this and every later
		/// access to the class.
		/// </summary>
		static CALMEDORWebAPIService()
		{
            // Relative endpoints such as Account/Login are resolved against this address by the
            // standard Uri rules, so the base path needs a trailing slash for its last segment to
            // be kept; without it that segment is replaced by the endpoint's first segment.
            client = new HttpClient { BaseAddress = new System.Uri(App.apiUrl) };
        }

        /// <summary>
        /// Turns any value into the inside of a JSON string literal, without the surrounding
        /// quotes, so it can be spliced between the quote marks of a hand-built payload.
        /// Convert.ToString maps a null object to an empty string, so a null field is sent as an
        /// empty value rather than as the word null.
        /// </summary>
        private static string JsonEscape(object value)
        {
            // JsonConvert.ToString quotes and escapes the text. For a value made of the letter A
            // followed by a double quote it returns five characters: an opening quote, A, a
            // backslash, the original quote and a closing quote. Newlines, tabs and backslashes in
            // the input are escaped the same way.
            string quoted = JsonConvert.ToString(Convert.ToString(value));
            // Strips the two delimiting quotes that JsonConvert.ToString added. From the five
            // characters above, Substring(1, 3) keeps A, the backslash and the quote, which fit
            // between the quotes the callers write and keep the JSON well formed. An empty input
            // is quoted to two characters and comes back as an empty string.
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// Posts the five error-report fields as a flat JSON object straight to the logging
        /// endpoint, bypassing GetResponseModel. There is no try/catch here, so a network, timeout
        /// or read failure propagates to whoever awaits this task, and the method itself returns
        /// nothing to inspect.
        /// </summary>
        public static async System.Threading.Tasks.Task WriteToAppErrorLog(AppErrorReport appErrorReport)
        {
            // Every field goes through JsonEscape, so exception messages and captured payload text
            // that contain quotes, backslashes or line breaks still produce valid JSON; a captured
            // payload is therefore nested as a string value, not as an object.
            string PayloadForWrite = "{\"screen\": \"" + JsonEscape(appErrorReport.Screen) + "\"," +
                                         "\"method\": \"" + JsonEscape(appErrorReport.Method) + "\"," +
                                         "\"apiCall\": \"" + JsonEscape(appErrorReport.ApiCall) + "\"," +
                                         "\"payload\": \"" + JsonEscape(appErrorReport.Payload) + "\"," +
                                         "\"exceptionMessage\": \"" + JsonEscape(appErrorReport.ExceptionMessage) + "\"}";
            HttpContent contentWrite = new StringContent(PayloadForWrite, Encoding.UTF8, "application/json");
            HttpResponseMessage responseWrite = await client.PostAsync("Account/WriteToAppErrorLog", contentWrite);
            var resultWrite = await responseWrite.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// The central request path used by nearly every method below. It posts the given JSON text
        /// to a relative endpoint and deserializes the reply body into a ResponseModel. A model
        /// comes back in both outcomes, and APICallCompletedSuccessfully tells them apart: true
        /// after a reply parsed, false when the post, the read or the parse threw, in which case
        /// the endpoint, payload and exception message are copied onto the model so a caller can
        /// pass them to WriteToAppErrorLog.
        /// </summary>
        public static async System.Threading.Tasks.Task<ResponseModel> GetResponseModel(string endPoint, string payload)
        {
            // Created before the try so the catch block has an instance to fill in even when
            // deserialization never produced one.
            ResponseModel responseModel = new ResponseModel();
            try
            {                
                HttpContent content = new StringContent(payload, Encoding.UTF8, "application/json");

                // PostAsync does not throw for HTTP error statuses, so a 404 or 500 reply still
                // reaches the read and parse below; only whether its body is valid JSON decides
                // which branch runs.
                HttpResponseMessage response = await client.PostAsync(endPoint, content);

                var result = await response.Content.ReadAsStringAsync();
                // A body that is not valid JSON, such as an HTML error page or a truncated reply,
                // makes this throw and lands in the catch; a valid body replaces the pre-built
                // model entirely, so nothing set on that earlier instance survives.
                responseModel = JsonConvert.DeserializeObject<ResponseModel>(result);
                // Set only after the parse succeeds, so the flag means the round trip finished and
                // the body parsed; it says nothing about the server's own Status, Message or
                // ResultCode, which callers must check separately.
                responseModel.APICallCompletedSuccessfully = true;
            }
            catch (Exception ex)
            {
                // The model filled in here is the fresh instance from the start of the method
                // whenever the post, read or parse threw, so any Data it holds did not come from
                // the server.
                responseModel.APICallCompletedSuccessfully = false;
                responseModel.EndPoint = endPoint;
                responseModel.Payload = payload;
                responseModel.ExceptionMessage = ex.Message;
            }
            return responseModel;
        }

        /// <summary>
        /// Trade-specific twin of GetResponseModel that deserializes into TradeResponseModel so the
        /// trade methods can attach roster validation details. It sets no completion flag and
        /// records nothing on failure: if the post, the read or the parse throws, the freshly
        /// constructed model is returned exactly as it was built.
        /// </summary>
        public static async System.Threading.Tasks.Task<TradeResponseModel> GetTradeResponseModel(string endPoint, string payload)
        {
            TradeResponseModel responseModel = new TradeResponseModel();
            try
            {                
                HttpContent content = new StringContent(payload, Encoding.UTF8, "application/json");
                HttpResponseMessage response = await client.PostAsync(endPoint, content);
                var result = await response.Content.ReadAsStringAsync();
                // The reply must match TradeResponseModel's shape; AcceptTradeOffer2021 and
                // CreateAndOfferTrade2021 later read its ResultCode and Data and set its
                // RosterValidationInfo.
                responseModel = JsonConvert.DeserializeObject<TradeResponseModel>(result);
            }
            catch (Exception ex)
            {
            }
            return responseModel;
        }

        /// <summary>
        /// Looks up the session variables for a raw session ID string. Data must be a JSON object:
        /// a null Data makes ToObject throw NullReferenceException, and an array or plain value
        /// makes the cast throw InvalidCastException. No completion flag is checked first, so a
        /// failed call shows up only through what Data holds.
        /// </summary>
        public static async Task<SessVars> GetSessVars(string sessionID)
        {
            string payload = "{\"sessionID\": \"" + sessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetSessVars", payload);
            SessVars sessVars = ((JObject)responseModel.Data).ToObject<SessVars>();
            return sessVars;
        }

        /// <summary>
        /// Same session lookup as GetSessVars, but the exceptions it can raise while parsing are
        /// caught and reported through an APICallResponse, so a caller branches on
        /// SuccessfullyCompleted and the two failure flags instead of wrapping the call in its own
        /// try/catch.
        /// </summary>
        public static async Task<APICallResponse> GetSessVarsTester(AppSettings appSettings)
        {
            APICallResponse response = new APICallResponse();

            try
            {
                string payload = "{\"sessionID\": \"" + appSettings.SessionID + "\"}";
                ResponseModel responseModel = await GetResponseModel("Account/GetSessVars", payload);
                // Checks the transport flag first, so a failed round trip is reported as
                // FailureDuringAPICall with the exception text from GetResponseModel and never
                // reaches the cast.
                if (responseModel.APICallCompletedSuccessfully)
                {
                    // Inside the try, so a reply whose Data is null or not a JSON object ends in
                    // the catch below with FailureParsingResponse set instead of escaping to the
                    // caller.
                    SessVars sessVars = ((JObject)responseModel.Data).ToObject<SessVars>();
                    response.ReturnValue = sessVars;
                    response.SuccessfullyCompleted = true;
                }
                else
                {
                    response.SuccessfullyCompleted = false;
                    //This means the API call failed
                    response.FailureDuringAPICall = true;
                    response.ExceptionMessage = responseModel.ExceptionMessage;
                }
            }
            catch(Exception ex)
            {
                response.SuccessfullyCompleted = false;
                //This means the API call worked, but the response did not have the fields we expected
                response.FailureParsingResponse = true;
                response.ExceptionMessage = ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Overload of GetSessVars that reads the session ID from AppSettings; the endpoint, the
        /// body and the parsing are the same as the string overload, including the requirement that
        /// Data be a JSON object.
        /// </summary>
        public static async Task<SessVars> GetSessVars(AppSettings appSettings)
        {
            string payload = "{\"sessionID\": \"" + appSettings.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetSessVars", payload);
            SessVars sessVars = ((JObject)responseModel.Data).ToObject<SessVars>();
            return sessVars;
        }

        /// <summary>
        /// Fetches app-wide settings by posting an empty body with a JSON content type; Data is
        /// converted with the same JSON object rule as GetSessVars.
        /// </summary>
        public static async Task<CALMEDORApplicationSettingsViewModel> GetCALMEDORApplicationSettingsViewModel()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("Account/GetCALMEDORApplicationSettingsViewModel", payload);
            CALMEDORApplicationSettingsViewModel applicationVM = ((JObject)responseModel.Data).ToObject<CALMEDORApplicationSettingsViewModel>();
            return applicationVM;
        }

        /// <summary>
        /// Returns the user's membership roles by casting Data to JArray; a JSON object or plain
        /// value in Data makes that cast throw InvalidCastException, and an empty array yields an
        /// empty sequence.
        /// </summary>
        public static async Task<IEnumerable<MembershipRole>> GetMembershipRolesForUser(string sessionID)
        {
            string payload = "{\"sessionID\": \"" + sessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetMembershipRolesForUser", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<MembershipRole>>();
        }

        /// <summary>
        /// Sends session, email and password and returns the ResponseModel unparsed, so whether the
        /// login worked is read from its fields by the caller. Email and password go through
        /// JsonEscape; the session ID is inserted as it is.
        /// </summary>
        public static async Task<ResponseModel> Login(LoginCredentialsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"email\": \"" + JsonEscape(inputModel.Email) + "\"," +
                                 "\"password\": \"" + JsonEscape(inputModel.Password) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/Login", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the session to the logout endpoint; the whole ResponseModel goes back so the
        /// caller can check Status or APICallCompletedSuccessfully itself.
        /// </summary>
        public static async Task<ResponseModel> Logout(LogoutInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/Logout", payload);
            return responseModel;
        }

        /// <summary>
        /// Asks for the view model of an incomplete purchase. PurchaseID is converted with ToString
        /// and sent as a quoted string, and Data is left in the returned ResponseModel for the
        /// caller to convert.
        /// </summary>
        public static async Task<ResponseModel> GetIncompletePurchaseVM(IncompletePurchaseInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"purchaseID\": \"" + inputModel.PurchaseID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetIncompletePurchaseVM", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the same session and purchase ID body as GetIncompletePurchaseVM, this time to the
        /// endpoint that pays the remaining balance; the reply is returned without interpretation.
        /// </summary>
        public static async Task<ResponseModel> PayRemainingBalanceForIncompletePurchase(IncompletePurchaseInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"purchaseID\": \"" + inputModel.PurchaseID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/PayRemainingBalanceForIncompletePurchase", payload);
            return responseModel;
        }

        /// <summary>
        /// Sends the session together with the device type and all three device tokens with each My
        /// Teams request, then converts Data as a JSON object. The tokens go in as they are,
        /// without JsonEscape.
        /// </summary>
        public static async Task<MyTeamsViewModelForMobile> GetMyTeamsVM(MyTeamsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"deviceType\": \"" + inputModel.DeviceType + "\"," +
                                 "\"fcmDeviceToken\": \"" + inputModel.FCMDeviceToken + "\"," +
                                 "\"deviceToken\": \"" + inputModel.DeviceToken + "\"," +
                                 "\"androidDeviceToken\": \"" + inputModel.AndroidDeviceToken + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetMyTeams", payload);
            MyTeamsViewModelForMobile myTeamsVM = ((JObject)responseModel.Data).ToObject<MyTeamsViewModelForMobile>();
            return myTeamsVM;
        }

        /// <summary>
        /// Fetches one withdrawal request by its account transaction ID, which is sent as quoted
        /// text; Data must be a JSON object for the conversion.
        /// </summary>
        public static async Task<WithdrawalRequest> GetWithdrawalRequest(WithdrawalRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"withdrawalRequestAccountTranID\": \"" + inputModel.WithdrawalRequestAccountTranID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetWithdrawalRequest", payload);
            WithdrawalRequest withdrawalRequest = ((JObject)responseModel.Data).ToObject<WithdrawalRequest>();
            return withdrawalRequest;
        }

        /// <summary>
        /// Posts the same session and transaction ID body as GetWithdrawalRequest to the endpoint
        /// that re-sends the confirmation mail, returning the ResponseModel as received.
        /// </summary>
        public static async Task<ResponseModel> ResendWithdrawalRequestConfirmationEmail(WithdrawalRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"withdrawalRequestAccountTranID\": \"" + inputModel.WithdrawalRequestAccountTranID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ResendWithdrawalRequestConfirmationEmail", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns the admin message as the string form of Data. The key here is SessionID with a
        /// capital S, unlike the camel-case keys of most payloads in this class. For a JSON string
        /// value ToString gives the bare text; for an object or array it gives that token's JSON
        /// text, and a null Data throws NullReferenceException.
        /// </summary>
        public static async Task<string> GetAdminMsg(MyTeamsInputModel inputModel)
        {
            string payload = "{\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetAdminMsgVM", payload);
           
            return responseModel.Data.ToString();
        }

        /// <summary>
        /// Returns per-team state summaries by casting Data to JArray; this payload also uses the
        /// capitalized SessionID key.
        /// </summary>
        public async static Task<IEnumerable<TeamStateSummaryItem>> GetTeamsStateSummaryVMForMobile(MyTeamsInputModel inputModel)
        {
            string payload = "{\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamsStateSummaryVMForMobile", payload);

            return ((JArray)responseModel.Data).ToObject<IEnumerable<TeamStateSummaryItem>>();
        }

        /// <summary>
        /// Returns the user's My Teams filters; Data must be a JSON array, and an empty array gives
        /// an empty sequence rather than null.
        /// </summary>
        public async static Task<IEnumerable<MobileMyTeamsFilter>> GetMyTeamsFilters(MyTeamsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetMyTeamsFilters", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<MobileMyTeamsFilter>>();
        }

        /// <summary>
        /// Saves one league filter value for the user. Both the filter ID and the value are
        /// converted with ToString and sent as JSON strings, and the reply comes back unparsed.
        /// </summary>
        public async static Task<ResponseModel> SetMyTeamsLeaguesFiltersValue(MyTeamsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"myTeamsLeagueFilterID\": \"" + inputModel.MyTeamsLeagueFilterID.ToString() + "\"," +
                                 "\"filterValue\": \"" + inputModel.FilterValue.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/SetMyTeamsLeaguesFiltersValue", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the registration form's view model by posting an empty body; Data must be a JSON
        /// object.
        /// </summary>
        public async static Task<RegistrationViewModel> GetRegistrationViewModel()
        {
            string payload = string.Empty; 
            ResponseModel responseModel = await GetResponseModel("Account/GetRegistrationViewModel", payload);
            RegistrationViewModel registrationVM = ((JObject)responseModel.Data).ToObject<RegistrationViewModel>();
            return registrationVM;
        }

        /// <summary>
        /// Sends fifteen registration fields, fourteen of them user text passed through JsonEscape,
        /// and returns the ResponseModel so the caller reads the outcome from its Status, Message
        /// or ResultCode.
        /// </summary>
        public static async Task<ResponseModel> RegisterNewUser(RegisterUserInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"email\": \"" + JsonEscape(inputModel.Email) + "\"," +
                                 "\"firstName\": \"" + JsonEscape(inputModel.FirstName) + "\"," +
                                 "\"lastName\": \"" + JsonEscape(inputModel.LastName) + "\"," +
                                 "\"address1\": \"" + JsonEscape(inputModel.Address1) + "\"," +
                                 "\"address2\": \"" + JsonEscape(inputModel.Address2) + "\"," +
                                 "\"city\": \"" + JsonEscape(inputModel.City) + "\"," +
                                 "\"stateCode\": \"" + JsonEscape(inputModel.StateCode) + "\"," +
                                 "\"zipcode\": \"" + JsonEscape(inputModel.ZipCode) + "\"," +
                                 "\"countryCode\": \"" + JsonEscape(inputModel.CountryCode) + "\"," +
                                 "\"phoneNumber\": \"" + JsonEscape(inputModel.PhoneNumber) + "\"," +
                                 "\"username\": \"" + JsonEscape(inputModel.Username) + "\"," +
                                 "\"password\": \"" + JsonEscape(inputModel.Password) + "\"," +
                                 "\"whereDidYouHearAboutUs\": \"" + JsonEscape(inputModel.WhereDidYouHearAboutUs) + "\"," +
                                 "\"registrationPromoCode\": \"" + JsonEscape(inputModel.RegistrationPromoCode) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/RegisterUser", payload);
            return responseModel;
        }

        /// <summary>
        /// Extends the RegisterNewUser body with date of birth and the device location and posts to
        /// the verification variant of the endpoint. Longitude and latitude are sent here as quoted
        /// strings, whereas GeolocationCheck, GetJoinLeagueRequestInfo, GetAddFundsSettings and
        /// AddFunds send them as bare numbers.
        /// </summary>
        public static async Task<ResponseModel> RegisterNewUserWithVerification(RegisterUserInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"email\": \"" + JsonEscape(inputModel.Email) + "\"," +
                                 "\"firstName\": \"" + JsonEscape(inputModel.FirstName) + "\"," +
                                 "\"lastName\": \"" + JsonEscape(inputModel.LastName) + "\"," +
                                 "\"address1\": \"" + JsonEscape(inputModel.Address1) + "\"," +
                                 "\"address2\": \"" + JsonEscape(inputModel.Address2) + "\"," +
                                 "\"city\": \"" + JsonEscape(inputModel.City) + "\"," +
                                 "\"stateCode\": \"" + JsonEscape(inputModel.StateCode) + "\"," +
                                 "\"zipcode\": \"" + JsonEscape(inputModel.ZipCode) + "\"," +
                                 "\"countryCode\": \"" + JsonEscape(inputModel.CountryCode) + "\"," +
                                 "\"phoneNumber\": \"" + JsonEscape(inputModel.PhoneNumber) + "\"," +
                                 "\"username\": \"" + JsonEscape(inputModel.Username) + "\"," +
                                 "\"password\": \"" + JsonEscape(inputModel.Password) + "\"," +
                                 "\"whereDidYouHearAboutUs\": \"" + JsonEscape(inputModel.WhereDidYouHearAboutUs) + "\"," +
                                 "\"registrationPromoCode\": \"" + JsonEscape(inputModel.RegistrationPromoCode) + "\"," +
                                 "\"dob\": \"" + JsonEscape(inputModel.Dob) + "\"," +
                                 "\"longitude\": \"" + inputModel.Longitude.ToString() + "\"," +
                                 "\"latitude\": \"" + inputModel.Latitude.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/RegisterUserWithVerification", payload);
            return responseModel;
        }

        /// <summary>
        /// Submits identity details for a pending user keyed by SiteUserID, with the location
        /// quoted as strings. The key names address, state, zip and country differ from the
        /// address1, stateCode, zipcode and countryCode used by the registration payloads.
        /// </summary>
        public static async Task<ResponseModel> VerifyUserIdentity(UserVerificationPendingInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"firstName\": \"" + JsonEscape(inputModel.FirstName) + "\"," +
                                 "\"lastName\": \"" + JsonEscape(inputModel.LastName) + "\"," +
                                 "\"address\": \"" + JsonEscape(inputModel.Address) + "\"," +
                                 "\"address2\": \"" + JsonEscape(inputModel.Address2) + "\"," +
                                 "\"city\": \"" + JsonEscape(inputModel.City) + "\"," +
                                 "\"state\": \"" + JsonEscape(inputModel.State) + "\"," +
                                 "\"zip\": \"" + JsonEscape(inputModel.Zip) + "\"," +
                                 "\"country\": \"" + JsonEscape(inputModel.Country) + "\"," +
                                 "\"phoneNumber\": \"" + JsonEscape(inputModel.PhoneNumber) + "\"," +
                                 "\"dob\": \"" + JsonEscape(inputModel.Dob) + "\"," +
                                 "\"longitude\": \"" + inputModel.Longitude.ToString() + "\"," +
                                 "\"latitude\": \"" + inputModel.Latitude.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/VerifyUserIdentity", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the session and the escaped email to start a password reset; the ResponseModel is
        /// passed back as received.
        /// </summary>
        public static async Task<ResponseModel> ForgotPassword(LoginCredentialsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"email\": \"" + JsonEscape(inputModel.Email) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ForgotPassword", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the user's profile view model; Data must be a JSON object, as in GetSessVars.
        /// </summary>
        public static async Task<UserProfileViewModel> GetUserProfile(SessVarsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetUserProfile", payload);
            UserProfileViewModel userProfileVM = ((JObject)responseModel.Data).ToObject<UserProfileViewModel>();
            return userProfileVM;
        }

        /// <summary>
        /// Sends the whole profile form in one body, including the old, new and confirmation
        /// passwords; every user-entered field goes through JsonEscape and the reply is returned
        /// for the caller to inspect.
        /// </summary>
        public static async Task<ResponseModel> UpdateUserProfile(UserProfileInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"displayName\": \"" + JsonEscape(inputModel.DisplayName) + "\"," +
                                 "\"oldPassword\": \"" + JsonEscape(inputModel.OldPassword) + "\"," +
                                 "\"newPassword\": \"" + JsonEscape(inputModel.NewPassword) + "\"," +
                                 "\"newPasswordConfirm\": \"" + JsonEscape(inputModel.NewPasswordConfirm) + "\"," +
                                 "\"emailAddress\": \"" + JsonEscape(inputModel.EmailAddress) + "\"," +
                                 "\"firstName\": \"" + JsonEscape(inputModel.FirstName) + "\"," +
                                 "\"lastName\": \"" + JsonEscape(inputModel.LastName) + "\"," +
                                 "\"address1\": \"" + JsonEscape(inputModel.Address1) + "\"," +
                                 "\"address2\": \"" + JsonEscape(inputModel.Address2) + "\"," +
                                 "\"city\": \"" + JsonEscape(inputModel.City) + "\"," +
                                 "\"state\": \"" + JsonEscape(inputModel.State) + "\"," +
                                 "\"zip\": \"" + JsonEscape(inputModel.ZIP) + "\"," +
                                 "\"country\": \"" + JsonEscape(inputModel.Country) + "\"," +
                                 "\"phoneNumber\": \"" + JsonEscape(inputModel.PhoneNumber) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/UpdateUserProfile", payload);
            return responseModel;
        }

        /// <summary>
        /// Starts an email-change request for the session and returns the ResponseModel unparsed.
        /// </summary>
        public static async Task<ResponseModel> CreateChangeEmailAddressRequest(SessVarsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CreateChangeEmailAddressRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Starts a phone-number change request; this payload uses the capitalized SessionID key
        /// rather than sessionID.
        /// </summary>
        public static async Task<ResponseModel> CreateChangePhoneNumberRequest(SessVarsInputModel inputModel)
        {
            string payload = "{\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CreateChangePhoneNumberRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the session to the account-closing endpoint; the outcome is read by the caller
        /// from the returned ResponseModel.
        /// </summary>
        public static async Task<ResponseModel> CloseYourAccount(SessVarsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CloseYourAccount", payload);
            return responseModel;
        }

        /// <summary>
        /// Sends a self-exclusion duration as quoted text; a DurationInMonths of 6 is sent as
        /// "durationInMonths": "6".
        /// </summary>
        public static async Task<ResponseModel> DeactivateYourAccount(SelfExclusionInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"durationInMonths\": \"" + inputModel.DurationInMonths.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/DeactivateYourAccount", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns the team summaries used for navigation; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<TeamSummaryItemForMobile>> GetUsersTeamsForNav(SessVarsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetUsersTeamsForNav", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<TeamSummaryItemForMobile>>();
        }

        /// <summary>
        /// Queries draft room entry details by league ID alone, with no session in the body; Data
        /// must be a JSON object.
        /// </summary>
        public static async Task<DraftRoomEntryVM> GetDraftRoomDoorDetails(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftRoomDoorDetails", payload);
            DraftRoomEntryVM draftRoomEntryVM = ((JObject)responseModel.Data).ToObject<DraftRoomEntryVM>();
            return draftRoomEntryVM;
        }

        /// <summary>
        /// Asks whether the user may leave the league team identified by LTUID; Data is converted
        /// into the permission view model and must be a JSON object.
        /// </summary>
        public static async Task<AllowUsersToExitLeagueViewModel> AllowUsersToExitLeague(ExitLeagueInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/AllowUsersToExitLeague", payload);
            AllowUsersToExitLeagueViewModel allowedToExitLeagueVM = ((JObject)responseModel.Data).ToObject<AllowUsersToExitLeagueViewModel>();
            return allowedToExitLeagueVM;
        }

        /// <summary>
        /// Posts the exit request and hands the whole ResponseModel to the
        /// UserExitFromLeagueViewModel constructor, so the caller gets that view model whether the
        /// call succeeded or not and no cast happens here.
        /// </summary>
        public static async Task<UserExitFromLeagueViewModel> ExitLeague(ExitLeagueInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/ExitLeague", payload);
            UserExitFromLeagueViewModel userExitFromLeagueVM = new UserExitFromLeagueViewModel(responseModel);
            return userExitFromLeagueVM;
        }

        /// <summary>
        /// Reads the current draft state by league ID; Data must be a JSON object.
        /// </summary>
        public static async Task<DraftRoomMobileVM_DraftState> GetDraftState(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftState", payload);
            DraftRoomMobileVM_DraftState draftStateVM = ((JObject)responseModel.Data).ToObject<DraftRoomMobileVM_DraftState>();
            return draftStateVM;
        }

        /// <summary>
        /// Loads full draft room details keyed by LTUID rather than by league ID; Data must be a
        /// JSON object.
        /// </summary>
        public static async Task<DraftRoomViewModelForMobile> GetDraftRoomViewModel(DraftRoomInputModel inputModel)
        {
            string payload = "{\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftRoomDetails", payload);
            DraftRoomViewModelForMobile draftRoomVM = ((JObject)responseModel.Data).ToObject<DraftRoomViewModelForMobile>();
            return draftRoomVM;
        }

        /// <summary>
        /// Reads whether the draft order has been set. Data's text is parsed with Boolean.TryParse,
        /// which ignores case and surrounding spaces, so True or true gives true and False gives
        /// false.
        /// </summary>
        public static async Task<bool> GetDraftOrderSetState(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftOrderSetState", payload);
            // The initial true never survives: TryParse always writes its out value and sets it to
            // false when parsing fails, so a Data text of 1 or yes also returns false.
            bool boolResult = true;
            Boolean.TryParse(responseModel.Data.ToString(), out boolResult);
            return boolResult;
        }

        /// <summary>
        /// Loads the draft order as seen by one team in a league; Data must be a JSON object.
        /// </summary>
        public static async Task<DraftOrderVMForDraftRoom> GetDraftOrderVMForDraftRoom(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftOrderVMForDraftRoom", payload);
            DraftOrderVMForDraftRoom draftOrderVM = ((JObject)responseModel.Data).ToObject<DraftOrderVMForDraftRoom>();
            return draftOrderVM;
        }

        /// <summary>
        /// Returns the team's draft queue by turning Data back into JSON text and deserializing
        /// that text, so an array token works here without the JArray cast the other list methods
        /// use.
        /// </summary>
        public static async Task<IEnumerable<QueuedPlayerForMobile>> GetTeamDraftQueue(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetTeamDraftQueue", payload);
            return JsonConvert.DeserializeObject<IEnumerable<QueuedPlayerForMobile>>(responseModel.Data.ToString());
        }

        /// <summary>
        /// Adds one player to the team's draft queue; PlayerID is concatenated in its default
        /// string form, while the league and team IDs go through ToString.
        /// </summary>
        public static async Task<ResponseModel> AddPlayerToDraftQueue(DraftQueuePlayerInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/AddPlayerToDraftQueue", payload);
            return responseModel;
        }

        /// <summary>
        /// Uses the same three keys as AddPlayerToDraftQueue and posts them to the removal
        /// endpoint.
        /// </summary>
        public static async Task<ResponseModel> RemovePlayerFromDraftQueue(DraftQueuePlayerInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/RemovePlayerFromDraftQueue", payload);
            return responseModel;
        }

        /// <summary>
        /// Fetches draft room chat for a league, user and team, with IncludeErrorMessages sent
        /// through ToString as quoted text; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<DraftRoomMobileVM_ChatMessage>> GetDraftRoomChatMessages(DraftRoomChatMessagesInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"includeErrorMessages\": \"" + inputModel.IncludeErrorMessages.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftRoomChatMessages", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<DraftRoomMobileVM_ChatMessage>>();
        }

        /// <summary>
        /// Returns recent draft room events for the team; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<DraftRoomMobileVM_DraftRoomEvent>> GetRecentDraftRoomEvents(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetRecentDraftRoomEvents", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<DraftRoomMobileVM_DraftRoomEvent>>();
        }

        /// <summary>
        /// Returns the team's drafted players, with ByPosition sent as text next to the league and
        /// team IDs; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<DraftRoomMobileVM_DraftedPlayer>> GetTeamRosterForDraftRoom(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"byPosition\": \"" + inputModel.ByPosition.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetTeamRosterForDraftRoom", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<DraftRoomMobileVM_DraftedPlayer>>();
        }

        /// <summary>
        /// Returns drafted counts per roster position; the body matches
        /// GetRosterPositionsDraftedByTeam, but the endpoint differs.
        /// </summary>
        public static async Task<IEnumerable<RosterPositionDrafted>> GetTeamRosterSummary(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetTeamRosterSummary", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<RosterPositionDrafted>>();
        }

        /// <summary>
        /// Returns draft picks for the room, with MaxPickNum sent as quoted text next to the league
        /// and team IDs; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<DraftPickForMobile>> GetDraftHistoryForDraftRoom(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"maxPickNum\": \"" + inputModel.MaxPickNum.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftHistoryForDraftRoom", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<DraftPickForMobile>>();
        }

        /// <summary>
        /// Lists the league's teams through the draft room endpoint, keyed by league ID alone; Data
        /// must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<Team>> GetLeagueTeams(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetLeagueTeams", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<Team>>();
        }

        /// <summary>
        /// Reads the team's auto-draft state and returns the ResponseModel unparsed, leaving the
        /// state in Data for the caller.
        /// </summary>
        public static async Task<ResponseModel> GetTeamAutoDraftState(AutoDraftStateInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetTeamAutoDraftState", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the same league and team body as GetTeamRosterSummary to a different endpoint and
        /// converts Data as a JSON array into the same item type.
        /// </summary>
        public async static Task<IEnumerable<RosterPositionDrafted>> GetRosterPositionsDraftedByTeam(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetRosterPositionsDraftedByTeam", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<RosterPositionDrafted>>();
        }

        /// <summary>
        /// Submits a draft pick with the same body shape as the queue methods; the caller reads the
        /// result from the returned model.
        /// </summary>
        public static async Task<ResponseModel> DraftPlayer(DraftQueuePlayerInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/DraftPlayer", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts a draft room chat message; only the message text goes through JsonEscape, and the
        /// three IDs are converted with ToString.
        /// </summary>
        public static async Task<ResponseModel> InsertDraftRoomChatMessage(DraftRoomChatMessagesInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"message\": \"" + JsonEscape(inputModel.Message) + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/InsertDraftRoomChatMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the roster requirements for the team's next pick; Data must be a JSON object.
        /// </summary>
        public async static Task<UpcomingDraftPickRosterRequirementsViewModel> GetUpcomingDraftPickRosterRequirementsViewModel(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetUpcomingDraftPickRosterRequirementsViewModel", payload);
            return ((JObject)responseModel.Data).ToObject<UpcomingDraftPickRosterRequirementsViewModel>();
        }

        /// <summary>
        /// Swaps two players in the team's queue; the moving and the replaced player IDs go in
        /// their default string form.
        /// </summary>
        public static async Task<ResponseModel> SwapPlayersInDraftQueue(SwapQueuedPlayersInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"movingPlayerID\": \"" + inputModel.MovingPlayerID + "\"," +
                                 "\"replacedPlayerID\": \"" + inputModel.ReplacedPlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/SwapPlayersInDraftQueue", payload);
            return responseModel;
        }

        /// <summary>
        /// Sets auto-draft for the team, sending AutoDraftState's ToString text as a quoted value;
        /// the reply is returned unparsed.
        /// </summary>
        public static async Task<ResponseModel> SetTeamAutoDraftState(AutoDraftStateInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"autoDraftState\": \"" + inputModel.AutoDraftState.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/SetTeamAutoDraftState", payload);
            return responseModel;
        }

        /// <summary>
        /// Files a draft room help request for the league and team, carrying the team name through
        /// JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> InsertDraftRoomHelpRequest(DraftRoomHelpRequestInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/InsertDraftRoomHelpRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads a player card for a player within a league; Data must be a JSON object.
        /// </summary>
        public static async Task<PlayerCardViewModelForMobile> GetPlayerCard(PlayerCardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetPlayerCard", payload);
            PlayerCardViewModelForMobile playerCardVM = ((JObject)responseModel.Data).ToObject<PlayerCardViewModelForMobile>();
            return playerCardVM;
        }

        /// <summary>
        /// Returns the watch list check as the string form of Data rather than a typed value; a
        /// null Data throws NullReferenceException from ToString.
        /// </summary>
        public async static Task<string> CheckWatchlist(CheckWatchlistInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/CheckWatchListVM", payload);
            return responseModel.Data.ToString();
        }

        /// <summary>
        /// Saves a watch list entry for one league and returns no result. Data.ToString() still
        /// runs after the call, so a null Data makes the returned task fault with
        /// NullReferenceException.
        /// </summary>
        public async static Task SaveWatchlistPLayer(CheckWatchlistInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/SaveWatchListPlayerMobileVM", payload);
            var result = responseModel.Data.ToString();
        }

        /// <summary>
        /// Saves a watch list entry across leagues with an Indicator value. The keys here start
        /// with capitals, and LeagueID and TeamID are concatenated without an explicit ToString,
        /// which produces the same text.
        /// </summary>
        public async static Task SaveWatchlistPLayerAllLeagues(SaveWatchListInputModel inputModel)
        {
            string payload = "{\"LeagueID\": \"" + inputModel.LeagueID + "\"," +
                                 "\"PlayerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"TeamID\": \"" + inputModel.TeamID + "\"," +
                                 "\"Indicator\": \"" + inputModel.Indicator + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/SaveWatchListPlayerAllLeagues", payload);
            var result = responseModel.Data.ToString();
        }

        /// <summary>
        /// Lists league categories by posting an empty body; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<CALMEDORLeagueTypeCategory>> GetLeagueCategories()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetLeagueCategories", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<CALMEDORLeagueTypeCategory>>();
        }

        /// <summary>
        /// Lists the lobby leagues in one category; the category ID and
        /// IncludeMobileLaunchLobbiesOnly are sent as quoted text with the session.
        /// </summary>
        public static async Task<IEnumerable<DraftLobbyLeague>> GetLeaguesForCategory(LeagueTypeCategoryInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"calmedorLeagueTypeCategoryID\": \"" + inputModel.CALMEDORLeagueTypeCategoryID.ToString() + "\"," +
                                 "\"includeMobileLaunchLobbiesOnly\": \"" + inputModel.IncludeMobileLaunchLobbiesOnly.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetLeaguesForCategory", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<DraftLobbyLeague>>();
        }

        /// <summary>
        /// Loads one league category, with GetLeagues sent as quoted text; Data must be a JSON
        /// object.
        /// </summary>
        public static async Task<CALMEDORLeagueTypeCategory> GetLeagueTypeCategoryVM(LeagueTypeCategoryInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"calmedorLeagueTypeCategoryID\": \"" + inputModel.CALMEDORLeagueTypeCategoryID.ToString() + "\"," +
                                 "\"getLeagues\": \"" + inputModel.GetLeagues.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetLeagueTypeCategoryVM", payload);
            CALMEDORLeagueTypeCategory lobbyLeagueTypeCategory = ((JObject)responseModel.Data).ToObject<CALMEDORLeagueTypeCategory>();
            return lobbyLeagueTypeCategory;
        }

        /// <summary>
        /// Asks for prize information for a league type and entry fee, both converted with ToString
        /// and sent as quoted text; the ResponseModel is returned as is.
        /// </summary>
        public static async Task<ResponseModel> GetPrizeInfo(PrizeInfoInputModel inputModel)
        {
            string payload = "{\"calmedorLeagueTypeID\": \"" + inputModel.CALMEDORLeagueTypeID.ToString() + "\"," +
                                 "\"entryFee\": \"" + inputModel.EntryFee.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetPrizeInfo", payload);
            return responseModel;
        }

        /// <summary>
        /// Asks for the prize icon information of one league, keyed by league ID alone.
        /// </summary>
        public static async Task<ResponseModel> GetPrizeIconInfoForLeague(PrizeInfoInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetPrizeIconInfoForLeague", payload);
            return responseModel;
        }

        /// <summary>
        /// Checks the device location for the session. Longitude and latitude are spliced in as
        /// bare JSON numbers, not strings, so each ToString result must read as a JSON number such
        /// as -73.98 for the body to parse.
        /// </summary>
        public static async Task<ResponseModel> GeolocationCheck(GeolocationCheckInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"longitude\": " + inputModel.Longitude.ToString() + "," +
                                 "\"latitude\": " + inputModel.Latitude.ToString() + "}";
            ResponseModel responseModel = await GetResponseModel("Account/GeolocationCheck", payload);
            return responseModel;
        }

        /// <summary>
        /// Requests join information for a league, using the same bare-number location fields as
        /// GeolocationCheck plus the quoted league ID.
        /// </summary>
        public static async Task<ResponseModel> GetJoinLeagueRequestInfo(JoinLeagueRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"longitude\": " + inputModel.Longitude.ToString() + "," +
                                 "\"latitude\": " + inputModel.Latitude.ToString() + "}";
            ResponseModel responseModel = await GetResponseModel("Account/GetJoinLeagueRequestInfo", payload);
            return responseModel;
        }

        /// <summary>
        /// Validates a promo code for a league purchase, also sending any other code already on the
        /// purchase; both codes are escaped and Data must be a JSON object.
        /// </summary>
        public static async Task<PromoCodeValidationResponse> ValidatePromoCode(PromoCodeValidationInputModel inputModel)
        {
         string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"promoCode\": \"" + JsonEscape(inputModel.PromoCode) + "\"," +
                                 "\"otherPromoCodeOnPurchase\": \"" + JsonEscape(inputModel.OtherPromoCodeOnPurchase) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ValidatePromoCode", payload);
            PromoCodeValidationResponse promoCodeVM = ((JObject)responseModel.Data).ToObject<PromoCodeValidationResponse>();
            return promoCodeVM;
        }

        /// <summary>
        /// Validates a promo code against a dynasty team purchase request instead of a plain league
        /// entry; Data must be a JSON object.
        /// </summary>
        public static async Task<PromoCodeValidationResponse> ValidatePromoCodeForDynastyOrphanPurchase(PromoCodeValidationInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"promoCode\": \"" + JsonEscape(inputModel.PromoCode) + "\"," +
                                 "\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ValidatePromoCodeForDynastyOrphanPurchase", payload);
            PromoCodeValidationResponse promoCodeVM = ((JObject)responseModel.Data).ToObject<PromoCodeValidationResponse>();
            return promoCodeVM;
        }

        /// <summary>
        /// Sends the join request with team name, co-manager details and payment choices.
        /// PurchaseTotal is the one unquoted value, a bare JSON number, while flags such as
        /// CoManager and DepositPaymentOnly pass through ToString into quoted text.
        /// </summary>
        public static async Task<ResponseModel> JoinLeague(JoinLeagueInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"," +
                                 "\"coManager\": \"" + inputModel.CoManager.ToString() + "\"," +
                                 "\"coManagerName\": \"" + JsonEscape(inputModel.CoManagerName) + "\"," +
                                 "\"coManagerEmail\": \"" + JsonEscape(inputModel.CoManagerEmail) + "\"," +
                                 "\"coManagerAtVegasDraft\": \"" + inputModel.CoManagerAtVegasDraft.ToString() + "\"," +
                                 "\"depositPaymentOnly\": \"" + inputModel.DepositPaymentOnly.ToString() + "\"," +
                                 "\"purchaseTotal\": " + inputModel.PurchaseTotal.ToString() + "," +
                                 "\"manualPromoCodeApplied\": \"" + JsonEscape(inputModel.ManualPromoCodeApplied) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/JoinLeague", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns open-spot counts for upcoming leagues by posting an empty body; Data must be a
        /// JSON array.
        /// </summary>
        public static async Task<IEnumerable<LeagueOpenSpots>> GetOpenSpotsSummaryForUpcomingLeagues()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetOpenSpotsSummaryForUpcomingLeagues", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<LeagueOpenSpots>>();
        }

        /// <summary>
        /// Posts the session to read the account balance; the balance stays in the returned model
        /// for the caller to extract.
        /// </summary>
        public static async Task<ResponseModel> GetUserAccountBalance(AddFundsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}"; 
            ResponseModel responseModel = await GetResponseModel("Account/GetUserAccountBalance", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads deposit settings, converting Data only when the server's Status is true. When
        /// Status is false a default AddFundsSettings is returned instead, so no cast runs on a
        /// refused reply.
        /// </summary>
        public static async Task<AddFundsSettings> GetAddFundsSettings(AddFundsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"longitude\": " + inputModel.Longitude.ToString() + "," +
                                 "\"latitude\": " + inputModel.Latitude.ToString() + "}";
            ResponseModel responseModel = await GetResponseModel("Account/GetAddFundsSettings", payload);
            AddFundsSettings addFundsSettings = new AddFundsSettings();
            if (responseModel.Status)
            {
                addFundsSettings = ((JObject)responseModel.Data).ToObject<AddFundsSettings>();
            }
            // Copied after the branch so Msg, Status and ResultCode reflect the reply whether or
            // not Data was converted.
            addFundsSettings.Msg = responseModel.Message;
            addFundsSettings.Status = responseModel.Status;
            addFundsSettings.ResultCode = responseModel.ResultCode;
            return addFundsSettings;
        }

        /// <summary>
        /// Sends card, billing and deposit details in one body; all card and billing text goes
        /// through JsonEscape, and the location again goes as bare numbers.
        /// </summary>
        public static async Task<ResponseModel> AddFunds(AddFundsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"depositAmount\": \"" + JsonEscape(inputModel.DepositAmount) + "\"," +
                                 "\"ccNameOnCard\": \"" + JsonEscape(inputModel.CCNameOnCard) + "\"," +
                                 "\"ccType\": \"" + JsonEscape(inputModel.CCType) + "\"," +
                                 "\"ccNumber\": \"" + JsonEscape(inputModel.CCNumber) + "\"," +
                                 "\"ccExpiryMonth\": \"" + JsonEscape(inputModel.CCExpiryMonth) + "\"," +
                                 "\"ccExpiryYear\": \"" + JsonEscape(inputModel.CCExpiryYear) + "\"," +
                                 "\"billingAddress\": \"" + JsonEscape(inputModel.BillingAddress) + "\"," +
                                 "\"billingCity\": \"" + JsonEscape(inputModel.BillingCity) + "\"," +
                                 "\"billingStateProv\": \"" + JsonEscape(inputModel.BillingStateProv) + "\"," +
                                 "\"billingZIP\": \"" + JsonEscape(inputModel.BillingZIP) + "\"," +
                                 "\"billingCountry\": \"" + JsonEscape(inputModel.BillingCountry) + "\"," +
                                 "\"longitude\": " + inputModel.Longitude.ToString() + "," +
                                 "\"latitude\": " + inputModel.Latitude.ToString() + "," +
                                 "\"depositState\": \"" + JsonEscape(inputModel.DepositState) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/AddFunds", payload);
            return responseModel;
        }

        /// <summary>
        /// Validates a deposit with the same Status-gated conversion as GetAddFundsSettings. Here
        /// the deposit location and amount are quoted strings, unlike the bare numbers AddFunds
        /// sends.
        /// </summary>
        public static async Task<ValidateDeposit> ValidateDeposit(ValidateDepositInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"depositLocationLatitude\": \"" + inputModel.DepositLocationLatitude.ToString() + "\"," +
                                 "\"depositLocationLongitude\": \"" + inputModel.DepositLocationLongitude.ToString() + "\"," +
                                 "\"depositAmount\": \"" + inputModel.DepositAmount.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ValidateDeposit", payload);
            ValidateDeposit validateDeposit = new ValidateDeposit();
            if (responseModel.Status)
            {
                 validateDeposit = ((JObject)responseModel.Data).ToObject<ValidateDeposit>();
            }
            // Set on both paths, so a refused validation still reaches the caller with the
            // server's Status, Message and ResultCode on a default ValidateDeposit.
            validateDeposit.Status = responseModel.Status;
            validateDeposit.Message = responseModel.Message;
            validateDeposit.ResultCode = responseModel.ResultCode;
            return validateDeposit;
        }

        /// <summary>
        /// Submits an exception form whose elements arrive already serialized; that text goes
        /// through JsonEscape, so it is nested as one JSON string value rather than as an object.
        /// </summary>
        public static async Task<ResponseModel> SubmitExceptionForm(SubmitExceptionFormInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"exceptionFormID\": \"" + inputModel.ExceptionFormID.ToString() + "\"," +
                                 "\"formElementsSerialized\": \"" + JsonEscape(inputModel.FormElementsSerialized) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/SubmitExceptionForm", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the withdrawal form view model; Data must be a JSON object.
        /// </summary>
        public static async Task<WithdrawalRequestViewModel> GetWithdrawalRequestVM(WithdrawalRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetWithdrawalRequestVM", payload);
            WithdrawalRequestViewModel withdrawalRequestVM = ((JObject)responseModel.Data).ToObject<WithdrawalRequestViewModel>();
            return withdrawalRequestVM;
        }

        /// <summary>
        /// Sends a withdrawal with amount, type, bank numbers and mailing address; Amount and
        /// WithdrawalType go through ToString, and the other text fields through JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> SubmitWithdrawalRequest(WithdrawalRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"amount\": \"" + inputModel.Amount.ToString() + "\"," +
                                 "\"withdrawalType\": \"" + inputModel.WithdrawalType.ToString() + "\"," +
                                 "\"accountNumber\": \"" + JsonEscape(inputModel.AccountNumber) + "\"," +
                                 "\"routingNumber\": \"" + JsonEscape(inputModel.RoutingNumber) + "\"," +
                                 "\"address1\": \"" + JsonEscape(inputModel.Address1) + "\"," +
                                 "\"address2\": \"" + JsonEscape(inputModel.Address2) + "\"," +
                                 "\"city\": \"" + JsonEscape(inputModel.City) + "\"," +
                                 "\"state\": \"" + JsonEscape(inputModel.State) + "\"," +
                                 "\"zip\": \"" + JsonEscape(inputModel.Zip) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/SubmitWithdrawalRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the session to ask about unclaimed prizes; the answer is left in the returned
        /// model.
        /// </summary>
        public static async Task<ResponseModel> CheckIfUserHasUnclaimedPrizes(SessVarsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CheckIfUserHasUnclaimedPrizes", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the prize options view model; Data must be a JSON object.
        /// </summary>
        public static async Task<PrizeConfirmationVM> GetUserPrizeOptionsVM(UserPrizeOptionsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetUserPrizeOptionsVM", payload);
            PrizeConfirmationVM prizeConfirmationVM = ((JObject)responseModel.Data).ToObject<PrizeConfirmationVM>();
            return prizeConfirmationVM;
        }

        /// <summary>
        /// Sends the chosen prizes as the PrizeSelections text exactly as given, between quotes.
        /// </summary>
        public static async Task<ResponseModel> RedeemPrizes(RedeemPrizesInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"prizeSelections\": \"" + inputModel.PrizeSelections + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/RedeemPrizes", payload);
            return responseModel;
        }

        /// <summary>
        /// Fetches dynasty renewal status and returns the ResponseModel without converting Data.
        /// </summary>
        public static async Task<ResponseModel> GetDynastyTeamRenewalStatusVM(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyTeamRenewalStatusVM", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the dynasty renewal view model; Data must be a JSON object.
        /// </summary>
        public static async Task<DynastyRenewalViewModel> GetDynastyTeamRenewalVM(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyTeamRenewalVM", payload);
            DynastyRenewalViewModel renewalMobileViewModel = ((JObject)responseModel.Data).ToObject<DynastyRenewalViewModel>();
            return renewalMobileViewModel;
        }


        /// <summary>
        /// Renews a dynasty team, sending league, team, escaped team name, credit transaction ID
        /// and net entry fee, every value as quoted text.
        /// </summary>
        public static async Task<ResponseModel> RenewDynastyTeam(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"," +
                                 "\"creditTranID\": \"" + inputModel.CreditTranID.ToString() + "\"," +
                                 "\"netEntryFee\": \"" + inputModel.NetEntryFee.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/RenewDynastyTeam", payload);
            return responseModel;
        }

        /// <summary>
        /// Lists a dynasty team for sale at SalePrice through the DynastyForSale controller rather
        /// than the Team controller.
        /// </summary>
        public static async Task<ResponseModel> OrphanDynastyTeam(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"salePrice\": \"" + inputModel.SalePrice.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DynastyForSale/OrphanDynastyTeam", payload);
            return responseModel;
        }

        /// <summary>
        /// Reverses a for-sale listing, identified by its DynastyTeamForSaleID.
        /// </summary>
        public static async Task<ResponseModel> UnorphanDynastyTeam(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"dynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DynastyForSale/UnorphanDynastyTeam", payload);
            return responseModel;
        }

        /// <summary>
        /// Requests a renewal extension for one league team through the DynastyForSale controller.
        /// </summary>
        public static async Task<ResponseModel> RequestRenewalExtensionForDynastyTeam(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DynastyForSale/RequestRenewalExtensionForDynastyTeam", payload);
            return responseModel;
        }

        /// <summary>
        /// Changes the price of an existing for-sale listing, identified by its
        /// DynastyTeamForSaleID.
        /// </summary>
        public static async Task<ResponseModel> UpdateDynastyTeamForSalePrice(DynastyRenewalsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"dynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"," +
                                 "\"salePrice\": \"" + inputModel.SalePrice.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DynastyForSale/UpdateDynastyTeamForSalePrice", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the dynasty marketplace view for a user; the filter lists and the search player ID
        /// go in as given text, and Data must be a JSON object.
        /// </summary>
        public static async Task<DynastyForSaleMobileVM> GetDynastyForSaleVM(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"showWatchlistedTeamsOnly\": \"" + inputModel.ShowWatchlistedTeamsOnly.ToString() + "\"," +
                                 "\"getRosteredPlayerPool\": \"" + inputModel.GetRosteredPlayerPool.ToString() + "\"," +
                                 "\"searchPlayerID\": \"" + inputModel.SearchPlayerID + "\"," +
                                 "\"leagueTypeFilters\": \"" + inputModel.LeagueTypeFilters + "\"," +
                                 "\"entryFeeFilters\": \"" + inputModel.EntryFeeFilters + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyForSaleVM", payload);
            DynastyForSaleMobileVM dynastyForSaleMobileVM = ((JObject)responseModel.Data).ToObject<DynastyForSaleMobileVM>();
            return dynastyForSaleMobileVM;
        }

        /// <summary>
        /// Adds a for-sale team to the user's watch list; both keys are capitalized here.
        /// </summary>
        public async static Task<ResponseModel> DynastyForSaleAddTeamToWatchlist(DynastyWatchListInputModel inputModel)
        {
            string payload = "{\"SiteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"DynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/DynastyForSaleAddTeamToWatchlist", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the same body as DynastyForSaleAddTeamToWatchlist to the removal endpoint.
        /// </summary>
        public async static Task<ResponseModel> DynastyForSaleRemoveTeamFromWatchlist(DynastyWatchListInputModel inputModel)
        {
            string payload = "{\"SiteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"DynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/DynastyForSaleRemoveTeamFromWatchlist", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns the IDs on the user's dynasty watch list; every array element must convert to
        /// int, or ToObject throws.
        /// </summary>
        public async static Task<List<int>> GetDynastyWatchlist(DynastyWatchListInputModel inputModel)
        {
            string payload = "{\"SiteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyWatchlist", payload);
            List<int> watchlist = ((JArray)responseModel.Data).ToObject<List<int>>();
            return watchlist;
        }

        /// <summary>
        /// Loads the details of one for-sale team for the viewing user; Data must be a JSON object.
        /// </summary>
        public static async Task<DynastyTeamForSaleInfoVM> GetDynastyTeamForSaleInfoVM(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"dynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyTeamForSaleInfoVM", payload);
            DynastyTeamForSaleInfoVM dynastyTeamForSaleInfoVM = ((JObject)responseModel.Data).ToObject<DynastyTeamForSaleInfoVM>();
            return dynastyTeamForSaleInfoVM;
        }

        /// <summary>
        /// Opens a purchase request for a for-sale team; the later purchase calls in this class
        /// identify the request by DynastyTeamForSalePurchaseRequestID.
        /// </summary>
        public static async Task<ResponseModel> CreateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSaleID\": \"" + inputModel.DynastyTeamForSaleID.ToString() + "\"," +
                                 "\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/CreateDynastyTeamForSalePurchaseRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Validates a purchase request given only its ID.
        /// </summary>
        public static async Task<ResponseModel> ValidateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/ValidateDynastyTeamForSalePurchaseRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads a purchase request's details; Data must be a JSON object.
        /// </summary>
        public static async Task<DynastyTeamForSalePurchaseRequest> GetDynastyTeamForSalePurchaseRequestDetails(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetDynastyTeamForSalePurchaseRequestDetails", payload);
            DynastyTeamForSalePurchaseRequest dynastyTeamForSalePurchaseRequestDetails = ((JObject)responseModel.Data).ToObject<DynastyTeamForSalePurchaseRequest>();
            return dynastyTeamForSalePurchaseRequestDetails;
        }

        /// <summary>
        /// Applies a promo code, through JsonEscape, to a dynasty purchase request, also sending
        /// the user and league IDs.
        /// </summary>
        public static async Task<ResponseModel> ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"," +
                                 "\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"promoCode\": \"" + JsonEscape(inputModel.PromoCode) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Removes the promo code and converts Data into the updated purchase request, so Data must
        /// be a JSON object.
        /// </summary>
        public static async Task<DynastyTeamForSalePurchaseRequest> RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest", payload);
            DynastyTeamForSalePurchaseRequest request = ((JObject)responseModel.Data).ToObject<DynastyTeamForSalePurchaseRequest>();
            return request;
        }


        /// <summary>
        /// Cancels a pending dynasty purchase, identified by its request ID.
        /// </summary>
        public static async Task<ResponseModel> UserCancelsDynastyTeamForSalePendingPurchase(DynastyForSaleInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/UserCancelsDynastyTeamForSalePendingPurchase", payload);
            return responseModel;
        }

        /// <summary>
        /// Completes the purchase with the team name chosen for the acquired team, passed through
        /// JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> CompleteDynastyTeamForSalePurchaseRequest(DynastyTeamSalePurchaseInputModel inputModel)
        {
            string payload = "{\"dynastyTeamForSalePurchaseRequestID\": \"" + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"}"; 
            ResponseModel responseModel = await GetResponseModel("Team/CompleteDynastyTeamForSalePurchaseRequest", payload);
            return responseModel;
        }

        /// <summary>
        /// Sends the same session, email and password body as Login to the pre-MFA login endpoint
        /// and returns the reply unparsed.
        /// </summary>
        public static async Task<ResponseModel> LoginPreMFA(LoginCredentialsInputModel inputModel)
        {

            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," + "\"email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"password\": \"" + JsonEscape(inputModel.Password) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/LoginPreMFA", payload);
            return responseModel;
        }
        /// <summary>
        /// Posts email and session with capitalized keys to the MFA check endpoint; the result
        /// stays in the returned model.
        /// </summary>
        public static async Task<ResponseModel> CheckUserMFA(MFAInputModel inputModel)
        {

            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CheckUserMFA", payload);
            return responseModel;
            
        }

        /// <summary>
        /// Asks for the MFA code to be sent again and returns the reply's ResultCode converted with
        /// Convert.ToInt32, not its Data.
        /// </summary>
        public static async Task<int> ResendMFA(MFAInputModel inputModel)
        {
            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ResendMFA", payload);
            var data = responseModel.ResultCode;
            int resultValue = Convert.ToInt32(data);
            return resultValue;

        }

        /// <summary>
        /// Asks for a new MFA code; the body is identical to ResendMFA, but the whole ResponseModel
        /// is returned.
        /// </summary>
        public static async Task<ResponseModel> CreateMFACode(MFAInputModel inputModel)
        {
            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CreateMFACode", payload);
            return responseModel;
        }


        /// <summary>
        /// Returns the user's current phone as the string form of Data; Convert.ToString gives an
        /// empty string for a null Data instead of throwing.
        /// </summary>
        public static async Task<string> GetUsersCurrentPhone(MFAInputModel inputModel)
        {
            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetUsersCurrentPhone", payload);
            var data = responseModel.Data;
            string phoneFormat = Convert.ToString(data);
            return phoneFormat;

        }

        /// <summary>
        /// Checks the entered MFA code and returns Data as an int. Convert.ToInt32 gives 0 for a
        /// null Data and converts a numeric JSON value such as 1; an object or array in Data cannot
        /// be converted and throws InvalidCastException.
        /// </summary>
        public static async Task<int> ValidateMFACode(MFAInputModel inputModel)
        {
            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"," + "\"MFACode\": \"" + JsonEscape(inputModel.MFACode) + "\"," + "\"SessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/ValidateMFACode", payload);
            var data = responseModel.Data;
            int resultValue = Convert.ToInt32(data);
            return resultValue;
        }

        /// <summary>
        /// Checks the MFA login page state by the escaped email alone, with no session in the body.
        /// </summary>
        public static async Task<ResponseModel> CheckMFALoginPage(MFAInputModel inputModel)
        {
            string payload = "{\"Email\": \"" + JsonEscape(inputModel.Email) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CheckMFALoginPage", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads league details for the LTUID team; Data must be a JSON object.
        /// </summary>
        public static async Task<LeagueDetailsVMForMobile> GetLeagueDetailsVMForMobile(LeagueDetailsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeagueDetailsVMForMobile", payload);
            LeagueDetailsVMForMobile lDetailsVM = ((JObject)responseModel.Data).ToObject<LeagueDetailsVMForMobile>();
            return lDetailsVM;
        }

        /// <summary>
        /// Loads a team's lineup for one week; NFLWeek and SuperflexLeague go through ToString with
        /// the IDs, and Data must be a JSON object.
        /// </summary>
        public static async Task<LineupViewModelForMobile> GetTeamLineup(TeamRosterInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"nflWeek\": \"" + inputModel.NFLWeek.ToString() + "\"," +
                                 "\"superflexLeague\": \"" + inputModel.SuperflexLeague.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamLineup", payload);
            LineupViewModelForMobile lineupVM = ((JObject)responseModel.Data).ToObject<LineupViewModelForMobile>();
            return lineupVM;
        }

        /// <summary>
        /// Loads the swap options for one player in the week's lineup, using the GetTeamLineup body
        /// plus the player ID.
        /// </summary>
        public static async Task<LineupSwapViewModelForMobile> GetTeamLineupSwapActions(TeamRosterSwapInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"nflWeek\": \"" + inputModel.NFLWeek.ToString() + "\"," +
                                 "\"superflexLeague\": \"" + inputModel.SuperflexLeague.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamLineupSwapActions", payload);
            LineupSwapViewModelForMobile lineupSwapVM = ((JObject)responseModel.Data).ToObject<LineupSwapViewModelForMobile>();
            return lineupSwapVM;
        }

        /// <summary>
        /// Applies one lineup action; ActionType and ActionPlayerIsStarter go through ToString, the
        /// target slot label and swap partner ID go in as given, and the reply is returned
        /// unparsed.
        /// </summary>
        public static async Task<ResponseModel> ExecuteLineupAction(LineupActionInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"actionType\": \"" + inputModel.ActionType.ToString() + "\"," +
                                 "\"actionPlayerIsStarter\": \"" + inputModel.ActionPlayerIsStarter.ToString() + "\"," +
                                 "\"targetSlotLabel\": \"" + inputModel.TargetSlotLabel + "\"," +
                                 "\"playerIDSwappingWith\": \"" + inputModel.PlayerIDSwappingWith + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/ExecuteLineupAction", payload);
            return responseModel;
        }

        /// <summary>
        /// Terminates a player on the team identified by LTUID and returns the reply unparsed.
        /// </summary>
        public static async Task<ResponseModel> TerminatePlayer(TerminatePlayerInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"terminatingPlayerID\": \"" + inputModel.TerminatingPlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/TerminatePlayer", payload);
            return responseModel;
        }

        /// <summary>
        /// Drops a player from the LTUID team; the caller reads the result from the returned model.
        /// </summary>
        public static async Task<ResponseModel> DropPlayer(DropPlayerInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/DropPlayer", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads a team's roster for one week for the leaderboard; Data must be a JSON object.
        /// </summary>
        public static async Task<TeamRosterPopupVM> GetTeamRosterForCALMEDORLeaderboard(TeamRosterInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"nflWeek\": \"" + inputModel.NFLWeek.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamRosterForCALMEDORLeaderboard", payload);
            TeamRosterPopupVM teamRosterPopup = ((JObject)responseModel.Data).ToObject<TeamRosterPopupVM>();
            return teamRosterPopup;
        }

        /// <summary>
        /// Loads the FAAB state for one league team; Data must be a JSON object.
        /// </summary>
        public static async Task<FAABStateForLeagueTeam> GetFAABStateForLeagueTeam(FAABStateInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFAABStateForLeagueTeam", payload);
            FAABStateForLeagueTeam faabState = ((JObject)responseModel.Data).ToObject<FAABStateForLeagueTeam>();
            return faabState;
        }

        /// <summary>
        /// Loads the confirmation view for deleting a bid group; Data must be a JSON object.
        /// </summary>
        public static async Task<DeleteBidGroupVM> GetDeleteBidGroupVM(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetDeleteBidGroupVM", payload);
            DeleteBidGroupVM deleteBidGroupVM = ((JObject)responseModel.Data).ToObject<DeleteBidGroupVM>();
            return deleteBidGroupVM;
        }

        /// <summary>
        /// Deletes a bid group within the LTUID team.
        /// </summary>
        public static async Task<ResponseModel> DeleteBidGroup(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/DeleteBidGroup", payload);
            return responseModel;
        }

        /// <summary>
        /// Deletes a global bid group, identified by BidGroupID without an LTUID.
        /// </summary>
        public static async Task<ResponseModel> DeleteGlobalBidGroup(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/DeleteGlobalBidGroup", payload);
            return responseModel;
        }

        /// <summary>
        /// Fetches one page of free agents. The position and team filters, sort column and sort
        /// order go in as given, only the search text goes through JsonEscape, and PageNumber and
        /// BidGroupID are quoted text.
        /// </summary>
        public static async Task<FAABFreeAgentsPageForMobile> GetFreeAgentsPage(FAABFAPageInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"positionListFilter\": \"" + inputModel.PositionListFilterSerialized + "\"," +
                                 "\"nflTeamFilter\": \"" + inputModel.NFLTeamFilter + "\"," +
                                 "\"searchText\": \"" + JsonEscape(inputModel.SearchText) + "\"," +
                                 "\"sortColumn\": \"" + inputModel.SortColumn + "\"," +
                                 "\"sortOrder\": \"" + inputModel.SortOrder + "\"," +
                                 "\"pageNumber\": \"" + inputModel.PageNumber.ToString() + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFreeAgentsPage", payload);
            FAABFreeAgentsPageForMobile freeAgentsPageForMobile = ((JObject)responseModel.Data).ToObject<FAABFreeAgentsPageForMobile>();
            return freeAgentsPageForMobile;
        }

        /// <summary>
        /// Saves a bid group's requested and dropped players, each list sent as one given string.
        /// </summary>
        public static async Task<ResponseModel> SaveBidGroup(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"," +
                                 "\"requestedPlayers\": \"" + inputModel.RequestedPlayers + "\"," +
                                 "\"dropPlayers\": \"" + inputModel.DropPlayers + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SaveBidGroup", payload);
            return responseModel;
        }

        /// <summary>
        /// Lists the team's bid groups for the week in NFLWeek; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<BidGroup>> GetBidGroupsForTeam(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"nflWeek\": \"" + inputModel.NFLWeek.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetBidGroupsForTeam", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<BidGroup>>();
        }

        /// <summary>
        /// Loads FAAB results for the team and week; Data must be a JSON object.
        /// </summary>
        public static async Task<FAABResultsVM> GetFAABResultsVM(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"nflWeek\": \"" + inputModel.NFLWeek.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFAABResultsVM", payload);
            FAABResultsVM faabResultsVM = ((JObject)responseModel.Data).ToObject<FAABResultsVM>();
            return faabResultsVM;
        }

        /// <summary>
        /// Lists the players in one bid group; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<BidGroupPlayer>> GetBidGroupPlayerDetails(FAABBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"bidGroupID\": \"" + inputModel.BidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetBidGroupPlayerDetails", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<BidGroupPlayer>>();
        }

        /// <summary>
        /// Lists the FAAB balances of the league's teams; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<TeamFAABInfo>> GetFAABBalancesForLeagueTeams(FAABStateInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFAABBalancesForLeagueTeams", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<TeamFAABInfo>>();
        }

        /// <summary>
        /// Loads the scoreboard for a league week as seen by one team; Data must be a JSON object.
        /// </summary>
        public static async Task<ScoreboardVM> GetScoreboardVM(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetScoreboardVM", payload);
            ScoreboardVM scoreboardVM = ((JObject)responseModel.Data).ToObject<ScoreboardVM>();
            return scoreboardVM;
        }

        /// <summary>
        /// Posts the same league, week and team body as GetScoreboardVM to the matchup scoreboard
        /// endpoint and converts Data into the mobile matchup model.
        /// </summary>
        public static async Task<MatchupScoreboardViewModelForMobile> GetMatchupScoreboardVM(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetMatchupScoreboard", payload);
            MatchupScoreboardViewModelForMobile matchupScoreboardVM = ((JObject)responseModel.Data).ToObject<MatchupScoreboardViewModelForMobile>();
            return matchupScoreboardVM;
        }

        /// <summary>
        /// Converts the weekly challenge scoreboard into the same model as GetMatchupScoreboardVM,
        /// but keys the request by session, LTUID and viewing team instead of league ID.
        /// </summary>
        public static async Task<MatchupScoreboardViewModelForMobile> GetWeeklyChallengeTeamScoreboardVM(WeeklyChallengeScoreboardInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"viewingTeamID\": \"" + inputModel.ViewingTeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetWeeklyChallengeTeamScoreboardVM", payload);
            MatchupScoreboardViewModelForMobile matchupScoreboardVM = ((JObject)responseModel.Data).ToObject<MatchupScoreboardViewModelForMobile>();
            return matchupScoreboardVM;
        }

        /// <summary>
        /// Lists matchup scores for the week; GetAllMatchups and GetAllTeamScores send the
        /// identical body and convert into the same item type, each from its own endpoint.
        /// </summary>
        public async static Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchupScores(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetAllMatchupScores", payload);
            IEnumerable<MatchupScoreSummaryForMobile> matchupScores = ((JArray)responseModel.Data).ToObject<IEnumerable<MatchupScoreSummaryForMobile>>();
            return matchupScores;
        }

        /// <summary>
        /// Same body and item type as GetAllMatchupScores, posted to Team/GetAllMatchups; Data must
        /// be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchups(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetAllMatchups", payload);
            IEnumerable<MatchupScoreSummaryForMobile> matchupScores = ((JArray)responseModel.Data).ToObject<IEnumerable<MatchupScoreSummaryForMobile>>();
            return matchupScores;
        }

        /// <summary>
        /// Same body and item type as GetAllMatchupScores, posted to Team/GetAllTeamScores; Data
        /// must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllTeamScores(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetAllTeamScores", payload);
            IEnumerable<MatchupScoreSummaryForMobile> matchupScores = ((JArray)responseModel.Data).ToObject<IEnumerable<MatchupScoreSummaryForMobile>>();
            return matchupScores;
        }

        /// <summary>
        /// Loads the team's scoreboard status for the week; Data must be a JSON object.
        /// </summary>
        public static async Task<TeamScoreboardStatusVM> GetTeamScoreboardStatusForWeek(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamScoreboardStatusForWeek", payload);
            TeamScoreboardStatusVM statusVM = ((JObject)responseModel.Data).ToObject<TeamScoreboardStatusVM>();
            return statusVM;
        }

        /// <summary>
        /// Loads the contest leaderboard shown with the scoreboard; Data must be a JSON object.
        /// </summary>
        public static async Task<LeaderboardForScoreboardVM> GetContestLeaderboardForScoreboardVM(MatchupScoreboardInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"weekNum\": \"" + inputModel.WeekNum.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetContestLeaderboardForScoreboardVM", payload);
            LeaderboardForScoreboardVM leaderboardsVM = ((JObject)responseModel.Data).ToObject<LeaderboardForScoreboardVM>();
            return leaderboardsVM;
        }

        /// <summary>
        /// Lists trade offers for the LTUID team; two flags go through ToString to select processed
        /// offers and active trades, and Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<TradeOfferViewModelForMobile>> GetActiveTradeOffersForTeam(TradeOffersInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"includeTradeProcessedOffers\": \"" + inputModel.IncludeTradeProcessedOffers.ToString() + "\"," +
                                 "\"includeActiveTrades\": \"" + inputModel.IncludeActiveTrades.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/GetActiveTradeOffersForTeam", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<TradeOfferViewModelForMobile>>();
        }

        /// <summary>
        /// Accepts a trade offer through GetTradeResponseModel. For result codes 4, 5 and 6, Data
        /// holds either a team ID or a roster validation object: a team ID is compared with
        /// usersTeamID, and an object is converted into RosterValidationInfo. Other codes return
        /// the model untouched.
        /// </summary>
        public async static Task<TradeResponseModel> AcceptTradeOffer2021(CreateTradeOfferInputModel inputModel, int usersTeamID)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"tradeOfferID\": \"" + inputModel.TradeOfferID.ToString() + "\"," +
                                 "\"tradeMessage\": \"" + JsonEscape(inputModel.TradeMessage.ToString()) + "\"}";
            // Goes through the trade-specific path, which sets no completion flag, so the
            // ResultCode checks below are the only inspection of the reply.
            TradeResponseModel responseModel = await GetTradeResponseModel("Trade/AcceptTradeOffer2021", payload);

            //Send back and display roster validation issue.
            if (responseModel.ResultCode == 4 || responseModel.ResultCode == 5 || responseModel.ResultCode == 6)
            {
                //Check they are a part of the trade
                bool continueOn = true;
                try
                {
                    int usersTeamIDFromValidation = 0;
                    // A numeric Data text parses as a team ID, while an object's JSON text fails
                    // TryParse and leaves continueOn true so it is converted below. With
                    // usersTeamID 37, Data 152 gives ResultCode 99 and no RosterValidationInfo;
                    // Data 37 or 0 keeps the original code.
                    if (int.TryParse(responseModel.Data.ToString(), out usersTeamIDFromValidation))
                    {
                        // A team ID of 0, or one equal to the user's team, means the roster
                        // problem belongs to this user; the result code is kept as it is.
                        if (usersTeamIDFromValidation == 0 || usersTeamIDFromValidation == usersTeamID)
                        {
                            continueOn = false;
                        }
                        else
                        {
                            // Cleared in this branch too, so any numeric Data skips the object
                            // conversion below.
                            continueOn = false;
                            // Replaces the 4, 5 or 6, so a caller testing for those codes no
                            // longer treats this reply as a roster validation result.
                            responseModel.ResultCode = 99;
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                if (continueOn)
                {
                    // Reached for object replies. If Data is some other plain value, the cast
                    // throws here, outside the try block.
                    TradeRosterValidationResult result = ((JObject)responseModel.Data).ToObject<TradeRosterValidationResult>();
                    // Set only in the object case; the numeric team ID paths return without
                    // RosterValidationInfo.
                    responseModel.RosterValidationInfo = result;
                }
            }

            return responseModel;
        }

        /// <summary>
        /// Rejects an offer by league, team and offer ID, with the trade message passed through
        /// JsonEscape.
        /// </summary>
        public async static Task<ResponseModel> RejectTradeOffer(TradeActionInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"tradeOfferID\": \"" + inputModel.TradeOfferID.ToString() + "\"," +
                                 "\"tradeMessage\": \"" + JsonEscape(inputModel.TradeMessage) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/RejectTradeOffer", payload);
            return responseModel;
        }

        /// <summary>
        /// Withdraws an offer the team made, sending league, team and offer ID with no message
        /// field.
        /// </summary>
        public async static Task<ResponseModel> WithdrawTradeOffer(TradeActionInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"tradeOfferID\": \"" + inputModel.TradeOfferID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/WithdrawTradeOffer", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the initiating team's side of a new trade; Data must be a JSON object.
        /// </summary>
        public async static Task<NewTradeViewModelForMobile> GetInitiatingTeamInfoForNewTrade(NewTradeInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"initiatingTeamID\": \"" + inputModel.InitiatingTeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/GetInitiatingTeamInfoForNewTrade", payload);
            NewTradeViewModelForMobile newTradeVM = ((JObject)responseModel.Data).ToObject<NewTradeViewModelForMobile>();
            return newTradeVM;
        }

        /// <summary>
        /// Loads the other team's side of a new trade; Data must be a JSON object.
        /// </summary>
        public async static Task<TradeTeamViewModelForMobile> GetOtherTeamInfoForNewTrade(NewTradeInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"otherTeamID\": \"" + inputModel.OtherTeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/GetOtherTeamInfoForNewTrade", payload);
            TradeTeamViewModelForMobile tradeTeamVM = ((JObject)responseModel.Data).ToObject<TradeTeamViewModelForMobile>();
            return tradeTeamVM;
        }

        /// <summary>
        /// Creates and offers a trade in one call: createOnly is written as a bare JSON false, and
        /// the player and pick lists pass through Utilities.NullToString as given text. For codes
        /// 4, 5 and 6, Data is converted straight into RosterValidationInfo, without the team ID
        /// check AcceptTradeOffer2021 makes.
        /// </summary>
        public async static Task<TradeResponseModel> CreateAndOfferTrade2021(NewTradeInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"createOnly\": false," +
                                 "\"otherTeamID\": \"" + inputModel.OtherTeamID.ToString() + "\"," +
                                 "\"tradeMessage\": \"" + JsonEscape(Utilities.NullToString(inputModel.TradeMessage)) + "\"," +
                                 "\"playersOfferedByInitiatingTeam\": \"" + Utilities.NullToString(inputModel.PlayersOfferedByInitiatingTeam) + "\"," +
                                 "\"playersRequestedByInitiatingTeam\": \"" + Utilities.NullToString(inputModel.PlayersRequestedByInitiatingTeam) + "\"," +
                                 "\"playersDroppedByInitiatingTeam\": \"" + Utilities.NullToString(inputModel.PlayersDroppedByInitiatingTeam) + "\"," +
                                 "\"draftPicksOfferedByInitiatingTeam\": \"" + Utilities.NullToString(inputModel.DraftPicksOfferedByInitiatingTeam) + "\"," +
                                 "\"draftPicksRequestedByInitiatingTeam\": \"" + Utilities.NullToString(inputModel.DraftPicksRequestedByInitiatingTeam) + "\"}";

            // Uses the trade-specific path so the roster validation result can be attached to the
            // same model that is returned.
            TradeResponseModel responseModel = await GetTradeResponseModel("Trade/CreateTrade2021", payload);

            //Send back and display roster validation issue.
            if (responseModel.ResultCode == 4 || responseModel.ResultCode == 5 || responseModel.ResultCode == 6)
            {
                // For these codes Data must be a JSON object; any other token makes the cast throw
                // InvalidCastException.
                TradeRosterValidationResult result = ((JObject)responseModel.Data).ToObject<TradeRosterValidationResult>();
                responseModel.RosterValidationInfo = result;
            }

            return responseModel;
        }

        /// <summary>
        /// Loads the drop options for a proposed trade from the offered, requested and already
        /// chosen drop lists; Data must be a JSON object.
        /// </summary>
        public async static Task<DropPlayersForTradeViewModel> GetTradeDropPlayersForTeamVM(TradeDropPlayersForTeamInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"otherTeamID\": \"" + inputModel.OtherTeamID.ToString() + "\"," +
                                 "\"playersOffered\": \"" + inputModel.PlayersOffered + "\"," +
                                 "\"playersRequested\": \"" + inputModel.PlayersRequested + "\"," +
                                 "\"playersToDrop\": \"" + inputModel.PlayersToDrop + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/GetTradeDropPlayersForTeamVM", payload);
            DropPlayersForTradeViewModel dropPlayersForTradeViewModel = ((JObject)responseModel.Data).ToObject<DropPlayersForTradeViewModel>();
            return dropPlayersForTradeViewModel;
        }

        /// <summary>
        /// Saves the players dropped for a trade offer, sent as one given string with the offer ID.
        /// </summary>
        public async static Task<ResponseModel> SetTradeDropPlayers(SetTradeDropPlayersInputModel inputModel)
        {
            string payload = "{\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"tradeOfferID\": \"" + inputModel.TradeOfferID.ToString() + "\"," +
                                 "\"playersDropped\": \"" + inputModel.PlayersDropped + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/SetTradeDropPlayers", payload);
            return responseModel;
        }

        /// <summary>
        /// Pays a future-season dynasty deposit through the Trade controller, keyed by LTUID and
        /// session.
        /// </summary>
        public async static Task<ResponseModel> PayDynastyFutureSeasonDeposit(PayDynastyFutureSeasonDepositInputModel inputModel)
        {
            string payload = "{\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Trade/PayDynastyFutureSeasonDeposit", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns league standings by league ID; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<StandingsForMobile>> GetLeagueStandings(LeagueInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeagueStandings", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<StandingsForMobile>>();
        }

        /// <summary>
        /// Loads league transactions filtered by team, week, transaction types and season; Data
        /// must be a JSON object.
        /// </summary>
        public async static Task<CALMEDORLeagueTransactions> GetLeagueTransactionsVM(LeagueTransactionsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"leagueWeek\": \"" + inputModel.LeagueWeek.ToString() + "\"," +
                                 "\"transactionTypes\": \"" + inputModel.TransactionTypes + "\"," +
                                 "\"nflSeason\": \"" + inputModel.NFLSeason.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeagueTransactionsVM", payload);
            CALMEDORLeagueTransactions leagueTransactionsVM = ((JObject)responseModel.Data).ToObject<CALMEDORLeagueTransactions>();
            return leagueTransactionsVM;
        }

        /// <summary>
        /// Loads a team's settings; Data must be a JSON object.
        /// </summary>
        public async static Task<TeamSettingsVM> GetTeamSettings(TeamSettingsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetTeamSettings", payload);
            TeamSettingsVM teamSettingsVM = ((JObject)responseModel.Data).ToObject<TeamSettingsVM>();
            return teamSettingsVM;
        }


        /// <summary>
        /// Saves team settings: the notification and co-manager flags go through ToString, and the
        /// team name and the names and emails of up to two co-managers go through JsonEscape.
        /// </summary>
        public async static Task<ResponseModel> UpdateTeamSettings2022(TeamSettingsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"teamID\": \"" + inputModel.TeamID.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"," +
                                 "\"hideEmail\": \"" + inputModel.HideEmail.ToString() + "\"," +
                                 "\"notifyTrade\": \"" + inputModel.NotifyTrade.ToString() + "\"," +
                                 "\"notifyTradeBlock\": \"" + inputModel.NotifyTradeBlock.ToString() + "\"," +
                                 "\"notifyMessages\": \"" + inputModel.NotifyMessages.ToString() + "\"," +
                                 "\"disableSlowDraftPickEmails\": \"" + inputModel.DisableSlowDraftPickEmails.ToString() + "\"," +
                                 "\"disableAllChatNotifications\": \"" + inputModel.DisableAllChatNotifications.ToString() + "\"," +
                                 "\"coManager\": \"" + inputModel.CoManager.ToString() + "\"," +
                                 "\"coManagerName\": \"" + JsonEscape(inputModel.CoManagerName) + "\"," +
                                 "\"coManagerEmailAddress\": \"" + JsonEscape(inputModel.CoManagerEmailAddress) + "\"," +
                                 "\"secondCoManager\": \"" + inputModel.SecondCoManager.ToString() + "\"," +
                                 "\"secondCoManagerName\": \"" + JsonEscape(inputModel.SecondCoManagerName) + "\"," +
                                 "\"secondCoManagerEmailAddress\": \"" + JsonEscape(inputModel.SecondCoManagerEmailAddress) + "\"}";

            ResponseModel responseModel = await GetResponseModel("Team/UpdateTeamSettings2022", payload);
            return responseModel;
        }


        /// <summary>
        /// Uploads a logo file as multipart form data instead of JSON. It returns the parsed
        /// ResponseModel, or, if opening the file, posting or parsing throws, the freshly built
        /// model with no completion flag or exception details set.
        /// </summary>
        public static async Task<ResponseModel> UploadTeamLogo(FileResult file)
        {
            ResponseModel responseModel = new ResponseModel();
            try
            {
                // One form part named file, carrying the stream from OpenReadAsync and the picked
                // file's name as its filename.
                MultipartFormDataContent form = new MultipartFormDataContent

                {

                    { new StreamContent(await file.OpenReadAsync()), "file", file.FileName }

                };


                 HttpResponseMessage response = await client.PostAsync("Account/UploadTeamLogo", form);

                var result = await response.Content.ReadAsStringAsync();
                responseModel = JsonConvert.DeserializeObject<ResponseModel>(result);
            }
            catch (Exception ex)
            {
                
            }
            return responseModel;
        }

        /// <summary>
        /// Records a logo filename for the LTUID team, with the name passed through JsonEscape; the
        /// reply is returned unparsed.
        /// </summary>
        public static async Task<ResponseModel> SetTeamLogoPictureFilename(TeamSettingsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"teamLogoFilename\": \"" + JsonEscape(inputModel.TeamLogoFilename) + "\"}";

            ResponseModel responseModel = await GetResponseModel("Account/SetTeamLogoPictureFilename", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads a contest leaderboard by contest type and leaderboard type; Data must be a JSON
        /// object.
        /// </summary>
        public static async Task<LeaderboardInfoForMobile> GetContestLeaderboard(ContestLeaderboardInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"contestType\": \"" + inputModel.ContestType + "\"," +
                                 "\"leaderboardType\": \"" + inputModel.LeaderboardType + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetContestLeaderboard", payload);
            LeaderboardInfoForMobile leaderboardsVM = ((JObject)responseModel.Data).ToObject<LeaderboardInfoForMobile>();
            return leaderboardsVM;
        }

        /// <summary>
        /// Fetches league rules by league ID, leaving Data for the caller.
        /// </summary>
        public static async Task<ResponseModel> GetLeagueRules(LeagueInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetLeagueRules", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads league information by league ID; Data must be a JSON object.
        /// </summary>
        public static async Task<FantasyLeague> GetFantasyLeagueInfo(LeagueInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetFantasyLeagueInfo", payload);
            FantasyLeague calmedorLeague = ((JObject)responseModel.Data).ToObject<FantasyLeague>();
            return calmedorLeague;
        }

        /// <summary>
        /// Loads the weekly contest configuration for a DbID and LTUID, with PopulatePlayerPool
        /// sent as quoted text; Data must be a JSON object.
        /// </summary>
        public static async Task<WeeklyContestConfigurationVM> GetWeeklyContestConfiguration(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"populatePlayerPool\": \"" + inputModel.PopulatePlayerPool.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/GetWeeklyContestConfiguration", payload);
            WeeklyContestConfigurationVM weeklyContestVM = ((JObject)responseModel.Data).ToObject<WeeklyContestConfigurationVM>();
            return weeklyContestVM;
        }

        /// <summary>
        /// Fetches one filtered, sorted page of the weekly contest player pool; only the search
        /// text goes through JsonEscape.
        /// </summary>
        public static async Task<PlayerSearchPagedResult> GetWeeklyContestFilteredPlayerPool(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"positionCodeFilter\": \"" + inputModel.PositionCodeFilter + "\"," +
                                 "\"searchTextFilter\": \"" + JsonEscape(inputModel.SearchTextFilter) + "\"," +
                                 "\"sortColumn\": \"" + inputModel.SortColumn + "\"," +
                                 "\"sortDirection\": \"" + inputModel.SortDirection + "\"," +
                                 "\"pageNumber\": \"" + inputModel.PageNumber.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/GetWeeklyContestFilteredPlayerPool", payload);
            PlayerSearchPagedResult poolResult = ((JObject)responseModel.Data).ToObject<PlayerSearchPagedResult>();
            return poolResult;
        }

        /// <summary>
        /// Returns the weekly challenge roster; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<CALMEDORChallengeRosteredPlayerVM>> GetTeamRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/GetTeamRoster", payload);
            IEnumerable<CALMEDORChallengeRosteredPlayerVM> weeklyRosteredPlayers = ((JArray)responseModel.Data).ToObject<IEnumerable<CALMEDORChallengeRosteredPlayerVM>>();
            return weeklyRosteredPlayers;
        }

        /// <summary>
        /// Adds a player to the weekly challenge roster under a starting position category; the
        /// endpoint is WeeklyContest/AddPlayerToRoster.
        /// </summary>
        public static async Task<ResponseModel> AddPlayerToWeeklyChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"startingPositionCategory\": \"" + inputModel.StartingPositionCategory + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/AddPlayerToRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Removes a player from the weekly challenge roster and returns the reply unparsed.
        /// </summary>
        public static async Task<ResponseModel> RemovePlayerFromWeeklyChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/RemovePlayerFromRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Lists the user's weekly challenge teams; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<Team>> GetWeeklyChallengeTeamsForUser(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/GetWeeklyChallengeTeamsForUser", payload);
            IEnumerable<Team> teams = ((JArray)responseModel.Data).ToObject<IEnumerable<Team>>();
            return teams;
        }

        /// <summary>
        /// Copies a roster from a source LTUID to a destination LTUID within the weekly contest.
        /// </summary>
        public static async Task<ResponseModel> ImportRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sourceLTUIDForImport\": \"" + inputModel.SourceLTUIDForImport + "\"," +
                                 "\"destinationLTUIDForImport\": \"" + inputModel.DestinationLTUIDForImport + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/ImportRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Exports one roster to a list of destination LTUIDs sent as a single given string.
        /// </summary>
        public static async Task<ResponseModel> ExportRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sourceLTUIDForExport\": \"" + inputModel.SourceLTUIDForExport + "\"," +
                                 "\"destinationLTUIDListForExport\": \"" + inputModel.DestinationLTUIDListForExport + "\"}";
            ResponseModel responseModel = await GetResponseModel("WeeklyContest/ExportRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Playoff challenge counterpart of GetWeeklyContestConfiguration, with the same body,
        /// under the PlayoffChallenge controller.
        /// </summary>
        public static async Task<PlayoffChallengeConfigurationVM> GetPlayoffChallengeConfiguration(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"populatePlayerPool\": \"" + inputModel.PopulatePlayerPool.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/GetPlayoffChallengeConfiguration", payload);
            PlayoffChallengeConfigurationVM playoffChallengeVM = ((JObject)responseModel.Data).ToObject<PlayoffChallengeConfigurationVM>();
            return playoffChallengeVM;
        }

        /// <summary>
        /// Pages the playoff player pool like GetWeeklyContestFilteredPlayerPool, adding the
        /// DivisionalRoundContest flag as quoted text.
        /// </summary>
        public static async Task<PlayerSearchPagedResult> GetPlayoffChallengeFilteredPlayerPool(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"divisionalRoundContest\": \"" + inputModel.DivisionalRoundContest.ToString() + "\"," +
                                 "\"positionCodeFilter\": \"" + inputModel.PositionCodeFilter + "\"," +
                                 "\"searchTextFilter\": \"" + JsonEscape(inputModel.SearchTextFilter) + "\"," +
                                 "\"sortColumn\": \"" + inputModel.SortColumn + "\"," +
                                 "\"sortDirection\": \"" + inputModel.SortDirection + "\"," +
                                 "\"pageNumber\": \"" + inputModel.PageNumber.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/GetPlayoffChallengeFilteredPlayerPool", payload);
            PlayerSearchPagedResult poolResult = ((JObject)responseModel.Data).ToObject<PlayerSearchPagedResult>();
            return poolResult;
        }

        /// <summary>
        /// Loads the playoff challenge roster as one JSON object, where GetTeamRoster for the
        /// weekly contest expects an array.
        /// </summary>
        public static async Task<PlayoffChallengeTeamRosterVM> GetPlayoffChallengeTeamRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/GetTeamRoster", payload);
            PlayoffChallengeTeamRosterVM playoffChallengeTeamRoster = ((JObject)responseModel.Data).ToObject<PlayoffChallengeTeamRosterVM>();
            return playoffChallengeTeamRoster;
        }

        /// <summary>
        /// Playoff counterpart of AddPlayerToWeeklyChallengeRoster with the same body.
        /// </summary>
        public static async Task<ResponseModel> AddPlayerToPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"startingPositionCategory\": \"" + inputModel.StartingPositionCategory + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/AddPlayerToRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Playoff counterpart of RemovePlayerFromWeeklyChallengeRoster with the same body.
        /// </summary>
        public static async Task<ResponseModel> RemovePlayerFromPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"dbID\": \"" + inputModel.DbID + "\"," +
                                 "\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/RemovePlayerFromRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Lists the user's playoff challenge teams; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<Team>> GetPlayoffChallengeTeamsForUser(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/GetPlayoffChallengeTeamsForUser", payload);
            IEnumerable<Team> teams = ((JArray)responseModel.Data).ToObject<IEnumerable<Team>>();
            return teams;
        }

        /// <summary>
        /// Playoff counterpart of ImportRoster with the same source and destination keys.
        /// </summary>
        public static async Task<ResponseModel> ImportPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sourceLTUIDForImport\": \"" + inputModel.SourceLTUIDForImport + "\"," +
                                 "\"destinationLTUIDForImport\": \"" + inputModel.DestinationLTUIDForImport + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/ImportRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Playoff counterpart of ExportRoster with the same source and destination keys.
        /// </summary>
        public static async Task<ResponseModel> ExportPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"sourceLTUIDForExport\": \"" + inputModel.SourceLTUIDForExport + "\"," +
                                 "\"destinationLTUIDListForExport\": \"" + inputModel.DestinationLTUIDListForExport + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/ExportRoster", payload);
            return responseModel;
        }

        /// <summary>
        /// Asks whether the user may exit playoff challenge leagues; Data must be a JSON object.
        /// </summary>
        public static async Task<AllowUsersToExitPlayoffChallengeLeaguesVM> AllowUsersToExitPlayoffChallengeContest(ExitLeagueInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/AllowUsersToExitLeague", payload);
            AllowUsersToExitPlayoffChallengeLeaguesVM allowedToExitLeaguesVM = ((JObject)responseModel.Data).ToObject<AllowUsersToExitPlayoffChallengeLeaguesVM>();
            return allowedToExitLeaguesVM;
        }

        /// <summary>
        /// Exits the playoff challenge for the LTUID team and, unlike ExitLeague, returns the raw
        /// ResponseModel.
        /// </summary>
        public static async Task<ResponseModel> ExitPlayoffChallengeContest(ExitLeagueInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/ExitLeague", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns site chat messages by posting an empty body; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<ChatRoomMessage>> GetSiteChatMessages()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("DraftLobby/GetSiteChatMessages", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<ChatRoomMessage>>();
        }

        /// <summary>
        /// Posts a site chat message with the sender's ID and the text passed through JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> InsertSiteChatMessage(SiteChatMessagesInputModel inputModel)
        {
            string payload = "{\"siteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"message\": \"" + JsonEscape(inputModel.Message) + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftLobby/InsertSiteChatMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Returns the reply of Team/GetCommishMsgVM as the string form of Data; a null Data throws
        /// NullReferenceException from ToString.
        /// </summary>
        public async static Task<string> GetCommishMsg(LeagueInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetCommishMsgVM", payload);

            return responseModel.Data.ToString();
        }

        /// <summary>
        /// Sends a message interaction and returns Data through Convert.ToBoolean, which gives
        /// false for a null Data and converts a JSON true or false value.
        /// </summary>
        public static async Task<bool> CommishMessageInteract(MessageInteractInputModel inputModel)
        {
            string payload = "{\"SiteUserID\": \"" + inputModel.SiteUserID.ToString() + "\"," +
                                 "\"LeagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"MessageText\": \"" + JsonEscape(inputModel.MessageText) + "\"," +
                                  "\"MessageType\": \"" + inputModel.MessageType.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/CommishMessageInteractVM", payload);
            return Convert.ToBoolean(responseModel.Data);
        }

        /// <summary>
        /// Lists teams from Team/GetNFLTeams by posting an empty body; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<NFLTeam>> GetNFLTeams()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("Team/GetNFLTeams", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<NFLTeam>>();
        }

        /// <summary>
        /// Loads league messages for the LTUID team; Data must be a JSON object.
        /// </summary>
        public static async Task<LeagueMessagesVM> GetLeagueMessagesVM(LeagueMessagesInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeagueMessagesVM", payload);
            LeagueMessagesVM leagueMessagesVM = ((JObject)responseModel.Data).ToObject<LeagueMessagesVM>();
            return leagueMessagesVM;
        }


        /// <summary>
        /// Loads one message thread by MessageID; Data must be a JSON object.
        /// </summary>
        public static async Task<LeagueMessageThreadVM> GetLeagueMessageThreadVM(LeagueMessagesInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"messageID\": \"" + inputModel.MessageID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeagueMessageThreadVM", payload);
            LeagueMessageThreadVM leagueMessageThreadVM = ((JObject)responseModel.Data).ToObject<LeagueMessageThreadVM>();
            return leagueMessageThreadVM;
        }

        /// <summary>
        /// Starts a league message thread to one recipient team; subject and body go through
        /// JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> CreateNewLeagueMessageThread(LeagueMessagesInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"recipientTeamID\": \"" + inputModel.RecipientTeamID.ToString() + "\"," +
                                 "\"messageSubject\": \"" + JsonEscape(inputModel.MessageSubject) + "\"," +
                                 "\"messageBody\": \"" + JsonEscape(inputModel.MessageBody) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/CreateNewLeagueMessageThread", payload);
            return responseModel;
        }


        /// <summary>
        /// Replies on an existing thread identified by MessageID, with the body passed through
        /// JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> PostReplyOnMessageThread(LeagueMessagesInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"messageID\": \"" + inputModel.MessageID.ToString() + "\"," +
                                 "\"messageBody\": \"" + JsonEscape(inputModel.MessageBody) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/PostReplyOnMessageThread", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the league playoffs view model for the LTUID team; Data must be a JSON object.
        /// </summary>
        public static async Task<LeaguePlayoffsViewModel> GetLeaguePlayoffsVM(LeaguePlayoffsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetLeaguePlayoffsVM", payload);
            LeaguePlayoffsViewModel leaguePlayoffVM = ((JObject)responseModel.Data).ToObject<LeaguePlayoffsViewModel>();
            return leaguePlayoffVM;
        }


        /// <summary>
        /// Reports app version, platform and device version for the session; AppVersion goes
        /// through ToString and the rest are inserted as given.
        /// </summary>
        public static async Task<ResponseModel> CheckAppDownloadTracker(AppDownloadTrackerInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"appVersion\": \"" + inputModel.AppVersion.ToString() + "\"," +
                                 "\"devicePlatform\": \"" + inputModel.DevicePlatform + "\"," +
                                 "\"deviceVersion\": \"" + inputModel.DeviceVersion + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/CheckAppDownloadTracker", payload);
            return responseModel;
        }

        /// <summary>
        /// Posts the same body as CheckAppDownloadTracker to the review-prompt endpoint; the answer
        /// is left in the returned model.
        /// </summary>
        public static async Task<ResponseModel> PromptUserForAppReview(PromptUserForAppReviewInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"appVersion\": \"" + inputModel.AppVersion.ToString() + "\"," +
                                 "\"devicePlatform\": \"" + inputModel.DevicePlatform + "\"," +
                                 "\"deviceVersion\": \"" + inputModel.DeviceVersion + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/PromptUserForAppReview", payload);
            return responseModel;
        }

        /// <summary>
        /// Asks for the system outage status by posting an empty body, so no session is needed.
        /// </summary>
        public static async Task<ResponseModel> GetSystemOutageStatus()
        {
            string payload = string.Empty;
            ResponseModel responseModel = await GetResponseModel("Account/GetSystemOutageStatus", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads future draft picks for the LTUID team; Data must be a JSON object.
        /// </summary>
        public static async Task<FutureDraftPicksVM> GetFutureDraftPicksVM(FutureDraftPicksInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetFutureDraftPicksVM", payload);
            FutureDraftPicksVM futureDraftPicksVM = ((JObject)responseModel.Data).ToObject<FutureDraftPicksVM>();
            return futureDraftPicksVM;
        }

        /// <summary>
        /// Returns the banner ads for the carousel; Data must be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<MobileBannerAd>> GetMobileBannerAdsForCarousel(MobileBannerAdsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetMobileBannerAdsForCarousel", payload);
            IEnumerable<MobileBannerAd> bannerAds = ((JArray)responseModel.Data).ToObject<IEnumerable<MobileBannerAd>>();
            return bannerAds;            
        }

        /// <summary>
        /// Posts the session to hide the carousel and returns the ResponseModel.
        /// </summary>
        public async static Task<ResponseModel> HideCarousel(MyTeamsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/HideCarousel", payload);
            return responseModel;
        }

        /// <summary>
        /// Marks a targeted popup campaign as seen; the campaign ID key is capitalized, and
        /// SeenByUser and the prioritized campaign ID go with it as quoted text.
        /// </summary>
        public static async Task<ResponseModel> MarkTargetedMobilePopupCampaignAsSeen(TargetedMobilePopupCampaignInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"TargetedMobilePopupCampaignID\": \"" + inputModel.TargetedMobilePopupCampaignID.ToString() + "\"," +
                                "\"seenByUser\": \"" + inputModel.SeenByUser.ToString() + "\"," +
                                "\"prioritizedTargetedMobilePopupCampaignID\": \"" + inputModel.PrioritizedTargetedMobilePopupCampaignID.ToString() + "\"}";
            System.Console.WriteLine("MarkTargetedMobilePopupCampaignAsSeen: TargetedMobilePopupCampaignID=" + inputModel.TargetedMobilePopupCampaignID.ToString());
            ResponseModel responseModel = await GetResponseModel("Account/MarkTargetedMobilePopupCampaignAsSeen", payload);
            return responseModel;
        }

        /// <summary>
        /// Runs the admin league search with the search term passed through JsonEscape; Data must
        /// be a JSON array.
        /// </summary>
        public async static Task<IEnumerable<AdminSearchLeague>> AdminLeagueSearch(LeagueSearchInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"searchTerm\": \"" + JsonEscape(inputModel.SearchTerm) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Admin/LeagueSearch", payload);
            return ((JArray)responseModel.Data).ToObject<IEnumerable<AdminSearchLeague>>();
        }

        /// <summary>
        /// Loads the draft room in admin mode by league ID alone, into the same view model type as
        /// GetDraftRoomViewModel.
        /// </summary>
        public async static Task<DraftRoomViewModelForMobile> GetDraftRoomAdminModeViewModel(DraftRoomInputModel inputModel)
        {
            string payload = "{\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/GetDraftRoomAdminModeDetails", payload);
            DraftRoomViewModelForMobile draftRoomVM = ((JObject)responseModel.Data).ToObject<DraftRoomViewModelForMobile>();
            return draftRoomVM;
        }

        /// <summary>
        /// Starts the league's draft. BeginDraft, RewindDraftPick, RestartDraft, PauseDraft and
        /// ResumeDraft all send the same session and league body and return the reply unparsed.
        /// </summary>
        public static async Task<ResponseModel> BeginDraft(DraftRoomInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/BeginDraft", payload);
            return responseModel;
        }

        public static async Task<ResponseModel> RewindDraftPick(DraftRoomInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/RewindDraftPick", payload);
            return responseModel;
        }

        public static async Task<ResponseModel> RestartDraft(DraftRoomInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/RestartDraft", payload);
            return responseModel;
        }

        public static async Task<ResponseModel> PauseDraft(DraftRoomInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/PauseDraft", payload);
            return responseModel;
        }

        public static async Task<ResponseModel> ResumeDraft(DraftRoomInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("DraftRoom/ResumeDraft", payload);
            return responseModel;
        }

        /// <summary>
        /// Sets up a global bid group for a primary purpose code and converts Data into the new
        /// GlobalBidGroup, so Data must be a JSON object.
        /// </summary>
        public static async Task<GlobalBidGroup> SetupGlobalBidGroup(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"primaryPurposeCode\": \"" + inputModel.PrimaryPurposeCode.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SetupGlobalBidGroup", payload);
            GlobalBidGroup globalBidGroup = ((JObject)responseModel.Data).ToObject<GlobalBidGroup>();
            return globalBidGroup;
        }

        /// <summary>
        /// Loads a global bid group by GlobalBidGroupRef, given as text, rather than by
        /// GlobalBidGroupID.
        /// </summary>
        public static async Task<GlobalBidGroup> GetGlobalBidGroupUsingRef(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupRef\": \"" + inputModel.GlobalBidGroupRef + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetGlobalBidGroupUsingRef", payload);
            GlobalBidGroup globalBidGroup = ((JObject)responseModel.Data).ToObject<GlobalBidGroup>();
            return globalBidGroup;
        }

        /// <summary>
        /// Loads the global bid group editor view for a GlobalBidGroupID; Data must be a JSON
        /// object.
        /// </summary>
        public static async Task<CreateGlobalBidGroupVM> GetCreateGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetCreateGlobalBidGroupVM", payload);
            CreateGlobalBidGroupVM createGlobalBidGroupVM = ((JObject)responseModel.Data).ToObject<CreateGlobalBidGroupVM>();
            return createGlobalBidGroupVM;
        }

        /// <summary>
        /// Fetches one page of free agents for building a global bid group; the filters and sort
        /// settings go in as given, and only the search text goes through JsonEscape.
        /// </summary>
        public static async Task<FilteredFreeAgentsForCreateGlobalBidGroupVM> GetFilteredFreeAgentsForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"positionFilter\": \"" + inputModel.PositionFilter + "\"," +
                                 "\"nflTeamFilter\": \"" + inputModel.NFLTeamFilter + "\"," +
                                 "\"searchText\": \"" + JsonEscape(inputModel.SearchText) + "\"," +
                                 "\"sortOrderColumn\": \"" + inputModel.SortOrderColumn + "\"," +
                                 "\"sortDirection\": \"" + inputModel.SortDirection + "\"," +
                                 "\"currentPageNumber\": \"" + inputModel.CurrentPageNumber.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFilteredFreeAgentsForGlobalBidGroupCreation", payload);
            FilteredFreeAgentsForCreateGlobalBidGroupVM filteredFreeAgentsForCreateGlobalBidGroupVM = ((JObject)responseModel.Data).ToObject<FilteredFreeAgentsForCreateGlobalBidGroupVM>();
            return filteredFreeAgentsForCreateGlobalBidGroupVM;
        }

        /// <summary>
        /// Lists the user's teams from the free-agent endpoint for global bid group creation,
        /// sending only the session; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation", payload);
            IEnumerable<CreateGlobalBidGroupVM_UsersTeam> usersTeams = ((JArray)responseModel.Data).ToObject<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>>();
            return usersTeams;
        }

        /// <summary>
        /// Rostered-player counterpart of GetFilteredFreeAgentsForGlobalBidGroupCreation with the
        /// same body; Data must be a JSON object.
        /// </summary>
        public static async Task<FilteredRosteredPlayersForCreateGlobalBidGroupVM> GetFilteredRosteredPlayersForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"positionFilter\": \"" + inputModel.PositionFilter + "\"," +
                                 "\"nflTeamFilter\": \"" + inputModel.NFLTeamFilter + "\"," +
                                 "\"searchText\": \"" + JsonEscape(inputModel.SearchText) + "\"," +
                                 "\"sortOrderColumn\": \"" + inputModel.SortOrderColumn + "\"," +
                                 "\"sortDirection\": \"" + inputModel.SortDirection + "\"," +
                                 "\"currentPageNumber\": \"" + inputModel.CurrentPageNumber.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetFilteredRosteredPlayersForGlobalBidGroupCreation", payload);
            FilteredRosteredPlayersForCreateGlobalBidGroupVM filteredRosteredPlayersForCreateGlobalBidGroupVM = ((JObject)responseModel.Data).ToObject<FilteredRosteredPlayersForCreateGlobalBidGroupVM>();
            return filteredRosteredPlayersForCreateGlobalBidGroupVM;
        }

        /// <summary>
        /// Rostered counterpart of GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation with the
        /// same session-only body; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetLeaguesPlayerRosteredInForGlobalBidGroupCreation", payload);
            IEnumerable<CreateGlobalBidGroupVM_UsersTeam> usersTeams = ((JArray)responseModel.Data).ToObject<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>>();
            return usersTeams;
        }

        /// <summary>
        /// Lists the proposed per-league bid groups, grouped by league type, for the global bid
        /// group; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup>> GetProposedLeagueBidGroupsForGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetProposedLeagueBidGroupsForGlobalBidGroupVM", payload);
            IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup> leagueTypeGroups = ((JArray)responseModel.Data).ToObject<IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup>>();
            return leagueTypeGroups;
        }

        /// <summary>
        /// Saves the requested and drop player lists for the global bid group, each sent as one
        /// given string.
        /// </summary>
        public static async Task<ResponseModel> SaveGlobalBidGroupPlayers(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"requestedPlayers\": \"" + inputModel.RequestedPlayers + "\"," +
                                 "\"dropPlayers\": \"" + inputModel.DropPlayers + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SaveGlobalBidGroupPlayers", payload);
            return responseModel;
        }

        /// <summary>
        /// Sets whether one league is excluded when league bid groups are created; the flag goes
        /// through ToString.
        /// </summary>
        public static async Task<ResponseModel> SetExcludeStateForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"excludeFromBidGroupCreation\": \"" + inputModel.ExcludeFromBidGroupCreation.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SetExcludeStateForProposedLeagueBidGroup", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the confirmation view shown before league bid groups are created; Data must be a
        /// JSON object.
        /// </summary>
        public static async Task<CreateLeagueBidGroupsVM> GetConfirmCreateLeagueBidGroupsVM(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetConfirmCreateLeagueBidGroupsVM", payload);
            CreateLeagueBidGroupsVM createLeagueBidGroupsVM = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();            
            return createLeagueBidGroupsVM;
        }

        /// <summary>
        /// Creates the league bid groups from the global group and converts the reply into the same
        /// view model as the confirmation step.
        /// </summary>
        public static async Task<CreateLeagueBidGroupsVM> CreateLeagueBidGroups(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/CreateLeagueBidGroups", payload);
            CreateLeagueBidGroupsVM createLeagueBidGroupsVM = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();
            return createLeagueBidGroupsVM;
        }

        /// <summary>
        /// Updates the league bid groups and converts the reply into the same view model type as
        /// CreateLeagueBidGroups.
        /// </summary>
        public static async Task<CreateLeagueBidGroupsVM> UpdateLeagueBidGroups(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/UpdateLeagueBidGroups", payload);
            CreateLeagueBidGroupsVM updateLeagueBidGroupsVM = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();
            return updateLeagueBidGroupsVM;
        }

        /// <summary>
        /// Sets one player's bid amount in a league's proposed bid group; BidAmount goes through
        /// ToString into quoted text.
        /// </summary>
        public static async Task<ResponseModel> SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"playerID\": \"" + inputModel.PlayerID + "\"," +
                                 "\"bidAmount\": \"" + inputModel.BidAmount.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the proposed bid group for one league within the global group; Data must be a JSON
        /// object.
        /// </summary>
        public static async Task<ProposedLeagueBidGroup> GetProposedBidGroupForLeagueInGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetProposedBidGroupForLeagueInGlobalBidGroupVM", payload);
            ProposedLeagueBidGroup proposedLeagueBidGroup = ((JObject)responseModel.Data).ToObject<ProposedLeagueBidGroup>();
            return proposedLeagueBidGroup;
        }

        /// <summary>
        /// Loads the drop-player editor for one league's proposed bid group; Data must be a JSON
        /// object.
        /// </summary>
        public static async Task<ProposedLeagueBidGroupEditDropPlayersVM> GetProposedLeagueBidGroupEditDropPlayersVM(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/GetProposedLeagueBidGroupEditDropPlayersVM", payload);
            ProposedLeagueBidGroupEditDropPlayersVM proposedLeagueBidGroupEditDropPlayersVM = ((JObject)responseModel.Data).ToObject<ProposedLeagueBidGroupEditDropPlayersVM>();
            return proposedLeagueBidGroupEditDropPlayersVM;
        }

        /// <summary>
        /// Saves the drop-player list for one league's proposed bid group, sent as one given
        /// string.
        /// </summary>
        public static async Task<ResponseModel> SetDropPlayerAmmendmentsForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"globalBidGroupID\": \"" + inputModel.GlobalBidGroupID.ToString() + "\"," +
                                 "\"leagueID\": \"" + inputModel.LeagueID.ToString() + "\"," +
                                 "\"dropPlayerList\": \"" + inputModel.DropPlayerList + "\"}";
            ResponseModel responseModel = await GetResponseModel("FAAB/SetDropPlayerAmmendmentsForProposedLeagueBidGroup", payload);
            return responseModel;
        }

        /// <summary>
        /// Fetches playoff challenge purchase information and leaves Data for the caller.
        /// </summary>
        public static async Task<ResponseModel> GetPlayoffChallengeContestsPurchaseInfoVM(PlayoffChallengeContestsPurchaseRequestInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/GetPlayoffChallengeContestsPurchaseInfoVM", payload);
            return responseModel;
        }

        /// <summary>
        /// Buys playoff challenge teams: the two team counts and DRContestsPurchase go through
        /// ToString into quoted text, and PurchaseTotal is a bare JSON number as in JoinLeague.
        /// </summary>
        public static async Task<ResponseModel> JoinPlayoffChallengeContests(JoinPlayoffChallengeContestsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"drContestsPurchase\": \"" + inputModel.DRContestsPurchase.ToString() + "\"," +
                                 "\"numberOf200DollarTeamsToPurchase\": \"" + inputModel.NumberOf200DollarTeamsToPurchase.ToString() + "\"," +
                                 "\"numberOf35DollarTeamsToPurchase\": \"" + inputModel.NumberOf35DollarTeamsToPurchase.ToString() + "\"," +
                                 "\"teamName\": \"" + JsonEscape(inputModel.TeamName) + "\"," +
                                 "\"coManager\": \"" + inputModel.CoManager.ToString() + "\"," +
                                 "\"coManagerName\": \"" + JsonEscape(inputModel.CoManagerName) + "\"," +
                                 "\"coManagerEmail\": \"" + JsonEscape(inputModel.CoManagerEmail) + "\"," +
                                 "\"purchaseTotal\": " + inputModel.PurchaseTotal.ToString() + "," +
                                 "\"manualPromoCodeApplied\": \"" + JsonEscape(inputModel.ManualPromoCodeApplied) + "\"}";
            ResponseModel responseModel = await GetResponseModel("PlayoffChallenge/JoinPlayoffChallengeContests", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the league chat view for the LTUID team; Data must be a JSON object.
        /// </summary>
        public static async Task<LeagueChatVM> GetLeagueChatVM(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetLeagueChatVM", payload);
            LeagueChatVM leagueChatVM = ((JObject)responseModel.Data).ToObject<LeagueChatVM>();
            return leagueChatVM;
        }

        /// <summary>
        /// Posts a message to one chat channel; the text sent is the output of
        /// Utilities.Base64Encode, not the raw message, and it does not go through JsonEscape.
        /// </summary>
        public static async Task<ResponseModel> AddMessageToChatChannel(ChatInputModel inputModel)
        {
            string encodedMessage = Utilities.Base64Encode(inputModel.Message);
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"," +
                                 "\"message\": \"" + encodedMessage + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/AddMessageToChatChannel", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the view for starting a direct message channel; Data must be a JSON object.
        /// </summary>
        public static async Task<CreateDirectMessageChannelVM> GetCreateLeagueDirectMessageChannelVM(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetCreateLeagueDirectMessageChannelVM", payload);
            CreateDirectMessageChannelVM createDMCVM = ((JObject)responseModel.Data).ToObject<CreateDirectMessageChannelVM>();
            return createDMCVM;
        }

        /// <summary>
        /// Creates a direct message channel, with the participants' site user IDs sent as one given
        /// string.
        /// </summary>
        public static async Task<ResponseModel> CreateLeagueDirectMessageChatChannel(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatParticipantsSiteUserIDList\": \"" + inputModel.ChatParticipantsSiteUserIDList + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/CreateLeagueDirectMessageChatChannel", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads one chat channel by ChatChannelID; Data must be a JSON object.
        /// </summary>
        public static async Task<ChatChannelVM> GetChatChannelVM(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetChatChannelVM", payload);
            ChatChannelVM chatChannelVM = ((JObject)responseModel.Data).ToObject<ChatChannelVM>();
            return chatChannelVM;
        }

        /// <summary>
        /// Records the last message the user viewed in a channel, identified by ChatMessageID.
        /// </summary>
        public static async Task<ResponseModel> SetLastViewedChatChannelMessage(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"," +
                                 "\"chatMessageID\": \"" + inputModel.ChatMessageID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/SetLastViewedChatChannelMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Asks for the channel's last posted message, leaving Data for the caller.
        /// </summary>
        public static async Task<ResponseModel> GetLastPostedChatChannelMessage(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetLastPostedChatChannelMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Reads the channel's latest activity state; Data must be a JSON object.
        /// </summary>
        public static async Task<ChatChannelState> GetLatestActivityStateForChatChannel(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetLatestActivityStateForChatChannel", payload);
            ChatChannelState chatChannelState = ((JObject)responseModel.Data).ToObject<ChatChannelState>();
            return chatChannelState;
        }

        /// <summary>
        /// Returns the messages in a channel that the user has not viewed; Data must be a JSON
        /// array.
        /// </summary>
        public static async Task<IEnumerable<ChatChannelMessage>> GetUnviewedChatChannelMessages(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetUnviewedChatChannelMessages", payload);
            IEnumerable<ChatChannelMessage> unviewedChatMessages = ((JArray)responseModel.Data).ToObject<IEnumerable<ChatChannelMessage>>();
            return unviewedChatMessages;
        }

        /// <summary>
        /// Returns the latest activity state of each of the user's channels, in the same item type
        /// as GetLatestActivityStateForChatChannel, but Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<ChatChannelState>> GetLastPostedMessageForUsersChatChannels(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetLastPostedMessageForUsersChatChannels", payload);
            IEnumerable<ChatChannelState> lastMessagesPosted = ((JArray)responseModel.Data).ToObject<IEnumerable<ChatChannelState>>();
            return lastMessagesPosted;
        }

        /// <summary>
        /// Loads one chat message by ChatMessageID; Data must be a JSON object.
        /// </summary>
        public static async Task<ChatChannelMessage> GetChatChannelMessage(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatMessageID\": \"" + inputModel.ChatMessageID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetChatChannelMessage", payload);
            ChatChannelMessage chatChannelMessage = ((JObject)responseModel.Data).ToObject<ChatChannelMessage>();
            return chatChannelMessage;
        }

        /// <summary>
        /// Checks the LTUID team for unread league chat, leaving the answer in the returned model.
        /// </summary>
        public static async Task<ResponseModel> CheckForUnreadLeagueChatMessage(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/CheckForUnreadLeagueChatMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads the user's activity feed from the session alone; Data must be a JSON object.
        /// </summary>
        public static async Task<UserActivityFeedVM> GetUserActivityFeedVM(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetUserActivityFeedVM", payload);
            UserActivityFeedVM userActivityFeedVM = ((JObject)responseModel.Data).ToObject<UserActivityFeedVM>();
            return userActivityFeedVM;
        }

        /// <summary>
        /// Deletes one chat message by ChatMessageID and returns the reply unparsed.
        /// </summary>
        public static async Task<ResponseModel> DeleteChatChannelMessage(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatMessageID\": \"" + inputModel.ChatMessageID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/DeleteChatChannelMessage", payload);
            return responseModel;
        }

        /// <summary>
        /// Lists the events of one channel; Data must be a JSON array.
        /// </summary>
        public static async Task<IEnumerable<ChatChannelEvent>> GetChatChannelEvents(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/GetChatChannelEvents", payload);
            IEnumerable<ChatChannelEvent> chatChannelEvents = ((JArray)responseModel.Data).ToObject<IEnumerable<ChatChannelEvent>>();
            return chatChannelEvents;
        }

        /// <summary>
        /// Hides a channel for the user; HideChatChannel, MuteChatChannelNotifications and
        /// UnmuteChatChannelNotifications share the same three-key body.
        /// </summary>
        public static async Task<ResponseModel> HideChatChannel(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/HideChatChannel", payload);
            return responseModel;
        }


        public static async Task<ResponseModel> MuteChatChannelNotifications(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/MuteChatChannelNotifications", payload);
            return responseModel;
        }

        public static async Task<ResponseModel> UnmuteChatChannelNotifications(ChatInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"ltuid\": \"" + inputModel.LTUID + "\"," +
                                 "\"chatChannelID\": \"" + inputModel.ChatChannelID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Chat/UnmuteChatChannelNotifications", payload);
            return responseModel;
        }

        /// <summary>
        /// Loads one mobile notification by NotificationID; Data must be a JSON object.
        /// </summary>
        public static async Task<MobileDeviceNotification> GetMobileNotification(NotificationInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"," +
                                 "\"notificationID\": \"" + inputModel.NotificationID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Team/GetMobileNotification", payload);
            MobileDeviceNotification mobileNotification = ((JObject)responseModel.Data).ToObject<MobileDeviceNotification>();
            return mobileNotification;
        }

        /// <summary>
        /// Loads the user's available credits summary; Data must be a JSON object.
        /// </summary>
        public static async Task<AvailableCreditsVM> GetAvailabeCreditsSummaryVM(AvailableCreditsInputModel inputModel)
        {
            string payload = "{\"sessionID\": \"" + inputModel.SessionID + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetAvailabeCreditsSummaryVM", payload);
            AvailableCreditsVM availAbleCreditsVM = ((JObject)responseModel.Data).ToObject<AvailableCreditsVM>();
            return availAbleCreditsVM;
        }

        /// <summary>
        /// Looks up credit launch behavior by allocation method and league type group, with no
        /// session in the body; Data must be a JSON object.
        /// </summary>
        public static async Task<LaunchBehavior> GetCreditLaunchBehavior(LaunchBehaviorInputModel inputModel)
        {
            string payload = "{\"leagueAllocationMethodID\": \"" + inputModel.LeagueAllocationMethodID.ToString() + "\"," +
                                 "\"leagueTypeGroupID\": \"" + inputModel.LeagueTypeGroupID.ToString() + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetCreditLaunchBehavior", payload);
            LaunchBehavior launchBehavior = ((JObject)responseModel.Data).ToObject<LaunchBehavior>();
            return launchBehavior;
        }

        /// <summary>
        /// Loads the pending-verification view by the email alone, passed through JsonEscape; Data
        /// must be a JSON object.
        /// </summary>
        public static async Task<UserVerificationPendingVM> GetUserVerificationPendingVM(UserVerificationPendingInputModel inputModel)
        {
            string payload = "{\"userVerificationPendingEmail\": \"" + JsonEscape(inputModel.UserVerificationPendingEmail) + "\"}";
            ResponseModel responseModel = await GetResponseModel("Account/GetUserVerificationPendingVM", payload);
            UserVerificationPendingVM userVerificationPendingVM = ((JObject)responseModel.Data).ToObject<UserVerificationPendingVM>();
            return userVerificationPendingVM;
        }
    }
}
