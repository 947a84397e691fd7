/*
 * Builds the edit-lineup page at runtime by loading its XAML into this instance, then stores the
 * element named in that XAML in a field.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace CALMEDOR.Views;

[XamlFilePath("Views\\EditLineupPage.xaml")]
public partial class EditLineupPage : global::Xamarin.Forms.ContentPage
{
    [global::System.CodeDom.Compiler.GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
    private global::Xamarin.Forms.ContentPage CALMEDOREditLineupPage;

    private void __InitComponentRuntime()
    {
        global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::CALMEDOR.Views.EditLineupPage));
        // The lookup comes after LoadFromXaml because the name scope it searches is filled while
        // the XAML is loaded.
        CALMEDOREditLineupPage = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ContentPage>((global::Xamarin.Forms.Element)this, "CALMEDOREditLineupPage");
    }
}
