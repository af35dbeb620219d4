namespace Weanime.View {
    using Xamarin.Forms;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WeatherNowPage : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Sets the iOS tab icon and shrinks both labels to 14, overriding the XAML sizes of 18 and
        /// 20.
        /// </summary>
        public WeatherNowPage() {
            this.InitializeComponent();
			if(Device.RuntimePlatform == "iOS")
			{ 
			Icon = new FileImageSource { File = "tab1.png" };
				// temp and condition exist only after InitializeComponent; touching them earlier
				// throws.
				temp.FontSize = 14; 
				condition.FontSize = 14;
			} 
			if (Device.RuntimePlatform == "Android") 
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
