/*
 * Attaches to an Entry and, on each non-blank text change, rewrites the text as "$" followed by
 * what remains after dropping dollar signs and, if any other non-digit is present, the last
 * character.
 */
using System.Linq;
using Xamarin.Forms;

namespace CALMEDOR.Shared.Utils
{
	public class NumericValidationBehavior : Behavior<Entry>
	{
		protected override void OnAttachedTo(Entry entry)
		{
			entry.TextChanged += OnEntryTextChanged;
			base.OnAttachedTo(entry);
		}

		protected override void OnDetachingFrom(Entry entry)
		{
			// This removes the handler added in OnAttachedTo, so a detached Entry stops being
			// rewritten.
			entry.TextChanged -= OnEntryTextChanged;
			base.OnDetachingFrom(entry);
		}

		static void OnEntryTextChanged(object sender, TextChangedEventArgs args)
		{
			if (!string.IsNullOrWhiteSpace(args.NewTextValue))
			{
				string valueWithoutLeadingDollarSignChar = args.NewTextValue.Replace("$", string.Empty);

				bool isValid = valueWithoutLeadingDollarSignChar.ToCharArray().All(x => char.IsDigit(x)); //Make sure all characters are numbers

				// Only the last character is dropped, so "$12a" becomes "$12", but "$1a2" becomes
				// "$1a".
				string valueToShow = isValid ? valueWithoutLeadingDollarSignChar : valueWithoutLeadingDollarSignChar.Remove(valueWithoutLeadingDollarSignChar.Length - 1);
				((Entry)sender).Text = "$" + valueToShow;
			}
		}
	}
}
