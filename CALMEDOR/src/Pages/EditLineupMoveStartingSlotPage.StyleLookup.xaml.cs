using FFImageLoading.Maui;
using CALMEDOR.ViewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace CALMEDOR.Pages;

public partial class EditLineupMoveStartingSlotPage : ContentPage
{
	/// <summary>
	/// Page resources are checked before application resources, so a page-level key of the same
	/// name wins. Returns null when neither dictionary has the key or when the value found is not a
	/// Style; a null Style leaves the control with its default look.
	/// </summary>
	private Style? FindStyle(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value as Style;
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			return value as Style;
		return null;
	}
}
