/*
 * Code-behind for the detail page; it only builds the layout compiled from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Weanime.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherDetailPage : ContentPage
    {
        public WeatherDetailPage()
        {
            InitializeComponent();
        }
    }
}
