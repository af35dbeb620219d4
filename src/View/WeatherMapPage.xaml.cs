/*
 * Builds a page whose only content is a map centred on a fixed latitude and longitude, held in a
 * stack with no spacing.
 */
using Weanime.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
// Used multiple guides 
// https://developer.xamarin.com/guides/cross-platform/application_fundamentals/latitude-longitude/
// These codes work: 41.49051, -81.66938

namespace Weanime.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherMapPage : ContentPage
    {
        WeatherService service = new WeatherService();
        public WeatherMapPage()
        {
            InitializeComponent();

            // The visible region spans 0.3 miles out from the fixed position, so the map opens
            // zoomed in on that spot.
            Map map = new Map 
            (
                MapSpan.FromCenterAndRadius
                (
                    new Position(41.49051, -81.66938), Distance.FromMiles(.3)
                ))
            {
                IsShowingUser = true,
                HeightRequest = 100,
                WidthRequest = 960,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var stack = new StackLayout { Spacing = 0 };
            stack.Children.Add(map);
            // Setting Content after InitializeComponent replaces any content set in the XAML
            // markup, so the stack is what the page shows.
            Content = stack;
            
        }
    }
}
