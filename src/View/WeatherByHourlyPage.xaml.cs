/*
 * Code-behind for the hourly weather tab: loads the XAML layout, gives iOS a tab icon, and undoes
 * list selection after each tap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Weanime.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherByHourlyPage : ContentPage
    {
        public WeatherByHourlyPage()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                Icon = new FileImageSource { File = "tab2.png" };
            }

            // Resetting SelectedItem on every tap keeps the tapped row from staying highlighted.
            ListViewWeather.ItemTapped += (sender, args) => ListViewWeather.SelectedItem = null;
        }
    }
}
