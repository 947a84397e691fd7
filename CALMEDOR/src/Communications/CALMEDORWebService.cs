/*
 * Wraps a JSON-over-HTTP API for the mobile app: each public method builds a JSON body from its
 * input model by string concatenation, POSTs it to ServerUrl plus a controller/action path, and
 * turns the reply into a typed result. All traffic goes through the one injected HttpClient,
 * mostly via one of two helpers. GetResponseModel parses with System.Text.Json, so the
 * object-typed Data arrives as a JsonElement. GetResponseModelNewtonsoft parses with Json.NET, so
 * object replies in Data arrive as JObject. Which helper a method calls decides how it unwraps
 * Data: a JsonElement cast, JObject.ToObject, or a round trip through Data.ToString and
 * JsonNode.Parse. The class holds no per-call state beyond the shared client and the static server
 * address.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text.Json;
using Newtonsoft.Json.Linq;
using System.Text.Json.Nodes;
using Humanizer;
using Microsoft.Maui.Storage;
using CALMEDOR.Services;

namespace CALMEDOR.Communications;

/// <summary>
/// The HttpClient from the primary constructor is captured for the life of the instance and shared
/// by every request. The class sets no headers, timeout or base address on it, so any such
/// settings, including whatever carries authentication beyond the sessionID fields in the bodies,
/// must come from whoever builds the client.
/// </summary>
public class CALMEDORWebService(HttpClient httpClient) : IFFPCWebService
{
    // The environment variable CALMEDOR_API_URL points the app at another server; the default stays.
    static readonly string ServerUrl = Environment.GetEnvironmentVariable("CALMEDOR_API_URL") ?? "https://api.fantasyleagues.example/api/";

    private static string JsonString(object value) => value == null ? string.Empty : JsonEncodedText.Encode(value.ToString() ?? string.Empty).ToString();

	/// <summary>
	/// The System.Text.Json request path. It POSTs the payload and returns whatever the body
	/// deserializes to. Network errors, timeouts, non-success statuses and parse errors all end in
	/// the catch. On success APICallCompletedSuccessfully is not touched, so its value comes from
	/// the body or from the type's default. Because Data is typed as object, it comes back as a
	/// JsonElement, which is what the (JsonElement) casts in callers expect.
	/// </summary>
	public async Task<ResponseModel> GetResponseModel(string endPoint, string payload)
	{
        try
        {
            // An empty payload still sends a body with the JSON content type. The parameterless
            // endpoints, such as GetRegistrationViewModel and GetNFLTeams, rely on this.
            var content = new StringContent(payload, Encoding.UTF8, "application/json");
            // ConfigureAwait(false) lets the rest of this method run off the UI synchronization
            // context, so nothing after these awaits may touch UI objects. Callers that await this
            // method without ConfigureAwait still resume on their own context.
            var response = await httpClient.PostAsync(ServerUrl + endPoint, content).ConfigureAwait(false);
            // A 4xx or 5xx reply throws HttpRequestException here, so on this path error bodies
            // are never parsed. GetResponseModelNewtonsoft behaves differently and parses them.
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            // Case-insensitive matching lets a body property such as resultCode fill ResultCode.
            // Most callers later deserialize Data with default options, which match names
            // case-sensitively.
            var serializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            // A body consisting of the literal null deserializes to null, and that null is
            // returned to the caller unchanged.
            var responseObj = JsonSerializer.Deserialize<ResponseModel>(responseBody, serializerOptions);            
            return responseObj;
        }
        catch(Exception ex)
        {
            // The failure record keeps the endpoint, payload and exception message for diagnosis
            // and clears the completion flag. Data is not set, so callers that go straight to Data
            // after a failed call have no reply to read.
            return new ResponseModel { APICallCompletedSuccessfully = false, EndPoint = endPoint, Payload = payload, ExceptionMessage = ex.Message };
        }
    }

    /// <summary>
    /// The Json.NET request path, used by most draft-room, FAAB, dynasty and scoreboard calls.
    /// Unlike GetResponseModel it does not check the status code, it forces
    /// APICallCompletedSuccessfully to true whenever parsing yields an object, and it resumes on
    /// the caller's context. Json.NET matches property names case-insensitively. Object-typed Data
    /// receives a JObject or JArray for JSON objects and arrays, and plain CLR values such as
    /// string, long or bool for primitives.
    /// </summary>
    public async Task<ResponseModel> GetResponseModelNewtonsoft(string endPoint, string payload)
	{
        // This instance survives only when something throws before the deserialize step replaces
        // it.
        ResponseModel responseModel = new ResponseModel();
        try
		{
            HttpContent content = new StringContent(payload, Encoding.UTF8, "application/json");
            // With no status check, a 500 reply whose body is a valid ResponseModel is returned
            // like a success, with the flag set to true.
            var result = await httpClient.PostAsync(ServerUrl + endPoint, content);
            var responseBody = await result.Content.ReadAsStringAsync();

            // A body that is the literal null makes this return null. The next statement then
            // throws NullReferenceException, and the catch handles it.
            responseModel = Newtonsoft.Json.JsonConvert.DeserializeObject<ResponseModel>(responseBody);
            responseModel.APICallCompletedSuccessfully = true;

		}
		catch (Exception ex)
		{
            // This covers the case where deserialization produced null. In that case the variable
            // no longer holds the first instance, so a fresh one is made before the failure fields
            // are written.
            responseModel ??= new ResponseModel();
            responseModel.APICallCompletedSuccessfully = false;
            responseModel.EndPoint = endPoint;
            responseModel.Payload = payload;
            responseModel.ExceptionMessage = ex.Message;
		}

		return responseModel;
	}

    /// <summary>
    /// The same request path as GetResponseModel, typed for trade replies. On any failure it
    /// returns the blank TradeResponseModel created first, without endpoint or exception details.
    /// Callers therefore see only that type's default field values, including its default
    /// ResultCode.
    /// </summary>
    public async Task<TradeResponseModel> GetTradeResponseModel(string endPoint, string payload)
    {
        TradeResponseModel responseModel = new TradeResponseModel();
        try
        {
            var content = new StringContent(payload, Encoding.UTF8, "application/json");
            var response = await httpClient.PostAsync(ServerUrl + endPoint, content).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            var serializerOptions = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            // As in GetResponseModel, a literal null body returns null rather than the blank
            // instance.
            return JsonSerializer.Deserialize<TradeResponseModel>(responseBody, serializerOptions);
        }
        catch (Exception)
        {
            return responseModel;
        }
    }

    /// <summary>
    /// Posts an empty body and maps the Data object onto the settings type. Any failure, including
    /// a failed request whose Data is unset or a Data that is not an object, is caught, and the
    /// caller gets a default-constructed settings object instead of an exception.
    /// </summary>
    public async Task<CALMEDORApplicationSettingsViewModel> GetCALMEDORApplicationSettingsViewModel()
    {
        try
        {
            var response = await GetResponseModelNewtonsoft("Account/GetCALMEDORApplicationSettingsViewModel", string.Empty);
            // A JArray or primitive in Data makes this cast throw InvalidCastException, which the
            // catch turns into the default settings object.
            var responseObject = (JObject)response.Data;
            return responseObject.ToObject<CALMEDORApplicationSettingsViewModel>();
        }
        catch (Exception)
        {
            return new CALMEDORApplicationSettingsViewModel();
        }
    }

    /// <summary>
    /// Sends the session together with the device type and FCM token held in SiteSettings, so the
    /// server receives the current push token with each My Teams load. Every failure, including an
    /// unset or non-object Data, ends in an empty MyTeamsVM.
    /// </summary>
    public async Task<MyTeamsVM> GetMyTeamsVM(MyTeamsInputModel inputModel, bool newtonSoft)
    {
        var returnValue = new MyTeamsVM();
        try
        {
            var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""deviceType"": """ + SiteSettings.DeviceType + @""",""fcmDeviceToken"": """ + SiteSettings.FCMDeviceToken + @"""}";
            var response = await GetResponseModelNewtonsoft("Team/GetMyTeams", payload);
            var responseObject = (JObject)response.Data;
            returnValue = responseObject.ToObject<MyTeamsVM>();
            return returnValue;
        }
        catch (Exception)
        {
            return new MyTeamsVM();
        }
    }

    public async Task<ResponseModel> MarkTargetedMobilePopupCampaignAsSeen(TargetedMobilePopupCampaignInputModel inputModel)
    {
        // The campaign IDs are quoted strings, and SeenByUser is a bool sent as the text "True" or
        // "False". A seen campaign 42 therefore gives "TargetedMobilePopupCampaignID": "42",
        // "seenByUser": "True".
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""TargetedMobilePopupCampaignID"": """ + inputModel.TargetedMobilePopupCampaignID.ToString() + @""",""seenByUser"": """ + inputModel.SeenByUser.ToString() + @""",""prioritizedTargetedMobilePopupCampaignID"": """ + inputModel.PrioritizedTargetedMobilePopupCampaignID.ToString() + @"""}";
        // Writes the campaign ID to the console each time the call is made.
        Console.WriteLine("MarkTargetedMobilePopupCampaignAsSeen: CampaignID=" + inputModel.TargetedMobilePopupCampaignID.ToString());
        var responseObject = await GetResponseModel("Account/MarkTargetedMobilePopupCampaignAsSeen", payload);
        return responseObject;
    }

    /// <summary>
    /// JsonArray.Create wraps the JsonElement in Data as a JsonArray. It throws
    /// InvalidOperationException when Data is an object or other non-array value, and nothing here
    /// catches that. The default-option Deserialize then matches property names case-sensitively,
    /// so reply keys must use the same casing as the IncompletePurchase properties.
    /// </summary>
    public async Task<IEnumerable<IncompletePurchase>> GetIncompletePurchasesForUser(MyTeamsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Team/GetIncompletePurchasesForUser", payload);
        var returnValue = JsonSerializer.Deserialize<IList<IncompletePurchase>>(JsonArray.Create((JsonElement)responseModel.Data));
        return returnValue;
    }

    /// <summary>
    /// Same array unwrapping as GetIncompletePurchasesForUser. A Data that is not a JSON array
    /// throws to the caller.
    /// </summary>
    public async Task<IEnumerable<TeamStateSummaryItem>> GetTeamsStateSummaryVMForMobile(MyTeamsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Team/GetTeamsStateSummaryVMForMobile", payload);
        var returnValue = JsonSerializer.Deserialize<IList<TeamStateSummaryItem>>(JsonArray.Create((JsonElement)responseModel.Data));
        return returnValue;
    }

    /// <summary>
    /// Deserializes the Data object straight into WithdrawalRequest with default options, so reply
    /// keys must match the property names exactly. The transaction ID is sent as a quoted string.
    /// </summary>
    public async Task<WithdrawalRequest> GetWithdrawalRequest(WithdrawalRequestInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""withdrawalRequestAccountTranID"": """ + inputModel.WithdrawalRequestAccountTranID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Account/GetWithdrawalRequest", payload);
        var returnValue = JsonSerializer.Deserialize<WithdrawalRequest>((JsonElement)responseModel.Data);
        return returnValue;
    }

    /// <summary>
    /// Sends the same session and transaction ID body as GetWithdrawalRequest. The caller reads the
    /// outcome from the returned ResponseModel's fields.
    /// </summary>
    public async Task<ResponseModel> ResendWithdrawalRequestConfirmationEmail(WithdrawalRequestInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""withdrawalRequestAccountTranID"": """ + inputModel.WithdrawalRequestAccountTranID.ToString() + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/ResendWithdrawalRequestConfirmationEmail", payload);
		return responseModel;
	}  

    /// <summary>
    /// Reads the saved My Teams filters as a JSON array. The same array rule applies as in
    /// GetIncompletePurchasesForUser.
    /// </summary>
    public async Task<IEnumerable<MobileMyTeamsFilter>> GetMyTeamsFilters(MyTeamsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Team/GetSiteUserMobileMyTeamsFilters", payload);
        var returnValue = JsonSerializer.Deserialize<IList<MobileMyTeamsFilter>>(JsonArray.Create((JsonElement)responseModel.Data));
        return returnValue;
    }

    /// <summary>
    /// Both the filter ID and its value go through ToString and are quoted. A bool value, for
    /// example, goes out as "True" or "False", and the server has to parse them back.
    /// </summary>
    public async Task<ResponseModel> SetMyTeamsLeaguesFiltersValue(MyTeamsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""myTeamsLeagueFilterID"": """ + inputModel.MyTeamsLeagueFilterID.ToString() + @""",""filterValue"": """ + inputModel.FilterValue.ToString() + @"""}";
        var returnValue = await GetResponseModelNewtonsoft("Team/SetMyTeamsLeaguesFiltersValue", payload);
        return returnValue;
    }

    /// <summary>
    /// Returns the Data text. Through Json.NET a JSON string arrives as a plain string, so this
    /// yields the message itself, while an object or array yields its indented JSON text.
    /// </summary>
    public async Task<string> GetAdminMsg(MyTeamsInputModel inputModel)
	{
        var payload = @"{""SessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetAdminMsgVM", payload);
        return responseModel.Data.ToString();
    }

    /// <summary>
    /// Data arrives as a Json.NET token. ToString turns it back into JSON text, and JsonNode.Parse
    /// re-reads that text with System.Text.Json so the result can be deserialized with the
    /// SiteMessage mapping. Every Data.ToString-then-JsonNode.Parse pair in this class bridges the
    /// two libraries in this way.
    /// </summary>
    public async Task<IEnumerable<SiteMessage>> GetSiteMessagesForMobileVM(CommishAdminMessageInputModel inputModel)
    {
        var payload = @"{""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""siteMessageID"": """ + inputModel.SiteMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetSiteMessagesForMobileVM", payload);

        IEnumerable<SiteMessage> returnValue = JsonSerializer.Deserialize<IEnumerable<SiteMessage>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    /// <summary>
    /// Uses the same body as GetSiteMessagesForMobileVM: the site user and message IDs, with no
    /// session ID.
    /// </summary>
    public async Task<ResponseModel> MarkSiteMessageAsViewedForUser(CommishAdminMessageInputModel inputModel)
    {
        var payload = @"{""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""siteMessageID"": """ + inputModel.SiteMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/MarkSiteMessageAsViewedForUser", payload);
        return responseModel;
    }

    /// <summary>
    /// Loads the ads for one carousel. Any exception, including a failed call whose Data cannot be
    /// cast or a reply that is not an array, produces an empty list instead of propagating.
    /// </summary>
    public async Task<IEnumerable<MobileBannerAd>> GetMobileBannerAdsForCarousel(MobileBannerAdsInputModel inputModel)
    {
        try
        {
            var payload = @"{""CarouselID"": """ + inputModel.CarouselID.ToString() + @""" }";
            var responseModel = await GetResponseModel("Account/GetMobileBannerAdsForCarousel", payload);
            var returnValue = JsonSerializer.Deserialize<IEnumerable<MobileBannerAd>>((JsonElement)responseModel.Data);
            return returnValue;
        }
        catch (Exception)
        {
            return new List<MobileBannerAd>();
        }
    }

    /// <summary>
    /// Sends only the session. The carousel that gets hidden is decided by the server.
    /// </summary>
    public async Task<ResponseModel> HideCarousel(MyTeamsInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Account/HideCarousel", payload);
        return responseModel;
    }

    /// <summary>
    /// Posts an empty body. Request failures come back as the failure record built by
    /// GetResponseModel, so the caller checks APICallCompletedSuccessfully rather than catching.
    /// </summary>
    public async Task<ResponseModel> GetSystemOutageStatus()
	{
        try
        {
            var responseModel = await GetResponseModel("Account/GetSystemOutageStatus", string.Empty);
            return responseModel;
        }
        catch (Exception)
        {
            return new ResponseModel();
        }
    }


    /// <summary>
    /// Takes the session ID as a bare string and maps the Data object onto SessVars with
    /// case-sensitive default options.
    /// </summary>
    public async Task<SessVars> GetSessVars(string sessionID)
    {
        var payload = @"{""sessionID"": """ + sessionID + @"""}";
        var responseModel = await GetResponseModel("Account/GetSessVars", payload);
        var returnValue = JsonSerializer.Deserialize<SessVars>((JsonElement)responseModel.Data);
        return returnValue;
    }

    /// <summary>
    /// Email and password are escaped with JsonString, so a password containing a quote, such as
    /// a"b, is sent as a\"b and arrives intact. The session ID is inserted as-is.
    /// </summary>
    public async Task<ResponseModel> LoginPreMFA(LoginCredentialsInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""email"": """ + JsonString(inputModel.Email) + @""",""password"": """ + JsonString(inputModel.Password) + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/LoginPreMFA", payload);
		return responseModel;
	}

    /// <summary>
    /// Sends the same body as LoginPreMFA to the plain login endpoint. The two differ only in the
    /// endpoint the server runs.
    /// </summary>
    public async Task<ResponseModel> Login(LoginCredentialsInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""email"": """ + JsonString(inputModel.Email) + @""",""password"": """ + JsonString(inputModel.Password) + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/Login", payload);
		return responseModel;
	}

    /// <summary>
    /// Sends only the email, under the capitalised key Email, over the Json.NET path, so a
    /// non-success status still returns a parsed model.
    /// </summary>
    public async Task<ResponseModel> CheckMFALoginPage(MFAInputModel inputModel)
    {
        var payload = @"{""Email"": """ + JsonString(inputModel.Email) + @"""}";
        ResponseModel responseModel = await GetResponseModelNewtonsoft("Account/CheckMFALoginPage", payload);
        return responseModel;
    }

    /// <summary>
    /// Returns only ResultCode. After a failed request this is the failure record's default value,
    /// which the caller cannot tell apart from a real code of that value.
    /// </summary>
    public async Task<int> ResendMFA(MFAInputModel inputModel)
    {
        var payload = @"{""Email"": """ + JsonString(inputModel.Email) + @""",""SessionID"": """ + inputModel.SessionID + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/ResendMFA", payload);
        return responseModel.ResultCode;
    }

    /// <summary>
    /// Sends the same email and session body as ResendMFA but returns the whole model, so the
    /// caller can read Status and Message as well as the code.
    /// </summary>
    public async Task<ResponseModel> CreateMFACode(MFAInputModel inputModel)
    {
        var payload = @"{""Email"": """ + JsonString(inputModel.Email) + @""",""SessionID"": """ + inputModel.SessionID + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/CreateMFACode", payload);
        return responseModel;
    }

    /// <summary>
    /// Turns Data into an int with Convert.ToInt32. A JSON integer arrives from Json.NET as a long
    /// and converts directly, a numeric string such as "3" is parsed, and an unset Data gives 0. A
    /// non-numeric string throws FormatException to the caller.
    /// </summary>
    public async Task<int> ValidateMFACode(MFAInputModel inputModel)
    {
        var payload = @"{""Email"": """ + JsonString(inputModel.Email) + @""",""MFACode"": """ + JsonString(inputModel.MFACode) + @""",""SessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/ValidateMFACode", payload);
        return Convert.ToInt32(responseModel.Data);
    }

	public async Task<ResponseModel> Logout(LogoutInputModel inputModel)
	{
        // Sends only the session ID. Any local session state is left for the caller to clear.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/Logout", payload);
		return responseModel;
	}

    public async Task<ResponseModel> CheckAppDownloadTracker(AppDownloadTrackerInputModel inputModel)
	{
        // AppVersion goes through ToString and is quoted. The device platform and version strings
        // are inserted without escaping.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""appVersion"": """ + inputModel.AppVersion.ToString() + @""",""devicePlatform"": """ + inputModel.DevicePlatform + @""",""deviceVersion"": """ + inputModel.DeviceVersion + @"""}";
		ResponseModel responseModel = await GetResponseModel("Account/CheckAppDownloadTracker", payload);
		return responseModel;
	}

	/// <summary>
	/// Maps the Data array directly through the JsonElement cast. Unlike the JsonArray.Create
	/// calls, this works for any JSON shape that fits IEnumerable&lt;MembershipRole&gt;.
	/// </summary>
	public async Task<IEnumerable<MembershipRole>> GetMembershipRolesForUser(string sessionID)
	{
        var payload = @"{""sessionID"": """ + sessionID + @"""}";
        var responseModel = await GetResponseModel("Account/GetMembershipRolesForUser", payload);
        var returnValue = JsonSerializer.Deserialize<IEnumerable<MembershipRole>>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> ForgotPassword(LoginCredentialsInputModel inputModel)
	{
        // Sends the session and the escaped email. The reset itself happens on the server.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""email"": """ + JsonString(inputModel.Email) + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/ForgotPassword", payload);
		return responseModel;
	}

	public async Task<RegistrationViewModel> GetRegistrationViewModel()
	{
		// Posts an empty body and maps the Data object onto RegistrationViewModel.
		var responseModel = await GetResponseModel("Account/GetRegistrationViewModel", string.Empty);
		var returnValue = JsonSerializer.Deserialize<RegistrationViewModel>((JsonElement)responseModel.Data);
		return returnValue;
    }

	/// <summary>
	/// Builds the full registration record. Every text field goes through JsonString, while the
	/// coordinates are quoted ToString values, unlike AddFunds and GeolocationCheck, which send
	/// them as bare numbers.
	/// </summary>
	public async Task<ResponseModel> RegisterNewUserWithVerification(RegisterUserInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""email"": """ + JsonString(inputModel.Email) + @""",""firstName"": """ + JsonString(inputModel.FirstName) + @""",""lastName"": """ + JsonString(inputModel.LastName) + @""",""address1"": """ + JsonString(inputModel.Address1) + @""",""address2"": """ + JsonString(inputModel.Address2) + @""",""city"": """ + JsonString(inputModel.City) + @""",""stateCode"": """ + JsonString(inputModel.StateCode) + @""",""zipcode"": """ + JsonString(inputModel.ZipCode) + @""",""countryCode"": """ + JsonString(inputModel.CountryCode) + @""",""phoneNumber"": """ + JsonString(inputModel.PhoneNumber) + @""",""username"": """ + JsonString(inputModel.Username) + @""",""password"": """ + JsonString(inputModel.Password) + @""",""whereDidYouHearAboutUs"": """ + JsonString(inputModel.WhereDidYouHearAboutUs) + @""",""registrationPromoCode"": """ + JsonString(inputModel.RegistrationPromoCode) + @""",""dob"": """ + JsonString(inputModel.Dob) + @""",""longitude"": """ + inputModel.Longitude.ToString() + @""",""latitude"": """ + inputModel.Latitude.ToString() + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/RegisterUserWithVerification", payload);
		return responseModel;
	}

    /// <summary>
    /// Sends only the credentials and the session, so the profile details can be posted later
    /// through SaveDetailsForUnverifiedUser.
    /// </summary>
    public async Task<ResponseModel> RegisterNewUserWithoutVerification(RegisterUserInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""email"": """ + JsonString(inputModel.Email) + @""",""username"": """ + JsonString(inputModel.Username) + @""",""password"": """ + JsonString(inputModel.Password) + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/RegisterUserWithoutVerification", payload);
        return responseModel;
    }

    /// <summary>
    /// Keys the profile to the pending email address instead of a username or password. The key is
    /// zipCode here, whereas RegisterNewUserWithVerification sends zipcode.
    /// </summary>
    public async Task<ResponseModel> SaveDetailsForUnverifiedUser(RegisterUserInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""pendingUserEmailAddress"": """ + JsonString(inputModel.PendingUserEmailAddress) + @""",""firstName"": """ + JsonString(inputModel.FirstName) + @""",""lastName"": """ + JsonString(inputModel.LastName) + @""",""address1"": """ + JsonString(inputModel.Address1) + @""",""address2"": """ + JsonString(inputModel.Address2) + @""",""city"": """ + JsonString(inputModel.City) + @""",""stateCode"": """ + JsonString(inputModel.StateCode) + @""",""zipCode"": """ + JsonString(inputModel.ZipCode) + @""",""countryCode"": """ + JsonString(inputModel.CountryCode) + @""",""phoneNumber"": """ + JsonString(inputModel.PhoneNumber) + @""",""dob"": """ + JsonString(inputModel.Dob) + @""",""whereDidYouHearAboutUs"": """ + JsonString(inputModel.WhereDidYouHearAboutUs) + @""",""longitude"": """ + inputModel.Longitude.ToString() + @""",""latitude"": """ + inputModel.Latitude.ToString() + @"""}";
        ResponseModel responseModel = await GetResponseModel("Account/SaveDetailsForUnverifiedUser", payload);
        return responseModel;
    }

	/// <summary>
	/// Uses the key names address, state, zip and country, which differ from the registration
	/// calls. The site user ID and the coordinates are quoted ToString values.
	/// </summary>
	public async Task<ResponseModel> VerifyUserIdentity(UserVerificationPendingInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""firstName"": """ + JsonString(inputModel.FirstName) + @""",""lastName"": """ + JsonString(inputModel.LastName) + @""",""address"": """ + JsonString(inputModel.Address) + @""",""address2"": """ + JsonString(inputModel.Address2) + @""",""city"": """ + JsonString(inputModel.City) + @""",""state"": """ + JsonString(inputModel.State) + @""",""zip"": """ + JsonString(inputModel.Zip) + @""",""country"": """ + JsonString(inputModel.Country) + @""",""phoneNumber"": """ + JsonString(inputModel.PhoneNumber) + @""",""dob"": """ + JsonString(inputModel.Dob) + @""",""longitude"": """ + inputModel.Longitude.ToString() + @""",""latitude"": """ + inputModel.Latitude.ToString() + @"""}";
		ResponseModel responseModel = await GetResponseModel("Account/VerifyUserIdentity", payload);
		return responseModel;
    }

    /// <summary>
    /// Looks up the pending-verification view by email alone, with no session ID.
    /// </summary>
    public async Task<UserVerificationPendingVM> GetUserVerificationPendingVM(UserVerificationPendingInputModel inputModel)
    {
        var payload = @"{""userVerificationPendingEmail"": """ + JsonString(inputModel.UserVerificationPendingEmail) + @"""}";
        var responseModel = await GetResponseModel("Account/GetUserVerificationPendingVM", payload);
        var returnValue = JsonSerializer.Deserialize<UserVerificationPendingVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    /// <summary>
    /// Maps the Data object onto UserProfileViewModel with case-sensitive default options.
    /// </summary>
    public async Task<UserProfileViewModel> GetUserProfile(SessVarsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Account/GetUserProfile", payload);
        var returnValue = JsonSerializer.Deserialize<UserProfileViewModel>((JsonElement)responseModel.Data);
        return returnValue;
    }

    /// <summary>
    /// Returns the raw Json.NET model, so the caller unpacks the balance from Data itself.
    /// </summary>
    public async Task<ResponseModel> GetUserAccountBalance(AddFundsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GetUserAccountBalance", payload);
        return responseModel;
    }

    /// <summary>
    /// Coordinates go out as bare JSON numbers. Data is deserialized only when Status is true. In
    /// every case the reply's Message, Status and ResultCode are copied onto the result, so a
    /// refusal still returns a settings object carrying the server's message, for example Status
    /// false with the message in Msg and default settings otherwise.
    /// </summary>
    public async Task<AddFundsSettings> GetAddFundsSettings(AddFundsInputModel inputModel)
	{
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""longitude"": " + inputModel.Longitude.ToString() + @",""latitude"": " + inputModel.Latitude.ToString() + @"}";
		var responseModel = await GetResponseModel("Account/GetAddFundsSettings", payload);
		AddFundsSettings returnValue = new AddFundsSettings();
		// Skipping deserialization when Status is false means a refusal whose Data is not a
		// settings object does not throw.
		if (responseModel.Status)
		{
			returnValue = JsonSerializer.Deserialize<AddFundsSettings>((JsonElement)responseModel.Data);
		}
		returnValue.Msg = responseModel.Message;
		returnValue.Status = responseModel.Status;
		returnValue.ResultCode = responseModel.ResultCode;
		return returnValue;
    }

	public async Task<ResponseModel> AddFunds(AddFundsInputModel inputModel)
	{
        // Card and billing fields go through JsonString. DepositAmount is therefore also
        // ToString-ed and quoted, while longitude and latitude are bare numbers. The call uses the
        // Json.NET path, so a non-success status still yields a parsed model with the flag set.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""depositAmount"": """ + JsonString(inputModel.DepositAmount) + @""",""ccNameOnCard"": """ + JsonString(inputModel.CCNameOnCard) + @""",""ccType"": """ + JsonString(inputModel.CCType) + @""",""ccNumber"": """ + JsonString(inputModel.CCNumber) + @""",""ccExpiryMonth"": """ + JsonString(inputModel.CCExpiryMonth) + @""",""ccExpiryYear"": """ + JsonString(inputModel.CCExpiryYear) + @""",""billingAddress"": """ + JsonString(inputModel.BillingAddress) + @""",""billingCity"": """ + JsonString(inputModel.BillingCity) + @""",""billingStateProv"": """ + JsonString(inputModel.BillingStateProv) + @""",""billingZIP"": """ + JsonString(inputModel.BillingZIP) + @""",""billingCountry"": """ + JsonString(inputModel.BillingCountry) + @""",""longitude"": " + inputModel.Longitude.ToString() + @",""latitude"": " + inputModel.Latitude.ToString() + @",""depositState"": """ + JsonString(inputModel.DepositState) + @"""}";
		ResponseModel responseModel = await GetResponseModelNewtonsoft("Account/AddFunds", payload);
		return responseModel;
	}

    public async Task<ValidateDeposit> ValidateDeposit(ValidateDepositInputModel inputModel)
	{
        // Coordinates and amount are quoted ToString values here. Data is deserialized only when
        // Status is true, and Status, Message and ResultCode are then copied over, following the
        // same pattern as GetAddFundsSettings but into a Message field rather than Msg.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""depositLocationLatitude"": """ + inputModel.DepositLocationLatitude.ToString() + @""",""depositLocationLongitude"": """ + inputModel.DepositLocationLongitude.ToString() + @""",""depositAmount"": """ + inputModel.DepositAmount.ToString() + @"""}";
		var responseModel = await GetResponseModel("Account/ValidateDeposit", payload);
		ValidateDeposit returnValue = new ValidateDeposit();
		if (responseModel.Status)
		{
			returnValue = JsonSerializer.Deserialize<ValidateDeposit>((JsonElement)responseModel.Data);
		}
		returnValue.Status = responseModel.Status;
		returnValue.Message = responseModel.Message;
		returnValue.ResultCode = responseModel.ResultCode;
		return returnValue;
	}

    public async Task<ResponseModel> SubmitExceptionForm(SubmitExceptionFormInputModel inputModel)
	{
        // FormElementsSerialized is placed between quotes without escaping, so it reaches the
        // server as whatever text the caller serialized.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""exceptionFormID"": """ + inputModel.ExceptionFormID.ToString() + @""",""formElementsSerialized"": """ + inputModel.FormElementsSerialized + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/SubmitExceptionForm", payload);
		return responseModel;
	}

	public async Task<WithdrawalRequestViewModel> GetWithdrawalRequestVM(WithdrawalRequestInputModel inputModel)
	{
        // Sends only the session and maps the Data object onto the withdrawal view model.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Account/GetWithdrawalRequestVM", payload);
        var returnValue = JsonSerializer.Deserialize<WithdrawalRequestViewModel>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> SubmitWithdrawalRequest(WithdrawalRequestInputModel inputModel)
	{
        // Amount and WithdrawalType go through ToString. Account, routing and address fields are
        // escaped. The call uses the Json.NET path.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""amount"": """ + inputModel.Amount.ToString() + @""",""withdrawalType"": """ + inputModel.WithdrawalType.ToString() + @""",""accountNumber"": """ + JsonString(inputModel.AccountNumber) + @""",""routingNumber"": """ + JsonString(inputModel.RoutingNumber) + @""",""address1"": """ + JsonString(inputModel.Address1) + @""",""address2"": """ + JsonString(inputModel.Address2) + @""",""city"": """ + JsonString(inputModel.City) + @""",""state"": """ + JsonString(inputModel.State) + @""",""zip"": """ + JsonString(inputModel.Zip) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/SubmitWithdrawalRequest", payload);
		return responseModel;
	}

    public async Task<ResponseModel> UpdateUserProfile(UserProfileInputModel inputModel)
	{
        // Sends every profile field in one body, including the old password and both copies of the
        // new one. Which changes are applied is decided by the server.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""displayName"": """ + JsonString(inputModel.DisplayName) + @""",""oldPassword"": """ + JsonString(inputModel.OldPassword) + @""",""newPassword"": """ + JsonString(inputModel.NewPassword) + @""",""newPasswordConfirm"": """ + JsonString(inputModel.NewPasswordConfirm) + @""",""emailAddress"": """ + JsonString(inputModel.EmailAddress) + @""",""firstName"": """ + JsonString(inputModel.FirstName) + @""",""lastName"": """ + JsonString(inputModel.LastName) + @""",""address1"": """ + JsonString(inputModel.Address1) + @""",""address2"": """ + JsonString(inputModel.Address2) + @""",""city"": """ + JsonString(inputModel.City) + @""",""state"": """ + JsonString(inputModel.State) + @""",""zip"": """ + JsonString(inputModel.ZIP) + @""",""country"": """ + JsonString(inputModel.Country) + @""",""phoneNumber"": """ + JsonString(inputModel.PhoneNumber) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/UpdateUserProfile", payload);
		return responseModel;
	}

	public async Task<ResponseModel> CreateChangeEmailAddressRequest(SessVarsInputModel inputModel)
	{
        // Sends only the session and returns the Json.NET model, whose Status and Message carry
        // the outcome.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/CreateChangeEmailAddressRequest", payload);
		return responseModel;
	}   
    
    public async Task<ResponseModel> CreateChangePhoneNumberRequest(SessVarsInputModel inputModel)
	{
        // Uses the capitalised key SessionID, unlike the camel-case sessionID used in
        // CreateChangeEmailAddressRequest.
        var payload = @"{""SessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/CreateChangePhoneNumberRequest", payload);
		return responseModel;
	}

	public async Task<ResponseModel> CloseYourAccount(SessVarsInputModel inputModel)
	{
        // Sends only the session. The account state change happens on the server.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/CloseYourAccount", payload);
		return responseModel;
	}  
    
	public async Task<ResponseModel> DeactivateYourAccount(SelfExclusionInputModel inputModel)
	{
        // DurationInMonths goes through ToString and is sent as a quoted string, for example "6".
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""durationInMonths"": """ + inputModel.DurationInMonths.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/DeactivateYourAccount", payload);
		return responseModel;
	}

    public async Task<MobileDeviceNotification> GetMobileNotification(NotificationInputModel inputModel)
    {
        // Fetches one notification by ID and maps the Data object with case-sensitive default
        // options.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""notificationID"": """ + inputModel.NotificationID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/GetMobileNotification", payload);
        var returnValue = JsonSerializer.Deserialize<MobileDeviceNotification>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<IEnumerable<CALMEDORLeagueTypeCategory>> GetLeagueCategories()
	{
        // Data must be an object holding a LeagueTypeCategories array. GetProperty is
        // case-sensitive and throws KeyNotFoundException when the key is missing, and
        // JsonArray.Create throws when its value is not an array.
        var responseModel = await GetResponseModel("DraftLobby/GetLeagueCategories", string.Empty);
        var returnValue = JsonSerializer.Deserialize<IList<CALMEDORLeagueTypeCategory>>(JsonArray.Create(((JsonElement)responseModel.Data).GetProperty("LeagueTypeCategories")));
        return returnValue;
	}

	public async Task<IEnumerable<DraftLobbyLeague>> GetLeaguesForCategory(LeagueTypeCategoryInputModel inputModel)
	{
        // Maps the Data array directly through the JsonElement cast, with the category ID as a
        // quoted string.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""calmedorLeagueTypeCategoryID"": """ + inputModel.CALMEDORLeagueTypeCategoryID.ToString() + @"""}";
        var responseModel = await GetResponseModel("DraftLobby/GetLeaguesForCategory", payload);
		IEnumerable<DraftLobbyLeague> returnValue = JsonSerializer.Deserialize<IEnumerable<DraftLobbyLeague>>((JsonElement)responseModel.Data);
        return returnValue;
    }
       
    public async Task<CALMEDORLeagueTypeCategory> GetLeagueTypeCategoryVM(LeagueTypeCategoryInputModel inputModel)
	{
		// GetLeagues and ApplyFilters go out as "True" or "False". The filter strings are inserted
		// unescaped between quotes.
		var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""calmedorLeagueTypeCategoryID"": """ + inputModel.CALMEDORLeagueTypeCategoryID.ToString() + @""",""getLeagues"": """ + inputModel.GetLeagues.ToString() + @""",""applyFilters"": """ + inputModel.ApplyFilters.ToString() + @""",""draftSpeedTypeSatelliteFilters"": """ + inputModel.DraftSpeedTypeSatelliteFilters + @""",""draftDaySatelliteFilters"": """ + inputModel.DraftDaySatelliteFilters + @""",""leagueFormatSatelliteFilters"": """ + inputModel.LeagueFormatSatelliteFilters + @""",""entryFeeSatelliteFilters"": """ + inputModel.EntryFeeSatelliteFilters + @""",""draftTypeDynastyFilters"": """ + inputModel.DraftTypeDynastyFilters + @""",""entryFeeDynastyFilters"": """ + inputModel.EntryFeeDynastyFilters + @"""}";
        var responseModel = await GetResponseModel("DraftLobby/GetLeagueTypeCategoryVM", payload);
        var returnValue = JsonSerializer.Deserialize<CALMEDORLeagueTypeCategory>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<ResponseModel> GetPrizeInfo(PrizeInfoInputModel inputModel)
	{
        // Sends the league type ID and entry fee as quoted strings, with no session ID. The caller
        // reads the prize data from Data.
        var payload = @"{""calmedorLeagueTypeID"": """ + inputModel.CALMEDORLeagueTypeID.ToString() + @""",""entryFee"": """ + inputModel.EntryFee.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftLobby/GetPrizeInfo", payload);
		return responseModel;
	}

    public async Task<ResponseModel> GetPrizeIconInfoForLeague(PrizeInfoInputModel inputModel)
	{        
		// Sends only the league ID. The prize icon details come back in Data for the caller.
		var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftLobby/GetPrizeIconInfoForLeague", payload);
		return responseModel;
    }

    public async Task<ResponseModel> GeolocationCheck(GeolocationCheckInputModel inputModel)
    {
        // Longitude and latitude are bare numbers. A reading of -115.17 and 36.1 gives
        // "longitude": -115.17,"latitude": 36.1.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""longitude"": " + inputModel.Longitude.ToString() + @",""latitude"": " + inputModel.Latitude.ToString() + @"}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GeolocationCheck", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GeolocationCheckPlayerOne(GeolocationCheckInputModel inputModel)
    {
        // Sends the same body as GeolocationCheck to a separate endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""longitude"": " + inputModel.Longitude.ToString() + @",""latitude"": " + inputModel.Latitude.ToString() + @"}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GeolocationCheckPlayerOne", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GetJoinLeagueRequestInfo(JoinLeagueRequestInputModel inputModel)
    {
        // Coordinates are bare numbers, while IgnoreCredit is the quoted text "True" or "False".
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""longitude"": " + inputModel.Longitude.ToString() + @",""latitude"": " + inputModel.Latitude.ToString() + @",""ignoreCredit"":""" + inputModel.IgnoreCredit.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GetJoinLeagueRequestInfo", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GetPlayoffChallengeContestsPurchaseInfoVM(PlayoffChallengeContestsPurchaseRequestInputModel inputModel)
	{
        // Sends only the session and returns the Json.NET model. The purchase info is read from
        // Data by the caller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayoffChallenge/GetPlayoffChallengeContestsPurchaseInfoVM", payload);
		return responseModel;
	}

    public async Task<ResponseModel> JoinPlayoffChallengeContests(JoinPlayoffChallengeContestsInputModel inputModel)
	{
        // The team counts and the contests-purchase flag are quoted ToString values, while
        // PurchaseTotal is a bare number. A total of 235 is sent as "purchaseTotal": 235.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""drContestsPurchase"": """ + inputModel.DRContestsPurchase.ToString() + @""",""numberOf200DollarTeamsToPurchase"": """ + inputModel.NumberOf200DollarTeamsToPurchase.ToString() + @""",""numberOf35DollarTeamsToPurchase"": """ + inputModel.NumberOf35DollarTeamsToPurchase.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @""",""coManager"": """ + inputModel.CoManager.ToString() + @""",""coManagerName"": """ + JsonString(inputModel.CoManagerName) + @""",""coManagerEmail"": """ + JsonString(inputModel.CoManagerEmail) + @""",""purchaseTotal"": " + inputModel.PurchaseTotal.ToString() + @",""manualPromoCodeApplied"": """ + JsonString(inputModel.ManualPromoCodeApplied) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayoffChallenge/JoinPlayoffChallengeContests", payload);
		return responseModel;
	}

    public async Task<PromoCodeValidationResponse> ValidatePromoCode(PromoCodeValidationInputModel inputModel)
    {
        // Goes through the System.Text.Json path and maps the Data object onto
        // PromoCodeValidationResponse. Both promo codes are escaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""promoCode"": """ + JsonString(inputModel.PromoCode) + @""",""otherPromoCodeOnPurchase"": """ + JsonString(inputModel.OtherPromoCodeOnPurchase) + @"""}";
        var responseModel = await GetResponseModel("Account/ValidatePromoCode", payload);
        var returnValue = JsonSerializer.Deserialize<PromoCodeValidationResponse>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<PromoCodeValidationResponse> ValidatePromoCodeForDynastyOrphanPurchase(PromoCodeValidationInputModel inputModel)
    {
        // Validates the code against a dynasty purchase request instead of another code on the
        // same purchase.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""promoCode"": """ + JsonString(inputModel.PromoCode) + @""",""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Account/ValidatePromoCodeForDynastyOrphanPurchase", payload);
        var returnValue = JsonSerializer.Deserialize<PromoCodeValidationResponse>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> JoinLeague(JoinLeagueInputModel inputModel)
	{
        // Unlike most purchase calls, this one goes through GetResponseModel, so a non-success
        // status comes back as the failure record. PurchaseTotal is a bare number, and the boolean
        // options are quoted "True" or "False".
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @""",""coManager"": """ + inputModel.CoManager.ToString() + @""",""coManagerName"": """ + JsonString(inputModel.CoManagerName) + @""",""coManagerEmail"": """ + JsonString(inputModel.CoManagerEmail) + @""",""coManagerAtVegasDraft"": """ + inputModel.CoManagerAtVegasDraft.ToString() + @""",""depositPaymentOnly"": """ + inputModel.DepositPaymentOnly.ToString() + @""",""purchaseTotal"": " + inputModel.PurchaseTotal.ToString() + @",""manualPromoCodeApplied"": """ + JsonString(inputModel.ManualPromoCodeApplied) + @""",""ignoreCredit"":""" + inputModel.IgnoreCredit.ToString() + @"""}";
        var responseModel = await GetResponseModel("Account/JoinLeague", payload);
		return responseModel;
	}

	public async Task<IEnumerable<LeagueOpenSpots>> GetOpenSpotsSummaryForUpcomingLeagues()
	{
        // Posts an empty body and reads Data as a JSON array through JsonArray.Create.
        string payload = string.Empty;
        var responseModel = await GetResponseModel("DraftLobby/GetOpenSpotsSummaryForUpcomingLeagues", payload);
        var returnValue = JsonSerializer.Deserialize<IList<LeagueOpenSpots>>(JsonArray.Create((JsonElement)responseModel.Data));
        return returnValue;
     }

    public async Task<IEnumerable<TeamSummaryItemForMobile>> GetUsersTeamsForNav(SessVarsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        // On the System.Text.Json path, JsonElement.ToString of an array returns its raw JSON
        // text, so JsonNode.Parse works here just as it does with the Json.NET tokens.
        var responseModel = await GetResponseModel("Team/GetUsersTeamsForNav", payload);
        var returnValue = JsonSerializer.Deserialize<IList<TeamSummaryItemForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<DraftRoomEntryVM> GetDraftRoomDoorDetails(DraftRoomInputModel inputModel)
    {
        // Sends only the league ID, with no session. A Data that is not an object makes the
        // JObject cast throw to the caller.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftRoomDoorDetails", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DraftRoomEntryVM>();
    }

    public async Task<AllowUsersToExitLeagueViewModel> AllowUsersToExitLeague(ExitLeagueInputModel inputModel)
    {
        // The LTUID is inserted unescaped. The Data object maps onto the exit-permission view
        // model.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/AllowUsersToExitLeague", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<AllowUsersToExitLeagueViewModel>();
    }

    public async Task<UserExitFromLeagueViewModel> ExitLeague(ExitLeagueInputModel inputModel)
    {
        // Passes the whole ResponseModel to the view model's constructor, so status and message
        // handling happen there, not here.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/ExitLeague", payload);
        var returnValue = new UserExitFromLeagueViewModel(responseModel);
        return returnValue;
    }

    public async Task<DraftRoomMobileVM_DraftState> GetDraftState(DraftRoomInputModel inputModel)
    {
        // Sends only the league ID and maps the Data object onto the draft-state type.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftState", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DraftRoomMobileVM_DraftState>();
    }

    public async Task<DraftRoomViewModelForMobile> GetDraftRoomViewModel(DraftRoomInputModel inputModel)
    {
        // Keys the draft room by LTUID instead of league ID, unlike the other draft-room reads.
        var payload = @"{""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftRoomDetails", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DraftRoomViewModelForMobile>();
    }

    public async Task<bool> GetDraftOrderSetState(DraftRoomInputModel inputModel)
    {
        // Data's text goes through bool.TryParse. A JSON true arrives from Json.NET as a bool
        // whose text is "True", and that parses to true. TryParse writes false whenever parsing
        // fails, so any other text gives false despite the initial true.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftOrderSetState", payload);
        bool returnValue = true;
        bool.TryParse(responseModel.Data.ToString(), out returnValue);
        return returnValue;
    }

    public async Task<DraftOrderVMForDraftRoom> GetDraftOrderVMForDraftRoom(DraftRoomInputModel inputModel)
    {
        // Sends the league and team IDs and maps the Data object onto the draft-order view model.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftOrderVMForDraftRoom", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DraftOrderVMForDraftRoom>();
    }

    public async Task<IEnumerable<QueuedPlayerForMobile>> GetTeamDraftQueue(DraftRoomInputModel inputModel)
    {
        // Reads the team's queue array through the Json.NET-to-JsonNode bridge described at
        // GetSiteMessagesForMobileVM.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetTeamDraftQueue", payload);
        var returnValue = JsonSerializer.Deserialize<IList<QueuedPlayerForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<ResponseModel> AddPlayerToDraftQueue(DraftQueuePlayerInputModel inputModel)
    {
        // The player ID is inserted unescaped between quotes. The same body shape is used by
        // RemovePlayerFromDraftQueue and DraftPlayer.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/AddPlayerToDraftQueue", payload);
        return responseModel;
    }

    public async Task<ResponseModel> RemovePlayerFromDraftQueue(DraftQueuePlayerInputModel inputModel)
    {
        // Sends the same body as AddPlayerToDraftQueue to the removal endpoint.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/RemovePlayerFromDraftQueue", payload);
        return responseModel;
    }

    public async Task<IEnumerable<DraftRoomMobileVM_ChatMessage>> GetDraftRoomChatMessages(DraftRoomChatMessagesInputModel inputModel)
    {
        // Sends MostRecentChatID with the league, so the server can choose which messages to
        // return relative to that ID.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""mostRecentChatID"": """ + inputModel.MostRecentChatID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftRoomChatMessages", payload);
        var returnValue = JsonSerializer.Deserialize<IList<DraftRoomMobileVM_ChatMessage>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<DraftRoomMobileVM_DraftRoomEvent>> GetRecentDraftRoomEvents(DraftRoomInputModel inputModel)
    {
        // Reads the event array through the Json.NET-to-JsonNode bridge.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetRecentDraftRoomEvents", payload);
        var returnValue = JsonSerializer.Deserialize<IList<DraftRoomMobileVM_DraftRoomEvent>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<DraftRoomMobileVM_DraftedPlayer>> GetTeamRosterForDraftRoom(DraftRoomInputModel inputModel)
    {
        // Reads the team's drafted-player array through the Json.NET-to-JsonNode bridge.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetTeamRosterForDraftRoom", payload);
        var returnValue = JsonSerializer.Deserialize<IList<DraftRoomMobileVM_DraftedPlayer>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<RosterPositionDrafted>> GetTeamRosterSummary(DraftRoomInputModel inputModel)
    {
        // Shares its body and result type with GetRosterPositionsDraftedByTeam and differs only in
        // the endpoint.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetTeamRosterSummary", payload);
        var returnValue = JsonSerializer.Deserialize<IList<RosterPositionDrafted>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<DraftPickForMobile>> GetDraftHistoryForDraftRoom(DraftRoomInputModel inputModel)
    {
        // Sends a fixed pickRange value with the league ID. The caller has no way to choose
        // another range.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""pickRange"": ""Artist""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftHistoryForDraftRoom", payload);
        var returnValue = JsonSerializer.Deserialize<IList<DraftPickForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<Team>> GetLeagueTeams(DraftRoomInputModel inputModel)
    {
        // Reads the league's team array through the Json.NET-to-JsonNode bridge.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetLeagueTeams", payload);
        var returnValue = JsonSerializer.Deserialize<IList<Team>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }
    
    public async Task<ResponseModel> GetTeamAutoDraftState(AutoDraftStateInputModel inputModel)
    {
        // Returns the raw Json.NET model. The caller reads the auto-draft state from Data.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetTeamAutoDraftState", payload);        
        return responseModel;
    }

    public async Task<IEnumerable<RosterPositionDrafted>> GetRosterPositionsDraftedByTeam(DraftRoomInputModel inputModel)
    {
        // Reads the array of drafted roster positions through the bridge, with the same body as
        // GetTeamRosterSummary.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetRosterPositionsDraftedByTeam", payload);
        var returnValue = JsonSerializer.Deserialize<IList<RosterPositionDrafted>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<ResponseModel> DraftPlayer(DraftQueuePlayerInputModel inputModel)
	{
        // Makes the pick with the same body as the queue calls. The outcome is in the returned
        // model's Status and Message.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
		var responseModel = await GetResponseModelNewtonsoft("DraftRoom/DraftPlayer", payload);
		return responseModel;
	}

    public async Task<ResponseModel> InsertDraftRoomChatMessage(DraftRoomChatMessagesInputModel inputModel)
	{
        // Only the message text is escaped. The league, site user and team IDs are quoted ToString
        // values.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""message"": """ + JsonString(inputModel.Message) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/InsertDraftRoomChatMessage", payload);        
		return responseModel;
	}

    public async Task<UpcomingDraftPickRosterRequirementsViewModel> GetUpcomingDraftPickRosterRequirementsViewModel(DraftRoomInputModel inputModel)
    {
        // Maps the Data object onto the upcoming-pick roster requirements view model.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetUpcomingDraftPickRosterRequirementsViewModel", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<UpcomingDraftPickRosterRequirementsViewModel>();
    }

    public async Task<ResponseModel> SwapPlayersInDraftQueue(SwapQueuedPlayersInputModel inputModel)
    {
        // Both player IDs are inserted unescaped. The server swaps the two in the team's queue.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""movingPlayerID"": """ + inputModel.MovingPlayerID + @""",""replacedPlayerID"": """ + inputModel.ReplacedPlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/SwapPlayersInDraftQueue", payload);
        return responseModel;
    }

    public async Task<ResponseModel> SetTeamAutoDraftState(AutoDraftStateInputModel inputModel)
    {
        // AutoDraftState goes through ToString. For a bool this is the text "True" or "False".
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""autoDraftState"": """ + inputModel.AutoDraftState.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/SetTeamAutoDraftState", payload);
        return responseModel;
    }

    public async Task<ResponseModel> InsertDraftRoomHelpRequest(DraftRoomHelpRequestInputModel inputModel)
    {
        // Escapes the team name and sends it with the league and team IDs.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/InsertDraftRoomHelpRequest", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GetIncompletePurchaseVM(IncompletePurchaseInputModel inputModel)
    {
        // Sends the purchase ID as a quoted string and returns the raw model. The caller unpacks
        // Data.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""purchaseID"": """ + inputModel.PurchaseID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Account/GetIncompletePurchaseVM", payload);
        return responseModel;
    }

    public async Task<ResponseModel> PayRemainingBalanceForIncompletePurchase(IncompletePurchaseInputModel inputModel)
    {
        // Sends the same body as GetIncompletePurchaseVM to the payment endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""purchaseID"": """ + inputModel.PurchaseID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Account/PayRemainingBalanceForIncompletePurchase", payload);
        return responseModel;
    }

    public async Task<ResponseModel> CheckIfUserHasUnclaimedPrizes(SessVarsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        // Sends only the session. The answer is in the returned model's fields.
        var responseModel = await GetResponseModel("Account/CheckIfUserHasUnclaimedPrizes", payload);
        return responseModel;
    }

    public async Task<PrizeConfirmationVM> GetUserPrizeOptionsVM(UserPrizeOptionsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        // Maps the Data object onto PrizeConfirmationVM with case-sensitive default options.
        var responseModel = await GetResponseModel("Account/GetUserPrizeOptionsVM", payload);
        var returnValue = JsonSerializer.Deserialize<PrizeConfirmationVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> RedeemPrizes(RedeemPrizesInputModel inputModel)
    {
        // PrizeSelections is placed between quotes without escaping, as whatever text the caller
        // built.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""prizeSelections"": """ + inputModel.PrizeSelections + @"""}";
        var responseModel = await GetResponseModel("Account/RedeemPrizes", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GetDynastyTeamRenewalStatusVM(DynastyRenewalsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        // Returns the raw model. GetDynastyTeamRenewalVM is the typed read of renewal details.
        var responseModel = await GetResponseModel("Team/GetDynastyTeamRenewalStatusVM", payload);
        return responseModel;
    }

    public async Task<DynastyRenewalViewModel> GetDynastyTeamRenewalVM(DynastyRenewalsInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        // Maps the Data object onto DynastyRenewalViewModel.
        var responseModel = await GetResponseModel("Team/GetDynastyTeamRenewalVM", payload);
        var returnValue = JsonSerializer.Deserialize<DynastyRenewalViewModel>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> RenewDynastyTeam(DynastyRenewalsInputModel inputModel)
    {
        // NetEntryFee and CreditTranID are quoted ToString values. Only the team name is escaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @""",""creditTranID"": """ + inputModel.CreditTranID.ToString() + @""",""netEntryFee"": """ + inputModel.NetEntryFee.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/RenewDynastyTeam", payload);
        return responseModel;
    }

    public async Task<ResponseModel> OrphanDynastyTeam(DynastyRenewalsInputModel inputModel)
    {
        // SalePrice is a quoted ToString value, and the call goes to the DynastyForSale
        // controller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""salePrice"": """ + inputModel.SalePrice.ToString() + @"""}";
        var responseModel = await GetResponseModel("DynastyForSale/OrphanDynastyTeam", payload);
        return responseModel;
    }

    public async Task<ResponseModel> UnorphanDynastyTeam(DynastyRenewalsInputModel inputModel)
    {
        // Identifies the listing by its for-sale ID alone, with the session.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""dynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @"""}";
        var responseModel = await GetResponseModel("DynastyForSale/UnorphanDynastyTeam", payload);
        return responseModel;
    }

    public async Task<ResponseModel> RequestRenewalExtensionForDynastyTeam(DynastyRenewalsInputModel inputModel)
    {
        // Sends the session, league and team. The server decides whether an extension is granted.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("DynastyForSale/RequestRenewalExtensionForDynastyTeam", payload);
        return responseModel;
    }

    public async Task<ResponseModel> UpdateDynastyTeamForSalePrice(DynastyRenewalsInputModel inputModel)
    {
        // Sends the listing ID and the new SalePrice, both as quoted strings.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""dynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @""",""salePrice"": """ + inputModel.SalePrice.ToString() + @"""}";
        var responseModel = await GetResponseModel("DynastyForSale/UpdateDynastyTeamForSalePrice", payload);
        return responseModel;
    }

    public async Task<DynastyForSaleMobileVM> GetDynastyForSaleVM(DynastyForSaleInputModel inputModel)
    {
        // The bool flags are quoted "True" or "False". The player ID and filter strings are
        // inserted unescaped. Data is mapped onto the mobile view model with Json.NET.
        var payload = @"{""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""showWatchlistedTeamsOnly"": """ + inputModel.ShowWatchlistedTeamsOnly.ToString() + @""",""getRosteredPlayerPool"": """ + inputModel.GetRosteredPlayerPool.ToString() + @""",""searchPlayerID"": """ + inputModel.SearchPlayerID + @""",""leagueTypeFilters"": """ + inputModel.LeagueTypeFilters + @""",""entryFeeFilters"": """ + inputModel.EntryFeeFilters + @""",""otherFilters"": """ + inputModel.OtherFilters + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetDynastyForSaleVM", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DynastyForSaleMobileVM>();
    }

    public async Task<ResponseModel> DynastyForSaleAddTeamToWatchlist(DynastyWatchListInputModel inputModel)
    {
        // Uses capitalised keys and no session ID. The user is identified by SiteUserID.
        var payload = @"{""SiteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""DynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/DynastyForSaleAddTeamToWatchlist", payload);
        return responseModel;
    }

    public async Task<ResponseModel> DynastyForSaleRemoveTeamFromWatchlist(DynastyWatchListInputModel inputModel)
    {
        // Sends the same body as DynastyForSaleAddTeamToWatchlist to the removal endpoint.
        var payload = @"{""SiteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""DynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/DynastyForSaleRemoveTeamFromWatchlist", payload);
        return responseModel;
    }

    public async Task<List<int>> GetDynastyWatchlist(DynastyWatchListInputModel inputModel)
    {
        var payload = @"{""SiteUserID"": """ + inputModel.SiteUserID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetDynastyWatchlist", payload);
        // Data's JArray text is parsed again by Json.NET into List<int>. A reply of [12,57] gives
        // a list holding 12 and 57.
        List<int> returnValue = Newtonsoft.Json.JsonConvert.DeserializeObject<List<int>>(responseModel.Data.ToString());
        return returnValue;
    }

    public async Task<DynastyTeamForSaleInfoVM> GetDynastyTeamForSaleInfoVM(DynastyForSaleInputModel inputModel)
    {
        // Maps the Data object onto the listing-detail view model through the JObject cast.
        var payload = @"{""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""dynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetDynastyTeamForSaleInfoVM", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DynastyTeamForSaleInfoVM>();
    }

    public async Task<ResponseModel> CreateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
    {
        // Starts a purchase request for the listing and user. The returned model's Data carries
        // whatever the server sends back, for use in later calls.
        var payload = @"{""dynastyTeamForSaleID"": """ + inputModel.DynastyTeamForSaleID.ToString() + @""",""siteUserID"": """ + inputModel.SiteUserID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/CreateDynastyTeamForSalePurchaseRequest", payload);
        return responseModel;
    }

    public async Task<ResponseModel> ValidateDynastyTeamForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
    {
        // Sends only the purchase request ID and returns the raw model.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @"""}";            
        var responseModel = await GetResponseModelNewtonsoft("Team/ValidateDynastyTeamForSalePurchaseRequest", payload);
        return responseModel;
    }

    public async Task<DynastyTeamForSalePurchaseRequest> GetDynastyTeamForSalePurchaseRequestDetails(DynastyForSaleInputModel inputModel)
    {
        // Maps the Data object onto DynastyTeamForSalePurchaseRequest.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetDynastyTeamForSalePurchaseRequestDetails", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DynastyTeamForSalePurchaseRequest>();
    }

    public async Task<ResponseModel> ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
    {
        // Escapes only the promo code. The request, site user and league IDs are quoted ToString
        // values.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @""",""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""promoCode"": """ + JsonString(inputModel.PromoCode) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/ApplyPromoCodeToCALMEDORDynastyForSalePurchaseRequest", payload);
        return responseModel;
    }

    public async Task<DynastyTeamForSalePurchaseRequest> RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest(DynastyForSaleInputModel inputModel)
    {
        // Returns the purchase request as it stands after removal, read from the Data object.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/RemovePromoCodeFromCALMEDORDynastyForSalePurchaseRequest", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<DynastyTeamForSalePurchaseRequest>();
    }

    public async Task<ResponseModel> UserCancelsDynastyTeamForSalePendingPurchase(DynastyForSaleInputModel inputModel)
    {
        // Sends only the purchase request ID to cancel it.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/UserCancelsDynastyTeamForSalePendingPurchase", payload);
        return responseModel;
    }
    
    public async Task<ResponseModel> CompleteDynastyTeamForSalePurchaseRequest(DynastyTeamSalePurchaseInputModel inputModel)
    {
        // Completes the purchase with the escaped team name.
        var payload = @"{""dynastyTeamForSalePurchaseRequestID"": """ + inputModel.DynastyTeamForSalePurchaseRequestID.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/CompleteDynastyTeamForSalePurchaseRequest", payload);
        return responseModel;
    }

    public async Task<LeagueDetailsVMForMobile> GetLeagueDetailsVMForMobile(LeagueDetailsInputModel inputModel)
    {
        // Maps the Data object onto LeagueDetailsVMForMobile with Json.NET.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetLeagueDetailsVMForMobile", payload);
        var responseObject = (JObject)responseModel.Data;
        return responseObject.ToObject<LeagueDetailsVMForMobile>();
    }

    public async Task<string> GetCommishMsg(LeagueInputModel inputModel)
    {
        // Returns Data's text. A JSON string arrives as a plain string, so this yields the message
        // itself.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetCommishMsgVM", payload);
        return responseModel.Data.ToString();
    }

    public async Task<bool> CommishMessageInteract(MessageInteractInputModel inputModel)
    {
        // Convert.ToBoolean maps a Json.NET bool directly, parses the strings "true" and "false",
        // and gives false for an unset Data. Any other string throws FormatException.
        var payload = @"{""SiteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""LeagueID"": """ + inputModel.LeagueID.ToString() + @""",""MessageText"": """ + JsonString(inputModel.MessageText) + @""",""MessageType"": """ + inputModel.MessageType.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/CommishMessageInteractVM", payload);
        return Convert.ToBoolean(responseModel.Data);
    }

    public async Task<LineupViewModelForMobile> GetTeamLineup(TeamRosterInputModel inputModel)
    {
        // NFLWeek and SuperflexLeague are quoted ToString values, for example "nflWeek":
        // "7","superflexLeague": "False".
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @""",""superflexLeague"": """ + inputModel.SuperflexLeague.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetTeamLineup", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<LineupViewModelForMobile>();
        return returnValue;
    }

    public async Task<LineupSwapViewModelForMobile> GetTeamLineupSwapActions(TeamRosterSwapInputModel inputModel)
    {
        // Adds the selected player ID to the lineup body. The reply lists the swap actions open to
        // that player.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @""",""superflexLeague"": """ + inputModel.SuperflexLeague.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetTeamLineupSwapActions", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<LineupSwapViewModelForMobile>();
        return returnValue;
    }    
    
    public async Task<LineupSwapViewModelForMobile> GetTeamLineupSwapActionsForStartingSlot(TeamRosterSwapInputModel inputModel)
    {
        // Keys the swap lookup by starting slot label instead of player, with the same week and
        // league fields.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @""",""superflexLeague"": """ + inputModel.SuperflexLeague.ToString() + @""",""startingSlotLabel"": """ + inputModel.StartingSlotLabel + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetTeamLineupSwapActionsForStartingSlot", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<LineupSwapViewModelForMobile>();
        return returnValue;
    }

    public async Task<ResponseModel> ExecuteLineupAction(LineupActionInputModel inputModel)
    {
        // ActionType and ActionPlayerIsStarter go through ToString. The slot label and player IDs
        // are inserted unescaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @""",""actionType"": """ + inputModel.ActionType.ToString() + @""",""actionPlayerIsStarter"": """ + inputModel.ActionPlayerIsStarter.ToString() + @""",""targetSlotLabel"": """ + inputModel.TargetSlotLabel + @""",""playerIDSwappingWith"": """ + inputModel.PlayerIDSwappingWith + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/ExecuteLineupAction2026", payload);
        return responseModel;
    }

    public async Task<ResponseModel> TerminatePlayer(TerminatePlayerInputModel inputModel)
    {
        // Sends the session, LTUID and the player being terminated.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""terminatingPlayerID"": """ + inputModel.TerminatingPlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/TerminatePlayer", payload);
        return responseModel;
    }    
    
    public async Task<ResponseModel> DropPlayer(DropPlayerInputModel inputModel)
    {
        // Sends the session, LTUID and the player being dropped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/DropPlayer", payload);
        return responseModel;
    }

    public async Task<TeamRosterPopupVM> GetTeamRosterForCALMEDORLeaderboard(TeamRosterInputModel inputModel)
    {
        // Uses the System.Text.Json path and maps the Data object with case-sensitive default
        // options.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/GetTeamRosterForCALMEDORLeaderboard", payload);
        var returnValue = JsonSerializer.Deserialize<TeamRosterPopupVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> CheckForUnreadLeagueChatMessage(ChatInputModel inputModel)
    {
        // Returns the raw Json.NET model. The unread state is read from its fields.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Chat/CheckForUnreadLeagueChatMessage", payload);
        return responseModel;
    }

    public async Task<PlayerCardViewModelForMobile> GetPlayerCard(PlayerCardInputModel inputModel)
    {
        // Maps the Data object onto the player card type.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModel("Team/GetPlayerCard", payload);
        var returnValue = JsonSerializer.Deserialize<PlayerCardViewModelForMobile>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<string> CheckWatchlist(CheckWatchlistInputModel inputModel) 
	{
        // Returns Data's text. On this path a JSON string element's ToString yields the bare
        // value, and an object yields its raw JSON.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/CheckWatchListVM", payload);
        return responseModel.Data.ToString();
    }

    public async Task SaveWatchlistPLayer(CheckWatchlistInputModel inputModel)
	{
        // Returns nothing, so a failed save shows up only as an exception or not at all.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/SaveWatchListPlayerMobileVM", payload);
        responseModel.Data.ToString();
    }

    public async Task SaveWatchlistPLayerAllLeagues(SaveWatchListInputModel inputModel)
    {
        // The IDs and Indicator are concatenated without ToString. C# string concatenation calls
        // ToString on them anyway.
        var payload = @"{""LeagueID"": """ + inputModel.LeagueID + @""",""PlayerID"": """ + inputModel.PlayerID + @""",""TeamID"": """ + inputModel.TeamID + @""",""Indicator"": """ + inputModel.Indicator + @"""}";
        var responseModel = await GetResponseModel("Team/SaveWatchListPlayerAllLeagues", payload);
        responseModel.Data.ToString();
    }
    
    /// <summary>
    /// Reads the active offers as a JSON array through JsonArray.Create, which throws if Data is
    /// not an array.
    /// </summary>
    public async Task<IEnumerable<TradeOfferViewModelForMobile>> GetActiveTradeOffersForTeam(TradeOffersInputModel inputModel)
    {
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Trade/GetActiveTradeOffersForTeam", payload);
        var returnValue = JsonSerializer.Deserialize<IList<TradeOfferViewModelForMobile>>(JsonArray.Create((JsonElement)responseModel.Data));             
        return returnValue;
    }

    public async Task<TradeResponseModel> AcceptTradeOffer2021(CreateTradeOfferInputModel inputModel, int usersTeamID)
    {
        // TradeMessage goes through ToString before escaping. Result codes 4, 5 and 6 are the ones
        // handled below; other codes return the reply as is.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""tradeOfferID"": """ + inputModel.TradeOfferID.ToString() + @""",""tradeMessage"": """ + JsonString(inputModel.TradeMessage.ToString()) + @"""}";
        var tradeResponse = await GetTradeResponseModel("Trade/AcceptTradeOffer2021", payload);
        // For these codes Data holds either a team ID or a roster-validation object, and the block
        // works out which.
        if(tradeResponse.ResultCode == 4 || tradeResponse.ResultCode == 5 || tradeResponse.ResultCode == 6)
        {
            bool saveRosterInfo = true;
            
            try
            {
                int tradeResponseData = 0;
                // A numeric Data is treated as a team ID. An object Data has JSON text as its
                // string form, which does not parse, and so is taken as roster-validation info.
                bool isNumeric = int.TryParse(tradeResponse.Data.ToString(), out tradeResponseData);
                
                if (isNumeric)
                {
                    // With usersTeamID 812, a Data of 0 or 812 keeps the original result code and
                    // attaches no roster info.
                    if (tradeResponseData == 0 || tradeResponseData == usersTeamID)
                    {
                        saveRosterInfo = false;
                    }
                    else
                    {
                        // Any other team ID, for example 455, rewrites the result code to 99 and
                        // attaches no roster info, so callers can tell that case apart from 4 to
                        // 6.
                        saveRosterInfo = false;
                        tradeResponse.ResultCode = 99;
                    }
                }
            }
            catch(Exception ex)
            {

            }

            if (saveRosterInfo)
            {
                // Reached only when Data was not numeric. Its JSON object is mapped onto
                // TradeRosterValidationResult and attached to the response.
                TradeRosterValidationResult rosterInfo = JsonSerializer.Deserialize<TradeRosterValidationResult>((JsonElement)tradeResponse.Data);
                tradeResponse.RosterValidationInfo = rosterInfo;
            }
        }
        return tradeResponse;
    }

    public async Task<ResponseModel> RejectTradeOffer(TradeActionInputModel inputModel)
	{
        // Escapes the trade message. The league, team and offer IDs are quoted.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""tradeOfferID"": """ + inputModel.TradeOfferID.ToString() + @""",""tradeMessage"": """ + JsonString(inputModel.TradeMessage) + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Trade/RejectTradeOffer", payload);
        return responseModel;
    }

    public async Task<ResponseModel> WithdrawTradeOffer(TradeActionInputModel inputModel)
	{
        // Sends the offer and owning team. No message is sent.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""tradeOfferID"": """ + inputModel.TradeOfferID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Trade/WithdrawTradeOffer", payload);
        return responseModel;
    }

    public async Task<NewTradeViewModelForMobile> GetInitiatingTeamInfoForNewTrade(NewTradeInputModel inputModel)
	{
        // Maps the initiating team's Data object onto NewTradeViewModelForMobile.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""initiatingTeamID"": """ + inputModel.InitiatingTeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Trade/GetInitiatingTeamInfoForNewTrade", payload);
        var returnValue = JsonSerializer.Deserialize<NewTradeViewModelForMobile>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<TradeTeamViewModelForMobile> GetOtherTeamInfoForNewTrade(NewTradeInputModel inputModel)
	{
        // Maps the other team's Data object onto TradeTeamViewModelForMobile.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""otherTeamID"": """ + inputModel.OtherTeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Trade/GetOtherTeamInfoForNewTrade", payload);
        var returnValue = JsonSerializer.Deserialize<TradeTeamViewModelForMobile>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<TradeResponseModel> CreateAndOfferTrade2021(NewTradeInputModel inputModel)
	{
		// createOnly is a bare false, so the trade is created and offered in one step. The player
		// and pick lists go through Utilities.NullToString but are not escaped, and only the
		// message is passed to JsonString.
		var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""createOnly"": false,""otherTeamID"": """ + inputModel.OtherTeamID.ToString() + @""",""tradeMessage"": """ + JsonString(Utilities.NullToString(inputModel.TradeMessage)) + @""",""playersOfferedByInitiatingTeam"": """ + Utilities.NullToString(inputModel.PlayersOfferedByInitiatingTeam) + @""",""playersRequestedByInitiatingTeam"": """ + Utilities.NullToString(inputModel.PlayersRequestedByInitiatingTeam) + @""",""playersDroppedByInitiatingTeam"": """ + Utilities.NullToString(inputModel.PlayersDroppedByInitiatingTeam) + @""",""draftPicksOfferedByInitiatingTeam"": """ + Utilities.NullToString(inputModel.DraftPicksOfferedByInitiatingTeam) + @""",""draftPicksRequestedByInitiatingTeam"": """ + Utilities.NullToString(inputModel.DraftPicksRequestedByInitiatingTeam) + @"""}";        
        var tradeResponse = await GetTradeResponseModel("Trade/CreateTrade2021", payload);
        // For codes 4 to 6 Data is always mapped as roster-validation info here, without the
        // numeric team-ID check that AcceptTradeOffer2021 does.
        if (tradeResponse.ResultCode == 4 || tradeResponse.ResultCode == 5 || tradeResponse.ResultCode == 6)
        {
            TradeRosterValidationResult rosterInfo = JsonSerializer.Deserialize<TradeRosterValidationResult>((JsonElement)tradeResponse.Data);
            tradeResponse.RosterValidationInfo = rosterInfo;
        }
        return tradeResponse;
    }

    public async Task<DropPlayersForTradeViewModel> GetTradeDropPlayersForTeamVM(TradeDropPlayersForTeamInputModel inputModel)
    {
        // The offered, requested and to-drop player lists are inserted unescaped with the other
        // team's ID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""otherTeamID"": """ + inputModel.OtherTeamID.ToString() + @""",""playersOffered"": """ + inputModel.PlayersOffered + @""",""playersRequested"": """ + inputModel.PlayersRequested + @""",""playersToDrop"": """ + inputModel.PlayersToDrop + @"""}";
        var responseModel = await GetResponseModel("Trade/GetTradeDropPlayersForTeamVM", payload);
        var returnValue = JsonSerializer.Deserialize<DropPlayersForTradeViewModel>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> SetTradeDropPlayers(SetTradeDropPlayersInputModel inputModel)
    {
        // Sends the dropped-player list for an existing offer ID.
        var payload = @"{""ltuid"": """ + inputModel.LTUID + @""",""sessionID"": """ + inputModel.SessionID + @""",""tradeOfferID"": """ + inputModel.TradeOfferID.ToString() + @""",""playersDropped"": """ + inputModel.PlayersDropped + @"""}";
        var responseModel = await GetResponseModel("Trade/SetTradeDropPlayers", payload);
        return responseModel;
    }

    public async Task<ResponseModel> PayDynastyFutureSeasonDeposit(PayDynastyFutureSeasonDepositInputModel inputModel)
    {
        // Sends only the LTUID and session. The deposit amount is decided by the server.
        var payload = @"{""ltuid"": """ + inputModel.LTUID + @""",""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Trade/PayDynastyFutureSeasonDeposit", payload);
        return responseModel;
    }

    public async Task<FAABStateForLeagueTeam> GetFAABStateForLeagueTeam(FAABStateInputModel inputModel)
    {
        // Maps the team's FAAB state from the Data object with Json.NET.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFAABStateForLeagueTeam", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<FAABStateForLeagueTeam>();
        return returnValue;
    }

    public async Task<DeleteBidGroupVM> GetDeleteBidGroupVM(FAABBidGroupInputModel inputModel)
    {
        // Maps the Data object onto the delete-confirmation view model for one bid group.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetDeleteBidGroupVM", payload);
        return ((JObject)responseModel.Data).ToObject<DeleteBidGroupVM>();
    }

    public async Task<ResponseModel> DeleteBidGroup(FAABBidGroupInputModel inputModel)
    {
        // Deletes a league bid group. Unlike DeleteGlobalBidGroup, it includes the LTUID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/DeleteBidGroup", payload);
        return responseModel;
    }

    public async Task<ResponseModel> DeleteGlobalBidGroup(FAABBidGroupInputModel inputModel)
    {
        // Deletes a global bid group by ID and session, with no LTUID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/DeleteGlobalBidGroup", payload);
        return responseModel;
    }

    public async Task<FAABFreeAgentsPageForMobile> GetFreeAgentsPage(FAABFAPageInputModel inputModel)
    {
        // The search text is escaped. The position filter, team filter and sort fields are
        // inserted raw, and the page number is a quoted ToString value.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""positionListFilter"": """ + inputModel.PositionListFilterSerialized + @""",""nflTeamFilter"": """ + inputModel.NFLTeamFilter + @""",""searchText"": """ + JsonString(inputModel.SearchText) + @""",""sortColumn"": """ + inputModel.SortColumn + @""",""sortOrder"": """ + inputModel.SortOrder + @""",""pageNumber"": """ + inputModel.PageNumber.ToString() + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFreeAgentsPage", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<FAABFreeAgentsPageForMobile>();
        return returnValue;
    }

    public async Task<ResponseModel> SaveBidGroup(FAABBidGroupInputModel inputModel)
    {
        // The requested and drop player lists are inserted unescaped with the bid group ID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @""",""requestedPlayers"": """ + inputModel.RequestedPlayers + @""",""dropPlayers"": """ + inputModel.DropPlayers + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SaveBidGroup", payload);
        return responseModel;
    }

    public async Task<IEnumerable<BidGroup>> GetBidGroupsForTeam(FAABBidGroupInputModel inputModel)
    {
        // IsPostWaiversBid is sent as "True" or "False". The reply array is bridged into
        // System.Text.Json through JsonNode.Parse.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @""",""isPostWaiversBid"": """ + inputModel.IsPostWaiversBid.ToString() + @""",""bidStatus"": """ + inputModel.BidStatus + @"""}";
        
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetBidGroupsForTeam", payload);
        var returnValue = JsonSerializer.Deserialize<IList<BidGroup>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<FAABResultsVM> GetFAABResultsVM(FAABBidGroupInputModel inputModel)
    {
        // Maps the week's FAAB results from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""nflWeek"": """ + inputModel.NFLWeek.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFAABResultsVM", payload);
        return ((JObject)responseModel.Data).ToObject<FAABResultsVM>();
    }

    public async Task<IEnumerable<BidGroupPlayer>> GetBidGroupPlayerDetails(FAABBidGroupInputModel inputModel)
    {
        // Reads the player rows of one bid group through the bridge.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""bidGroupID"": """ + inputModel.BidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetBidGroupPlayerDetails", payload);
        var returnValue = JsonSerializer.Deserialize<IList<BidGroupPlayer>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<TeamFAABInfo>> GetFAABBalancesForLeagueTeams(FAABStateInputModel inputModel)
    {
        // Reads every team's FAAB balance in the league through the bridge.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFAABBalancesForLeagueTeams", payload);
        var returnValue = JsonSerializer.Deserialize<IList<TeamFAABInfo>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<GlobalBidGroup> SetupGlobalBidGroup(GlobalBidGroupInputModel inputModel)
    {
        // PrimaryPurposeCode goes through ToString. The new or reused global bid group comes back
        // as a Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""primaryPurposeCode"": """ + inputModel.PrimaryPurposeCode.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SetupGlobalBidGroup", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<GlobalBidGroup>();
        return responseObject;
    }

    public async Task<GlobalBidGroup> GetGlobalBidGroupUsingRef(GlobalBidGroupInputModel inputModel)
    {
        // Looks up a global bid group by its reference string, which is inserted unescaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupRef"": """ + inputModel.GlobalBidGroupRef + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetGlobalBidGroupUsingRef", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<GlobalBidGroup>();
        return responseObject;
    }

    public async Task<CreateGlobalBidGroupVM> GetCreateGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
    {
        // Maps the creation view for one global bid group from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetCreateGlobalBidGroupVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<CreateGlobalBidGroupVM>();
        return responseObject;
    }

    public async Task<FilteredFreeAgentsForCreateGlobalBidGroupVM> GetFilteredFreeAgentsForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
    {
        // The search text is escaped, the other filters are raw, and the page number is a quoted
        // ToString value. GetFilteredRosteredPlayersForGlobalBidGroupCreation uses the same body.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""positionFilter"": """ + inputModel.PositionFilter + @""",""nflTeamFilter"": """ + inputModel.NFLTeamFilter + @""",""searchText"": """ + JsonString(inputModel.SearchText) + @""",""sortOrderColumn"": """ + inputModel.SortOrderColumn + @""",""sortDirection"": """ + inputModel.SortDirection + @""",""currentPageNumber"": """ + inputModel.CurrentPageNumber.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFilteredFreeAgentsForGlobalBidGroupCreation", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<FilteredFreeAgentsForCreateGlobalBidGroupVM>();
        return responseObject;
    }

    public async Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
    {
        // Lists the user's teams where the player is a free agent, as an array through the bridge.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetLeaguesPlayerFreeAgentInForGlobalBidGroupCreation", payload);
        var returnValue = JsonSerializer.Deserialize<IList<CreateGlobalBidGroupVM_UsersTeam>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<FilteredRosteredPlayersForCreateGlobalBidGroupVM> GetFilteredRosteredPlayersForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
    {
        // Sends the same filter body as the free-agent search to the rostered-player endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""positionFilter"": """ + inputModel.PositionFilter + @""",""nflTeamFilter"": """ + inputModel.NFLTeamFilter + @""",""searchText"": """ + JsonString(inputModel.SearchText) + @""",""sortOrderColumn"": """ + inputModel.SortOrderColumn + @""",""sortDirection"": """ + inputModel.SortDirection + @""",""currentPageNumber"": """ + inputModel.CurrentPageNumber.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetFilteredRosteredPlayersForGlobalBidGroupCreation", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<FilteredRosteredPlayersForCreateGlobalBidGroupVM>();
        return responseObject;
    }

    public async Task<IEnumerable<CreateGlobalBidGroupVM_UsersTeam>> GetLeaguesPlayerRosteredInForGlobalBidGroupCreation(GlobalBidGroupInputModel inputModel)
    {
        // Lists the user's teams where the player is rostered, with the same shape as the
        // free-agent variant.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetLeaguesPlayerRosteredInForGlobalBidGroupCreation", payload);
        var returnValue = JsonSerializer.Deserialize<IList<CreateGlobalBidGroupVM_UsersTeam>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<CreateGlobalBidGroupVM_LeagueTypeGroup>> GetProposedLeagueBidGroupsForGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
    {
        // Sends only the session and reads the proposed league bid groups as an array.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetProposedLeagueBidGroupsForGlobalBidGroupVM", payload);
        var returnValue = JsonSerializer.Deserialize<IList<CreateGlobalBidGroupVM_LeagueTypeGroup>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<ResponseModel> SaveGlobalBidGroupPlayers(GlobalBidGroupInputModel inputModel)
    {
        // Saves the requested and drop lists onto the global bid group. Both are inserted
        // unescaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""requestedPlayers"": """ + inputModel.RequestedPlayers + @""",""dropPlayers"": """ + inputModel.DropPlayers + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SaveGlobalBidGroupPlayers", payload);
        return responseModel;
    }

    public async Task<ResponseModel> SetExcludeStateForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel)
    {
        // ExcludeFromBidGroupCreation is sent as "True" or "False" for the one league in the
        // global group.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""excludeFromBidGroupCreation"": """ + inputModel.ExcludeFromBidGroupCreation.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SetExcludeStateForProposedLeagueBidGroup", payload);
        return responseModel;
    }

    public async Task<CreateLeagueBidGroupsVM> GetConfirmCreateLeagueBidGroupsVM(GlobalBidGroupInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @"""}";
        // Sends the same body as CreateLeagueBidGroups and UpdateLeagueBidGroups and returns the
        // same type, so the confirmation view and the outcome share one shape.
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetConfirmCreateLeagueBidGroupsVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();
        return responseObject;
    }

    public async Task<CreateLeagueBidGroupsVM> CreateLeagueBidGroups(GlobalBidGroupInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @"""}";
        // Creates the league bid groups from the global group and returns the resulting view from
        // the Data object.
        var responseModel = await GetResponseModelNewtonsoft("FAAB/CreateLeagueBidGroups", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();
        return responseObject;
    }

    public async Task<CreateLeagueBidGroupsVM> UpdateLeagueBidGroups(GlobalBidGroupInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @"""}";
        // Sends the same body as CreateLeagueBidGroups to the update endpoint.
        var responseModel = await GetResponseModelNewtonsoft("FAAB/UpdateLeagueBidGroups", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<CreateLeagueBidGroupsVM>();
        return responseObject;
    }

    public async Task<ResponseModel> SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment(GlobalBidGroupInputModel inputModel)
    {
        // BidAmount goes through ToString and is quoted, for one player in one league's proposed
        // group.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""playerID"": """ + inputModel.PlayerID + @""",""bidAmount"": """ + inputModel.BidAmount.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SetRequestedPlayerBidAmountForProposedLeagueBidGroupAmmendment", payload);
        return responseModel;
    }

    public async Task<ProposedLeagueBidGroup> GetProposedBidGroupForLeagueInGlobalBidGroupVM(GlobalBidGroupInputModel inputModel)
    {
        // Maps one league's proposed bid group from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetProposedBidGroupForLeagueInGlobalBidGroupVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<ProposedLeagueBidGroup>();
        return responseObject;
    }

    public async Task<ProposedLeagueBidGroupEditDropPlayersVM> GetProposedLeagueBidGroupEditDropPlayersVM(GlobalBidGroupInputModel inputModel)
    {
        // Maps the drop-player editing view for one league's proposed group.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/GetProposedLeagueBidGroupEditDropPlayersVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<ProposedLeagueBidGroupEditDropPlayersVM>();
        return responseObject;
    }

    public async Task<ResponseModel> SetDropPlayerAmmendmentsForProposedLeagueBidGroup(GlobalBidGroupInputModel inputModel)
    {
        // Sends the league's drop list, unescaped, as the amendment for the proposed group.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""globalBidGroupID"": """ + inputModel.GlobalBidGroupID.ToString() + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""dropPlayerList"": """ + inputModel.DropPlayerList + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("FAAB/SetDropPlayerAmmendmentsForProposedLeagueBidGroup", payload);
        return responseModel;
    }

    public async Task<IEnumerable<NFLTeam>> GetNFLTeams()
    {
        var payload = string.Empty;
        // Posts an empty body and maps the Data array directly through the JsonElement cast.
        var responseModel = await GetResponseModel("Account/GetNFLTeams", payload);
        var returnValue = JsonSerializer.Deserialize<IList<NFLTeam>>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<ScoreboardVM> GetScoreboardVM(MatchupScoreboardInputModel inputModel)
    {
        // Sends the same body as GetMatchupScoreboardVM and differs only in endpoint and result
        // type.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetScoreboardVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<ScoreboardVM>();
        return responseObject;
    }

    public async Task<MatchupScoreboardViewModelForMobile> GetMatchupScoreboardVM(MatchupScoreboardInputModel inputModel)
    {
        // Maps the matchup scoreboard from the Data object with Json.NET.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetMatchupScoreboard", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<MatchupScoreboardViewModelForMobile>();
        return responseObject;
    }

    public async Task<MatchupScoreboardViewModelForMobile> GetWeeklyChallengeTeamScoreboardVM(WeeklyChallengeScoreboardInputModel inputModel)
    {
        // Keys the weekly challenge by LTUID and viewing team, and reuses the matchup scoreboard
        // type.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @""",""viewingTeamID"": """ + inputModel.ViewingTeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetWeeklyChallengeTeamScoreboardVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<MatchupScoreboardViewModelForMobile>();
        return responseObject;
    }

    public async Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchupScores(MatchupScoreboardInputModel inputModel)
    {
        // Sends the session with the league and week. GetAllTeamScores uses the identical body.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetAllMatchupScores", payload);
        var returnValue = JsonSerializer.Deserialize<IList<MatchupScoreSummaryForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllMatchups(MatchupScoreboardInputModel inputModel)
    {
        // Sends league and week only, with no session, unlike GetAllMatchupScores.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetAllMatchups", payload);
        var returnValue = JsonSerializer.Deserialize<IList<MatchupScoreSummaryForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }

    public async Task<IEnumerable<MatchupScoreSummaryForMobile>> GetAllTeamScores(MatchupScoreboardInputModel inputModel)
    {
        // Sends the same body as GetAllMatchupScores to a different endpoint, with the same result
        // type.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetAllTeamScores", payload);
        var returnValue = JsonSerializer.Deserialize<IList<MatchupScoreSummaryForMobile>>(JsonNode.Parse(responseModel.Data.ToString()));
        return returnValue;
    }    
    
    public async Task<TeamScoreboardStatusVM> GetTeamScoreboardStatusForWeek(MatchupScoreboardInputModel inputModel)
    {
        // Maps the team's scoreboard status for the week from the Data object.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetTeamScoreboardStatusForWeek", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<TeamScoreboardStatusVM>();
        return responseObject;
    }    

    public async Task<LeaderboardForScoreboardVM> GetContestLeaderboardForScoreboardVM(MatchupScoreboardInputModel inputModel)
    {
        // Maps the leaderboard view for the scoreboard from the Data object.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetContestLeaderboardForScoreboardVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<LeaderboardForScoreboardVM>();
        return responseObject;
    }

    public async Task<LeaguePlayoffsViewModel> GetLeaguePlayoffsVM(LeaguePlayoffsInputModel inputModel)
    {
        // Maps the league's playoff view from the Data object with Json.NET.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetLeaguePlayoffsVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<LeaguePlayoffsViewModel>();
        return responseObject;
    }

    public async Task<WeeklyContestConfigurationVM> GetWeeklyContestConfiguration(ChallengeContestInputModel inputModel)
    {
        // PopulatePlayerPool is sent as "True" or "False". The System.Text.Json path means a
        // non-success status returns the failure record, whose Data the cast cannot read.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""populatePlayerPool"": """ + inputModel.PopulatePlayerPool.ToString() + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/GetWeeklyContestConfiguration", payload);
        var returnValue = JsonSerializer.Deserialize<WeeklyContestConfigurationVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<PlayerSearchPagedResult> GetWeeklyContestFilteredPlayerPool(ChallengeContestInputModel inputModel)
	{
        // Only the search text is escaped. The position code and sort fields are inserted raw, and
        // the page number is a quoted ToString value.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""positionCodeFilter"": """ + inputModel.PositionCodeFilter + @""",""searchTextFilter"": """ + JsonString(inputModel.SearchTextFilter) + @""",""sortColumn"": """ + inputModel.SortColumn + @""",""sortDirection"": """ + inputModel.SortDirection + @""",""pageNumber"": """ + inputModel.PageNumber.ToString() + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/GetWeeklyContestFilteredPlayerPool", payload);
        var returnValue = JsonSerializer.Deserialize<PlayerSearchPagedResult>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<IEnumerable<CALMEDORChallengeRosteredPlayerVM>> GetTeamRoster(ChallengeContestInputModel inputModel)
    {
        // Maps the Data array directly onto the rostered-player list through the JsonElement cast.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/GetTeamRoster", payload);
        var returnValue = JsonSerializer.Deserialize<IList<CALMEDORChallengeRosteredPlayerVM>>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> AddPlayerToWeeklyChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the player and the starting-position category it should fill.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @""",""startingPositionCategory"": """ + inputModel.StartingPositionCategory + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/AddPlayerToRoster", payload);
        return responseModel;
    }

    public async Task<ResponseModel> RemovePlayerFromWeeklyChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the player to remove from the weekly challenge roster.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/RemovePlayerFromRoster", payload);
        return responseModel;
    }

    public async Task<IEnumerable<Team>> GetWeeklyChallengeTeamsForUser(ChallengeContestInputModel inputModel)
    {
        // Lists the user's weekly challenge teams as a Team array.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/GetWeeklyChallengeTeamsForUser", payload);
        var returnValue = JsonSerializer.Deserialize<IList<Team>>((JsonElement)responseModel.Data);
        return returnValue;
    }
    
    public async Task<ResponseModel> ImportRoster(ChallengeContestInputModel inputModel)
    {
        // Copies a roster from the source LTUID to the destination LTUID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""sourceLTUIDForImport"": """ + inputModel.SourceLTUIDForImport + @""",""destinationLTUIDForImport"": """ + inputModel.DestinationLTUIDForImport + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/ImportRoster", payload);        
        return responseModel;
    }

    public async Task<ResponseModel> ExportRoster(ChallengeContestInputModel inputModel)
    {
        // Sends a single source and a destination list string, inserted raw.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""sourceLTUIDForExport"": """ + inputModel.SourceLTUIDForExport + @""",""destinationLTUIDListForExport"": """ + inputModel.DestinationLTUIDListForExport + @"""}";
        var responseModel = await GetResponseModel("WeeklyContest/ExportRoster", payload);        
        return responseModel;
    }

    public async Task<PlayoffChallengeConfigurationVM> GetPlayoffChallengeConfiguration(ChallengeContestInputModel inputModel)
    {
        // Uses the same body as GetWeeklyContestConfiguration, sent to the playoff challenge
        // controller.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""populatePlayerPool"": """ + inputModel.PopulatePlayerPool.ToString() + @"""}";
        var responseModel = await GetResponseModel("PlayoffChallenge/GetPlayoffChallengeConfiguration", payload);
        var returnValue = JsonSerializer.Deserialize<PlayoffChallengeConfigurationVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<PlayerSearchPagedResult> GetPlayoffChallengeFilteredPlayerPool(ChallengeContestInputModel inputModel)
    {
        // Unlike the weekly pool call, this goes through Json.NET and adds DivisionalRoundContest
        // as "True" or "False".
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""divisionalRoundContest"": """ + inputModel.DivisionalRoundContest.ToString() + @""",""positionCodeFilter"": """ + inputModel.PositionCodeFilter + @""",""searchTextFilter"": """ + JsonString(inputModel.SearchTextFilter) + @""",""sortColumn"": """ + inputModel.SortColumn + @""",""sortDirection"": """ + inputModel.SortDirection + @""",""pageNumber"": """ + inputModel.PageNumber.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayoffChallenge/GetPlayoffChallengeFilteredPlayerPool", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<PlayerSearchPagedResult>();
        return returnValue;
    }

    public async Task<PlayoffChallengeTeamRosterVM> GetPlayoffChallengeTeamRoster(ChallengeContestInputModel inputModel)
    {
        // Maps the playoff roster view from the Data object through the JObject cast.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayoffChallenge/GetTeamRoster", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<PlayoffChallengeTeamRosterVM>();
        return returnValue;
    }

    public async Task<ResponseModel> AddPlayerToPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the same body as AddPlayerToWeeklyChallengeRoster to the playoff controller.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @""",""startingPositionCategory"": """ + inputModel.StartingPositionCategory + @"""}";
        var responseModel = await GetResponseModel("PlayoffChallenge/AddPlayerToRoster", payload);
        return responseModel;
    }

    public async Task<ResponseModel> RemovePlayerFromPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the same body as the weekly removal to the playoff controller.
        var payload = @"{""dbID"": """ + inputModel.DbID + @""",""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""playerID"": """ + inputModel.PlayerID + @"""}";
        var responseModel = await GetResponseModel("PlayoffChallenge/RemovePlayerFromRoster", payload);
        return responseModel;
    }

    public async Task<IEnumerable<Team>> GetPlayoffChallengeTeamsForUser(ChallengeContestInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        // Lists the user's playoff challenge teams as a Team array.
        var responseModel = await GetResponseModel("PlayoffChallenge/GetTeamsForUser", payload);
        var returnValue = JsonSerializer.Deserialize<IList<Team>>((JsonElement)responseModel.Data);
        return returnValue;
    }    
    
    public async Task<ResponseModel> ImportPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the same import body as the weekly challenge to the playoff controller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""sourceLTUIDForImport"": """ + inputModel.SourceLTUIDForImport + @""",""destinationLTUIDForImport"": """ + inputModel.DestinationLTUIDForImport + @"""}";
        var responseModel = await GetResponseModel("PlayoffChallenge/ImportRoster", payload);
        return responseModel;
    }

    public async Task<ResponseModel> ExportPlayoffChallengeRoster(ChallengeContestInputModel inputModel)
    {
        // Sends the same export body as the weekly challenge to the playoff controller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""sourceLTUIDForExport"": """ + inputModel.SourceLTUIDForExport + @""",""destinationLTUIDListForExport"": """ + inputModel.DestinationLTUIDListForExport + @"""}";
        var responseModel = await GetResponseModel("PlayoffChallenge/ExportRoster", payload);        
        return responseModel;
    }

    public async Task<AllowUsersToExitPlayoffChallengeLeaguesVM> AllowUsersToExitPlayoffChallengeContest(ExitLeagueInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        // Maps the exit-permission view for playoff leagues from the Data object.
        var responseModel = await GetResponseModel("PlayoffChallenge/AllowUsersToExitLeague", payload);
        var returnValue = JsonSerializer.Deserialize<AllowUsersToExitPlayoffChallengeLeaguesVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> ExitPlayoffChallengeContest(ExitLeagueInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        // Sends the session and LTUID to exit, and returns the raw model.
        var responseModel = await GetResponseModel("PlayoffChallenge/ExitLeague", payload);
        return responseModel;
    }

    public async Task<LeagueChatVM> GetLeagueChatVM(ChatInputModel inputModel)
    {
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        // Maps the league chat view from the Data object with case-sensitive default options.
        var responseModel = await GetResponseModel("Chat/GetLeagueChatVM", payload);
        var returnValue = JsonSerializer.Deserialize<LeagueChatVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> AddMessageToChatChannel(ChatInputModel inputModel)
    {
        // The message goes through Utilities.Base64Encode instead of JsonString, and the result is
        // placed straight into the body.
        string encodedMessage = Utilities.Base64Encode(inputModel.Message);
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @""",""message"": """ + encodedMessage + @"""}";
        var responseModel = await GetResponseModel("Chat/AddMessageToChatChannel", payload);
        return responseModel;
    }

    public async Task<CreateDirectMessageChannelVM> GetCreateLeagueDirectMessageChannelVM(ChatInputModel inputModel)
    {
        // Maps the view used to pick direct-message participants.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("Chat/GetCreateLeagueDirectMessageChannelVM", payload);
        var returnValue = JsonSerializer.Deserialize<CreateDirectMessageChannelVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> CreateLeagueDirectMessageChatChannel(ChatInputModel inputModel)
    {
        // The participant list is inserted unescaped as a single string.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatParticipantsSiteUserIDList"": """ + inputModel.ChatParticipantsSiteUserIDList + @"""}";
        var responseModel = await GetResponseModel("Chat/CreateLeagueDirectMessageChatChannel", payload);
        return responseModel;
    }

    public async Task<ChatChannelVM> GetChatChannelVM(ChatInputModel inputModel)
    {
        // Maps one channel's view from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetChatChannelVM", payload);
        var returnValue = JsonSerializer.Deserialize<ChatChannelVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> SetLastViewedChatChannelMessage(ChatInputModel inputModel)
    {
        // Sends both the channel and the message ID so the server can record the read position.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @""",""chatMessageID"": """ + inputModel.ChatMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/SetLastViewedChatChannelMessage", payload);
        return responseModel;
    }

    public async Task<ResponseModel> GetLastPostedChatChannelMessage(ChatInputModel inputModel)
    {
        // Returns the raw model. The last message is read from Data by the caller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetLastPostedChatChannelMessage", payload);
        return responseModel;
    }

    public async Task<ChatChannelState> GetLatestActivityStateForChatChannel(ChatInputModel inputModel)
    {
        // Maps the channel's activity state from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetLatestActivityStateForChatChannel", payload);
        var returnValue = JsonSerializer.Deserialize<ChatChannelState>((JsonElement)responseModel.Data);
        return returnValue;
    }    
    
    public async Task<IEnumerable<ChatChannelMessage>> GetUnviewedChatChannelMessages(ChatInputModel inputModel)
    {
        // The client's ChatMessageID is sent under the key lastMessageIDViewed.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @""",""lastMessageIDViewed"": """ + inputModel.ChatMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetUnviewedChatChannelMessages", payload);
        var returnValue = JsonSerializer.Deserialize<IList<ChatChannelMessage>>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<IEnumerable<ChatChannelState>> GetLastPostedMessageForUsersChatChannels(ChatInputModel inputModel)
    {
        // Maps the Data array onto one state per channel of the user.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("Chat/GetLastPostedMessageForUsersChatChannels", payload);
        var returnValue = JsonSerializer.Deserialize<IList<ChatChannelState>>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ChatChannelMessage> GetChatChannelMessage(ChatInputModel inputModel)
    {
        // Fetches one message by ID within the user's league context.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatMessageID"": """ + inputModel.ChatMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetChatChannelMessage", payload);
        var returnValue = JsonSerializer.Deserialize<ChatChannelMessage>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<UserActivityFeedVM> GetUserActivityFeedVM(ChatInputModel inputModel)
    {
        // Sends only the session and maps the activity feed from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModel("Chat/GetUserActivityFeedVM", payload);
        var returnValue = JsonSerializer.Deserialize<UserActivityFeedVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> DeleteChatChannelMessage(ChatInputModel inputModel)
    {
        // Deletes one message by ID, scoped by session and LTUID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatMessageID"": """ + inputModel.ChatMessageID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/DeleteChatChannelMessage", payload);
        return responseModel;
    }

    public async Task<IEnumerable<ChatChannelEvent>> GetChatChannelEvents(ChatInputModel inputModel)
    {
        // The client's ChatEventID is sent under the key lastEventIDActioned.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @""",""lastEventIDActioned"": """ + inputModel.ChatEventID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/GetChatChannelEvents", payload);
        var returnValue = JsonSerializer.Deserialize<IList<ChatChannelEvent>>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> HideChatChannel(ChatInputModel inputModel)
    {
        // Sends the session, LTUID and channel. The channel is hidden server-side.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/HideChatChannel", payload);
        return responseModel;
    }

    public async Task<ResponseModel> MuteChatChannelNotifications(ChatInputModel inputModel)
    {
        // MuteChatChannelNotifications and UnmuteChatChannelNotifications send identical bodies
        // and differ only in endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/MuteChatChannelNotifications", payload);
        return responseModel;
    }

    public async Task<ResponseModel> UnmuteChatChannelNotifications(ChatInputModel inputModel)
    {
        // Sends the same body as the mute call to the unmute endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""chatChannelID"": """ + inputModel.ChatChannelID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Chat/UnmuteChatChannelNotifications", payload);
        return responseModel;
    }

    public async Task<IEnumerable<StandingsForMobile>> GetLeagueStandings(LeagueInputModel inputModel)
    {
        // Sends league and week with no session, and maps the Data array directly.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""weekNum"": """ + inputModel.WeekNum.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/GetLeagueStandings", payload);
        var returnValue = JsonSerializer.Deserialize<IList<StandingsForMobile>>((JsonElement)responseModel.Data);
        return returnValue;
    }
    
    public async Task<ChopLeagueStandingsVM> GetChopLeagueStandings(LeagueInputModel inputModel)
    {
        // Keys chop standings by session and LTUID instead of league and week.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("Team/GetChopLeagueStandings", payload);
        var returnValue = JsonSerializer.Deserialize<ChopLeagueStandingsVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<CALMEDORLeagueTransactions> GetLeagueTransactionsVM(LeagueTransactionsInputModel inputModel)
	{
        // TransactionTypes is inserted raw. The week, season and team are quoted ToString values.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""leagueWeek"": """ + inputModel.LeagueWeek.ToString() + @""",""transactionTypes"": """ + inputModel.TransactionTypes + @""",""nflSeason"": """ + inputModel.NFLSeason.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Team/GetLeagueTransactionsVM", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<CALMEDORLeagueTransactions>();
        return returnValue;
    }

    public async Task<TeamSettingsVM> GetTeamSettings(TeamSettingsInputModel inputModel)
	{
        // Maps the team settings from the Data object with case-sensitive default options.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/GetTeamSettings", payload);
        var returnValue = JsonSerializer.Deserialize<TeamSettingsVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

    public async Task<ResponseModel> UpdateTeamSettings2022(TeamSettingsInputModel inputModel)
	{
        // Escapes the names and emails. Every notification and co-manager flag goes out as "True"
        // or "False".
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @""",""teamID"": """ + inputModel.TeamID.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @""",""hideEmail"": """ + inputModel.HideEmail.ToString() + @""",""notifyTrade"": """ + inputModel.NotifyTrade.ToString() + @""",""notifyTradeBlock"": """ + inputModel.NotifyTradeBlock.ToString() + @""",""notifyMessages"": """ + inputModel.NotifyMessages.ToString() + @""",""disableSlowDraftPickEmails"": """ + inputModel.DisableSlowDraftPickEmails.ToString() + @""",""disableAllChatNotifications"": """ + inputModel.DisableAllChatNotifications.ToString() + @""",""coManager"": """ + inputModel.CoManager.ToString() + @""",""coManagerName"": """ + JsonString(inputModel.CoManagerName) + @""",""coManagerEmailAddress"": """ + JsonString(inputModel.CoManagerEmailAddress) + @""",""secondCoManager"": """ + inputModel.SecondCoManager.ToString() + @""",""secondCoManagerName"": """ + JsonString(inputModel.SecondCoManagerName) + @""",""secondCoManagerEmailAddress"": """ + JsonString(inputModel.SecondCoManagerEmailAddress) + @"""}";
        var responseModel = await GetResponseModel("Team/UpdateTeamSettings2022", payload);
		return responseModel;
	}

    
	/// <summary>
	/// Uploads the file as multipart form data instead of a JSON body. Any exception, including a
	/// failed read of the file, returns the blank model created first.
	/// </summary>
	public async Task<ResponseModel> UploadTeamLogo(FileResult file)
	{
		ResponseModel responseModel = new ResponseModel();
		try
		{
			var content = new MultipartFormDataContent();
			// The part is named file and carries the original file name. The stream from
			// OpenReadAsync becomes the part body.
			content.Add(new StreamContent(await file.OpenReadAsync()), "file", file.FileName);

			var response = await httpClient.PostAsync(ServerUrl + "Account/UploadTeamLogo", content);

            var responseBody = await response.Content.ReadAsStringAsync();
            // Called without options, so matching is case-sensitive and the body's keys must match
            // ResponseModel's property names exactly.
            responseModel = JsonSerializer.Deserialize<ResponseModel>(responseBody);
		}
		catch (Exception ex)
		{
		}

		return responseModel;
	}

	public async Task<ResponseModel> SetTeamLogoPictureFilename(TeamSettingsInputModel inputModel)
	{
		// Records the team logo file name, escaped, against the team identified by LTUID.
		var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""teamLogoFilename"": """ + JsonString(inputModel.TeamLogoFilename) + @"""}";
		ResponseModel responseModel = await GetResponseModel("Account/SetTeamLogoPictureFilename", payload);
		return responseModel;
	}

	public async Task<LeaderboardInfoForMobile> GetContestLeaderboard(ContestLeaderboardInputModel inputModel)
	{
        // The contest and leaderboard type strings are inserted raw with the session.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""contestType"": """ + inputModel.ContestType + @""",""leaderboardType"": """ + inputModel.LeaderboardType + @"""}";
        var responseModel = await GetResponseModel("Team/GetContestLeaderboard", payload);
        var returnValue = JsonSerializer.Deserialize<LeaderboardInfoForMobile>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<ResponseModel> GetLeagueRules(LeagueInputModel inputModel)
	{
        // Sends only the league ID and returns the raw model holding the rules.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModel("DraftLobby/GetLeagueRules", payload);
		return responseModel;
    }

	public async Task<FantasyLeague> GetFantasyLeagueInfo(LeagueInputModel inputModel)
	{
		// Maps the league's Data object onto FantasyLeague.
		var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
		var responseModel = await GetResponseModel("DraftLobby/GetFantasyLeagueInfo", payload);
		var returnValue = JsonSerializer.Deserialize<FantasyLeague>((JsonElement)responseModel.Data);
		return returnValue;
    }

	public async Task<LeagueMessagesVM> GetLeagueMessagesVM(LeagueMessagesInputModel inputModel)
	{
        // Maps the league's message list view from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("Team/GetLeagueMessagesVM", payload);
        var returnValue = JsonSerializer.Deserialize<LeagueMessagesVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<LeagueMessageThreadVM> GetLeagueMessageThreadVM(LeagueMessagesInputModel inputModel)
	{
        // Maps one message thread by ID from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""messageID"": """ + inputModel.MessageID.ToString() + @"""}";
        var responseModel = await GetResponseModel("Team/GetLeagueMessageThreadVM", payload);
        var returnValue = JsonSerializer.Deserialize<LeagueMessageThreadVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<ResponseModel> CreateNewLeagueMessageThread(LeagueMessagesInputModel inputModel)
	{        
        // Escapes the subject and body, and sends the recipient team as a quoted ID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""recipientTeamID"": """ + inputModel.RecipientTeamID.ToString() + @""",""messageSubject"": """ + JsonString(inputModel.MessageSubject) + @""",""messageBody"": """ + JsonString(inputModel.MessageBody) + @"""}";
        var responseModel = await GetResponseModel("Team/CreateNewLeagueMessageThread", payload);
		return responseModel;
	}

	public async Task<ResponseModel> PostReplyOnMessageThread(LeagueMessagesInputModel inputModel)
	{
        // Escapes the reply body and sends it with the thread's message ID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""messageID"": """ + inputModel.MessageID.ToString() + @""",""messageBody"": """ + JsonString(inputModel.MessageBody) + @"""}";
        var responseModel = await GetResponseModel("Team/PostReplyOnMessageThread", payload);
		return responseModel;
	}

	public async Task<FutureDraftPicksVM> GetFutureDraftPicksVM(FutureDraftPicksInputModel inputModel)
	{
        // Maps the team's future draft picks view from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModel("Team/GetFutureDraftPicksVM", payload);
        var returnValue = JsonSerializer.Deserialize<FutureDraftPicksVM>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<IEnumerable<ChatRoomMessage>> GetSiteChatMessages()
	{
        // Posts an empty body and maps the site chat messages as an array.
        var payload = string.Empty;
        var responseModel = await GetResponseModel("DraftLobby/GetSiteChatMessages", payload);
        var returnValue = JsonSerializer.Deserialize<IList<ChatRoomMessage>>((JsonElement)responseModel.Data);
        return returnValue;
    }

	public async Task<ResponseModel> InsertSiteChatMessage(SiteChatMessagesInputModel inputModel)
	{
        // Escapes the message and sends it with the site user ID, with no session.
        var payload = @"{""siteUserID"": """ + inputModel.SiteUserID.ToString() + @""",""message"": """ + JsonString(inputModel.Message) + @"""}";
        var responseModel = await GetResponseModel("DraftLobby/InsertSiteChatMessage", payload);
		return responseModel;
	}

	public async Task<AvailableCreditsVM> GetAvailabeCreditsSummaryVM(AvailableCreditsInputModel inputModel)
	{
        // Maps the available credits summary from the Data object with Json.NET.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GetAvailabeCreditsSummaryVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<AvailableCreditsVM>();
        return responseObject;
    }

	public async Task<LaunchBehavior> GetCreditLaunchBehavior(LaunchBehaviorInputModel inputModel)
	{
        // Sends the allocation method and group IDs, and maps the credit launch behaviour from the
        // Data object.
        var payload = @"{""leagueAllocationMethodID"": """ + inputModel.LeagueAllocationMethodID.ToString() + @""",""leagueTypeGroupID"": """ + inputModel.LeagueTypeGroupID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GetCreditLaunchBehavior", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<LaunchBehavior>();
        return responseObject;
    }

	public async Task<PlayerOneLeagueCreationVM> GetPlayerOneLeagueCreationVM(PlayerOneInputModel inputModel)
	{
        // Coordinates are quoted ToString values here, not bare numbers as in GeolocationCheck.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""longitude"": """ + inputModel.Longitude.ToString() + @""",""latitude"": """ + inputModel.Latitude.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/GetPlayerOneLeagueCreationVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<PlayerOneLeagueCreationVM>();
        return responseObject;
    }

	public async Task<PlayerOneLeagueCreationReturnValue> CreatePlayerOneLeague(PlayerOneInputModel inputModel)
	{
        // The draft pick, theme and speed are quoted ToString values, and UseCredit is "True" or
        // "False". Only the team name is escaped.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueTypeID"": """ + inputModel.LeagueTypeID.ToString() + @""",""cashLeagueID"": """ + inputModel.CashLeagueID.ToString() + @""",""draftPick"": """ + inputModel.DraftPick.ToString() + @""",""teamName"": """ + JsonString(inputModel.TeamName) + @""",""themeID"": """ + inputModel.ThemeID.ToString() + @""",""useCredit"": """ + inputModel.UseCredit.ToString() + @""",""draftSpeedSetting"": """ + inputModel.DraftSpeedSetting.ToString() + @"""}";
        PlayerOneLeagueCreationReturnValue rv = new PlayerOneLeagueCreationReturnValue();
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/CreatePlayerOneLeague", payload);
		// Data is read as a creation result only when ResultCode is 1. Any other code, for example
		// 3, gets a blank result filled with that code, Status and Message, so the caller always
		// receives the server's reason.
		if(responseModel.ResultCode == 1) { 
			JObject responseObject = (JObject)responseModel.Data;
			rv = responseObject.ToObject<PlayerOneLeagueCreationReturnValue>();
		}
		else
		{
            rv.ResultCode = responseModel.ResultCode;
            rv.LeagueCreationResultStatus = responseModel.Status;
            rv.LeagueCreationResultMessage = responseModel.Message;
		}
        return rv;
    }

    public async Task<ResponseModel> StartPlayerOneDraft(PlayerOneInputModel inputModel)
	{
        // Starts the draft for the league, identified by session and league ID.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModel("PlayerOne/StartPlayerOneDraft", payload);
		return responseModel;
	}

	public async Task<PlayerOneTheme> GetPlayerOneThemeForLeague(PlayerOneInputModel inputModel)
	{
        // Maps the league's theme from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/GetThemeForLeague", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<PlayerOneTheme>();
        return responseObject;
    }

	public async Task<PlayerOneOnTheClockVM> GetPlayerOneOnTheClockVM(PlayerOneInputModel inputModel)
	{
        // Sends ThemeID with the LTUID, and maps the on-the-clock view from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""themeID"": """ + inputModel.ThemeID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/GetOnTheClockVM", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<PlayerOneOnTheClockVM>();
        return responseObject;
    }

	public async Task<PlayerOneDraftOrderVM> GetPlayerOneDraftOrderVM(PlayerOneInputModel inputModel)
	{
        // Maps the draft order view from the Data object.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/GetDraftOrder", payload);
        var responseObject = ((JObject)responseModel.Data).ToObject<PlayerOneDraftOrderVM>();
        return responseObject;
    }

	public async Task<ResponseModel> GetPlayerOneDraftSpeed(PlayerOneInputModel inputModel)
	{
        // Returns the raw model. The speed is read from Data by the caller.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/GetDraftSpeed", payload);
		return responseModel;
	}

	public async Task<ResponseModel> SetPlayerOneDraftSpeed(PlayerOneInputModel inputModel)
	{
        // DraftSpeedSetting goes through ToString and is quoted.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""ltuid"": """ + inputModel.LTUID + @""",""draftSpeedSetting"": """ + inputModel.DraftSpeedSetting.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/SetDraftSpeed", payload);
		return responseModel;
	}

    public async Task<ResponseModel> GetAvailableCreditForPlayerOneLeague(PlayerOneInputModel inputModel)
    {
        // Sends the entry fee as a quoted ToString value. The endpoint path begins in lower case,
        // unlike the others.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""entryFee"": """ + inputModel.EntryFee.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("PlayerOne/getAvailableCreditForPlayerOneLeague", payload);
        return responseModel;
    }

    public async Task<IEnumerable<AdminSearchLeague>> AdminLeagueSearch(LeagueSearchInputModel inputModel)
    {
        // QueryMode goes through ToString, and the league ID filter is escaped through JsonString.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""queryMode"": """ + inputModel.QueryMode.ToString() + @""",""leagueID"": """ + JsonString(inputModel.LeagueIDFilter) + @"""}";
        var responseObject = await GetResponseModel("Account/AdminLeagueSearch", payload);
        
        // ResultCode 1 means Data holds the matching leagues as a JSON array, read through
        // JsonNode.Parse.
        if (responseObject.ResultCode == 1)
        {
            var returnValue = JsonSerializer.Deserialize<IList<AdminSearchLeague>>(JsonNode.Parse(responseObject.Data.ToString()));
            return returnValue;
        }
        else
        {
            // On any other code the caller still gets a one-item list: a placeholder league with
            // ID 0 whose Description carries the server message. The list is never empty on this
            // path.
            IList < AdminSearchLeague > noMatches = new List<AdminSearchLeague>();
            AdminSearchLeague noMatchesLeague = new AdminSearchLeague();
            noMatchesLeague.LeagueID = 0;
            noMatchesLeague.Description = responseObject.Message;
            noMatches.Add(noMatchesLeague);
            return noMatches;
        }
    }

    public async Task<DraftRoomViewModelForMobile> GetDraftRoomAdminModeViewModel(DraftRoomInputModel inputModel)
    {        
        // Sends only the league ID and maps the admin-mode draft room from the Data object.
        var payload = @"{""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";        
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/GetDraftRoomAdminModeDetails", payload);        
        var responseObject = (JObject)responseModel.Data;        
        return responseObject.ToObject<DraftRoomViewModelForMobile>();
    }

    public async Task<ResponseModel> BeginDraft(DraftRoomInputModel inputModel)
	{
        // BeginDraft, RewindDraftPick, RestartDraft, PauseDraft and ResumeDraft all send this same
        // session and league body and differ only in endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/BeginDraft", payload);
		return responseModel;
    }
    
    public async Task<ResponseModel> RewindDraftPick(DraftRoomInputModel inputModel)
	{
        // Sends the shared admin body to the rewind endpoint. The pick that gets rewound is
        // decided by the server.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/RewindDraftPick", payload);
		return responseModel;
    }

    public async Task<ResponseModel> RestartDraft(DraftRoomInputModel inputModel)
	{
        // Sends the shared admin body to the restart endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/RestartDraft", payload);
		return responseModel;
    }

    public async Task<ResponseModel> PauseDraft(DraftRoomInputModel inputModel)
	{
        // Sends the shared admin body to the pause endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/PauseDraft", payload);
		return responseModel;
    }

    public async Task<ResponseModel> ResumeDraft(DraftRoomInputModel inputModel)
	{
        // Sends the shared admin body to the resume endpoint.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @""",""leagueID"": """ + inputModel.LeagueID.ToString() + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("DraftRoom/ResumeDraft", payload);
		return responseModel;
	}

    public async Task<UserTroubleshootingVM> GetUsersTroubleshootingVM(SessVarsInputModel inputModel)
    {
        // Maps the troubleshooting view for the session's user from the Data object with Json.NET.
        var payload = @"{""sessionID"": """ + inputModel.SessionID + @"""}";
        var responseModel = await GetResponseModelNewtonsoft("Account/GetUsersTroubleshootingVM", payload);
        var returnValue = ((JObject)responseModel.Data).ToObject<UserTroubleshootingVM>();
        return returnValue;
    }
}
