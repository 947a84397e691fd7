/*
 * Shows a deposit-limit exception form inside a web view, bound to a deposit-limit view model.
 * When the web view's source changes, each form element's prepopulated value is written into the
 * page. On submit, each element's value is read back into its Response, and the view model then
 * submits the form. PopupClosedTask lets callers await the popup closing: its source is created in
 * OnAppearing and completed in OnDisappearing.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using CALMEDOR.Communications;
using CALMEDOR.ViewModels;
using System.Threading.Tasks;

namespace CALMEDOR.Pages;

public partial class DepositLimitPopup : PopupPage
{
  //returns a Task and supports WhenAll execution
  private TaskCompletionSource<bool> _taskCompletionSource;
    /// <summary>
    /// Awaitable signal that completes when the popup disappears; it reads the source that is only
    /// assigned in OnAppearing.
    /// </summary>
    public Task<bool> PopupClosedTask {
        get { return _taskCompletionSource.Task; }
    }
    private DepositLimitPopupViewModel depositLimitPopupVM;


public DepositLimitPopup(DepositLimitPopupViewModel depositLimitPopupViewModel)
    {
        try
        {
          InitializeComponent();
          this.BindingContext = depositLimitPopupViewModel;
          this.depositLimitPopupVM = depositLimitPopupViewModel;
      }
      catch (Exception)
        {}
    }

protected override void OnAppearing()
{
  base.OnAppearing();
  // A new source on each appearance gives every showing its own close signal.
  _taskCompletionSource = new TaskCompletionSource<bool>();          
}

protected override void OnDisappearing()
{
  base.OnDisappearing();
  
  _taskCompletionSource.SetResult(true);
}

private static string ToJsString(string value)
{
    // JSON serialization yields a quoted, escaped JavaScript string literal, with null turned into
    // an empty string, so IDs and values can be spliced into script text.
    return System.Text.Json.JsonSerializer.Serialize(value ?? string.Empty);
}

private async void SubmitExceptionFormClicked(System.Object sender, System.EventArgs args)
{
    DepositLimitPopupViewModel viewModel = (DepositLimitPopupViewModel)this.BindingContext;
    foreach (var element in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
    {
        // Reads each input's live value in list order; all responses are filled before
        // SubmitExceptionForm runs.
        string dataFromJS = await wvBrowser.EvaluateJavaScriptAsync("document.getElementById(" + ToJsString(element.ElementDOMID) + ").value;");
        element.Response = dataFromJS;
    }

    await viewModel.SubmitExceptionForm();
}


private async void PrepoulateExceptionFormFields()
{
    if (wvBrowser.Source == null) { return; }
    try
    {            
        if(((HtmlWebViewSource)wvBrowser.Source).Html == null) { return; }
        DepositLimitPopupViewModel viewModel = (DepositLimitPopupViewModel)this.BindingContext;
        foreach (var element in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
        {
           // Setting the value attribute writes the prepopulated text into the element found by
           // its DOM ID.
           await wvBrowser.EvaluateJavaScriptAsync( "document.getElementById(" + ToJsString(element.ElementDOMID) + ").setAttribute('value', " + ToJsString(element.PrepopulatedValue) + ");");
        }
        
        foreach (var element in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
        {
            await wvBrowser.EvaluateJavaScriptAsync("document.getElementById(" + ToJsString(element.ElementDOMID) + ").setAttribute('value', " + ToJsString(element.PrepopulatedValue) + ");");
        } 
        
        foreach (var element in viewModel.ValidateDepositObject.ValidationResult.ExceptionFormElements)
        {
            await wvBrowser.EvaluateJavaScriptAsync("document.getElementById(" + ToJsString(element.ElementDOMID) + ").setAttribute('value', " + ToJsString(element.PrepopulatedValue) + ");");
        }       

    }
    catch (Exception)
    {
    }
}

private void wvBrowser_PropertyChanged(System.Object sender, System.ComponentModel.PropertyChangedEventArgs e)
{
    // Lowercasing matches the "Source" property name, so only source changes trigger
    // prepopulation.
    if(e.PropertyName.ToLower() == "source") 
    { 
        PrepoulateExceptionFormFields(); 
    }
}
}
