using System;using System.Collections.Generic;using System.Linq;using System.Text;using Newtonsoft.Json;namespace CALMEDOR.Shared.Models{public class ValidateDeposit{public string UsersHomeState { get; set; }public string UsersLocatedInState { get; set; }public decimal DepositAmount { get; set; }public ValidateDepositResult ValidationResult { get; set; }public string Message { get; set; }[JsonProperty("status")]public bool Status { get; set; }[JsonProperty("resultCode")]public int ResultCode { get; set; }}public class ValidateDepositResult{public bool AllowDeposit { get; set; }public bool AllowException { get; set; }public bool UserHasCompletedExceptionForm{ get; set; }public decimal DepositLimitSetByUser{ get; set; }public string Message{ get; set; }public int ExceptionFormID { get; set; }public string ExceptionFormHtml { get; set; }public List<StateDepositLimitFormElement> ExceptionFormElements { get; set; }}public class StateDepositLimitFormElement{public int StateDepositLimitFormElementID { get; set; }public int ExceptionFormID { get; set; }public string ElementDOMID { get; set; }// Which DateEntry control or CheckBox. 
/// <summary>
/// The code sets no rule tying ElementType to DataType, and the comments number them the same way.
/// </summary>
public int ElementType { get; set; }// 1 is Date ENtry ; 2. Check ; 3 TextEntry
/// <summary>
/// DepositLimitValue is a flag, not an amount; the deposit limit amount itself is carried in
/// ValidateDepositResult.DepositLimitSetByUser.
/// </summary>
public bool Mandatory { get; set; }public bool DepositLimitValue { get; set; }// To show in the React app
public string PrepopulatedValueCode { get; set; }// Eg: UserAccount.Email ; UserAccout.PhoneNum etc. 
/// <summary>
/// When PrepopulatedValueCode names a user account field, this holds that field's value.
/// </summary>
public string PrepopulatedValue { get; set; }// Hydrated from this variable within the user account
public string Label { get; set; }public int DataType { get; set; }// 1 For Date. 2 for Check Box. 3 Plain text.
public int MinValue { get; set; }public int MaxValue { get; set; }public string Response { get; set; }}}
