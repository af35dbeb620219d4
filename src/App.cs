using Weanime.ViewModels;
using Weanime.View;
using Xamarin.Forms;

namespace Weanime
{
    public class App : Application
    {
        public App()
        {

            // The BindingContext set here is inherited by every child page, so all four tabs bind
            // to this one WeatherViewModel.
            TabbedPage page = new TabbedPage
            {
                Title = "Weanime",

                // Assignment of the weather ViewModel to the weather page
                BindingContext = new WeatherViewModel(),
                BarTextColor = Color.White,
                BackgroundImage = "Images/Clear.png"    
            };

            // The order of these Add calls is the order of the tabs.
            page.Children.Add(new WeatherNowPage());
            page.Children.Add(new WeatherByHourlyPage());
            page.Children.Add(new WeatherListPage());
            page.Children.Add(new WeatherMapPage());
              
            // The NavigationPage wrapper supplies the blue bar with the white title above the
            // tabs.
            MainPage = new NavigationPage(page) {
                BarBackgroundColor = Color.FromHex("3498db"),
                BarTextColor = Color.White };


            MainPage.DisplayAlert("Welcome to WeAnime!","Press on WeAnime button to get weather!", "Okie Dokie");

        }


        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
