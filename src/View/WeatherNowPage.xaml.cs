/*
 * Builds a compiled XAML page, then sets its Icon on iOS and sets the temp and condition font
 * sizes to 14 on iOS and Android.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Weanime.View {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherNowPage : ContentPage {
        
        public WeatherNowPage() {
            // This must run first, because it creates temp and condition before their font sizes
            // are set.
            InitializeComponent();
			if(Device.RuntimePlatform == Device.iOS)
			{ 
			Icon = new FileImageSource { File = "tab1.png" };
				temp.FontSize = 14; 
				condition.FontSize = 14;
			} 
			if (Device.RuntimePlatform == Device.Android) 
			{
				temp.FontSize = 14; 
				condition.FontSize = 14;
			}
        }
		protected override void OnAppearing()
		{
			base.OnAppearing();
		}
    }
}
