/*
 * Shows the result of a deposit limit check in a popup and, when the server allows an exception,
 * displays an HTML exception form and submits the user's answers. The caller must set
 * ValidateDepositObject before the Appearing command runs, because every command reads its
 * ValidationResult. Appearing picks the buttons and message from that result. SubmitExceptionForm
 * builds an input model from the session, form ID and element responses. It sends the model
 * through the injected web service and switches the buttons and the colored result message based
 * on the reply.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CALMEDOR.Communications;

namespace CALMEDOR.ViewModels;

public partial class DepositLimitPopupViewModel:ObservableObject
{
    readonly IFFPCWebService _calmedorWebService;

    [ObservableProperty]
    ValidateDeposit? _validateDepositObject;

    [ObservableProperty]
    string? _stateDepositLimitStatusMessage = string.Empty;

    [ObservableProperty]
    HtmlWebViewSource? _hTMLWebViewSourceObject;

    [ObservableProperty]
    bool _showOkButton;

    [ObservableProperty]
    bool _showSubmitButton;

    [ObservableProperty]
    bool _showCancelButton;

    [ObservableProperty]
    bool _showExceptionForm;

    [ObservableProperty]
    string? _depositFormSubmitResultMessage = string.Empty;

    [ObservableProperty]
    Color? _depositFormSubmitResultMessageColor = Colors.Red;

    public DepositLimitPopupViewModel(IFFPCWebService calmedorWebService)
    {
        _calmedorWebService = calmedorWebService;
    }

    //Appearing Page Command
    [RelayCommand]
    async Task Appearing()
    {
        // Any exception raised while reading the validation result goes to Diagnostics.Dump, and
        // the button flags stay as they were.
        try
        {
            // There are three outcomes. If an exception is allowed and the form is already
            // completed, only OK is shown. If an exception is allowed and the form is not
            // completed, the form is shown with Submit and Cancel. If no exception is allowed,
            // only OK is shown.
            if (ValidateDepositObject.ValidationResult.AllowException == true)
            {

                if (ValidateDepositObject.ValidationResult.UserHasCompletedExceptionForm == true)
                {
                    ShowOkButton = true;

                    StateDepositLimitStatusMessage = ValidateDepositObject.ValidationResult.Message;
                }
                else
                {
                    ShowSubmitButton = true;
                    ShowCancelButton = true;
                    StateDepositLimitStatusMessage = ValidateDepositObject.ValidationResult.Message;
                    ShowExceptionForm = true;
                    // The web view bound to this property renders the exception form markup
                    // supplied by the server.
                    HTMLWebViewSourceObject = new HtmlWebViewSource();
                    HTMLWebViewSourceObject.Html = ValidateDepositObject.ValidationResult.ExceptionFormHtml;
                }
            }
            else
            {
                ShowOkButton = true;
                StateDepositLimitStatusMessage = ValidateDepositObject.ValidationResult.Message;
                // The result text is cleared, so no submit message appears when no form can be
                // sent.
                DepositFormSubmitResultMessageColor = Colors.Red;
                DepositFormSubmitResultMessage = string.Empty;
            }
        }
        catch (Exception ex)
        {
            Diagnostics.Dump(ex);
        }
    }


    //Close the Popup page
    [RelayCommand]
    async Task Close()
    {
        await Mopups.Services.MopupService.Instance.PopAsync();
    }


    [RelayCommand]
    public async Task SubmitExceptionForm()
    {
        // The null-forgiving operator assumes Appearing already ran against a populated validation
        // object.
        int exceptionFormId = ValidateDepositObject!.ValidationResult.ExceptionFormID;
       
        // All buttons are hidden while the request is in flight, so the form cannot be resubmitted
        // or cancelled mid-call.
        ShowSubmitButton = false;
        ShowOkButton = false;
        ShowCancelButton = false;
        DepositFormSubmitResultMessageColor = Colors.Red;
        DepositFormSubmitResultMessage = "Submitting Deposit Exception Form. Please wait ...";

        SubmitExceptionFormInputModel submitExceptionFormInputModelObject = new SubmitExceptionFormInputModel();

        submitExceptionFormInputModelObject.SessionID = SiteSettings.SessionID;
        submitExceptionFormInputModelObject.ExceptionFormID = exceptionFormId;

        // Each element becomes one entry that pairs its DOM ID with the user's Response, in the
        // server's element order.
        foreach (var item in ValidateDepositObject.ValidationResult.ExceptionFormElements!)
        {
            ExceptionFormElement exceptionFormElement = new ExceptionFormElement();
            exceptionFormElement.ElementID = item.ElementDOMID;   
            exceptionFormElement.Value = item.Response;
            submitExceptionFormInputModelObject.FormElements!.Add(exceptionFormElement);
        }
        var submitExceptionFormResponseObject = await _calmedorWebService.SubmitExceptionForm(submitExceptionFormInputModelObject);
        // A false Status means the call itself failed. When Status is true, only ResultCode 1
        // counts as accepted.
        if(submitExceptionFormResponseObject.Status)
        {
            if(submitExceptionFormResponseObject.ResultCode==1)
            {
                DepositFormSubmitResultMessageColor = Colors.Green;
                DepositFormSubmitResultMessage = "Deposit Exception Form successfully submitted. Please retry your deposit.";
                // Only OK is offered after success, because the user must close the popup and
                // retry the deposit.
                ShowOkButton = true;
            }
            else
            {
                // A rejected submission shows the server message and restores Submit and Cancel,
                // so the user can correct and resend.
                DepositFormSubmitResultMessageColor = Colors.Red;
                DepositFormSubmitResultMessage = submitExceptionFormResponseObject.Message;
                ShowSubmitButton = true;
                ShowCancelButton = true;
            }
        }
        else
        {
            DepositFormSubmitResultMessageColor = Colors.Red;
            DepositFormSubmitResultMessage = "Operation failed. Please contact support. "+ submitExceptionFormResponseObject.Message;
            ShowSubmitButton = true;
            ShowCancelButton = true;
        }
    }
}
