/*
 * Backs the current-weather page. Its command fetches the weather for the typed place or the GPS
 * position, then fills the temperature, condition and background picture. It adds the entry to the
 * shared WeatherData list and then loads the forecast. IsBusy keeps fetches from overlapping, and
 * every property setter raises PropertyChanged through Set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Plugin.Geolocator;
using Weanime.Data;
using Weanime.Model;
using Weanime.Services;
using Xamarin.Forms;

namespace Weanime.ViewModels
{
    public class WeatherViewModel : INotifyPropertyChanged
    {
        // Checked in order, like WeatherListPage's tap handler: the first keyword found in the
        // description picks the background.
        static readonly (string keyword, string picture)[] pictures =
        {
            ("rain", "Images/Crying.png"), ("clouds", "Images/Cloudy.png"), ("lighting", "Images/Lighting.png"),
            ("drizzle", "Images/Drizzle.png"), ("snow", "Images/Snowing.png"), ("sunny", "Images/Sunny.png"),
            ("clear", "Images/Sunny.png"), ("mist", "Images/Mist.png")
        };

        readonly WeatherService service = new WeatherService();
        /// <summary>
        /// The background that shows until a fetch picks another; it is also the fallback when no
        /// keyword matches.
        /// </summary>
        string location, temp, condition, picture = "Images/Clear.png";
        bool useGPS, isBusy;
        WeatherForecastRoot forecast;

        public event PropertyChangedEventHandler PropertyChanged;

        public WeatherViewModel()
        {
            // GetWeather catches every exception itself, so no failure escapes this async lambda.
            GetWeatherCommand = new Command(async () => await GetWeather());
        }

        public string Location { get => location; set => Set(ref location, value); }
        public bool UseGPS { get => useGPS; set => Set(ref useGPS, value); }
        public string Temp { get => temp; set => Set(ref temp, value); }
        public string Condition { get => condition; set => Set(ref condition, value); }
        public bool IsBusy { get => isBusy; set => Set(ref isBusy, value); }
        public string Picture { get => picture; set => Set(ref picture, value); }
        public WeatherForecastRoot Forecast { get => forecast; set => Set(ref forecast, value); }
        public ICommand GetWeatherCommand { get; }

        async Task GetWeather()
        {
            // A press while a fetch is running returns at once, so two quick presses add one list
            // entry, not two.
            if (IsBusy)
                return;
            IsBusy = true;
            try
            {
                WeatherRoot weather;
                if (UseGPS)
                {
                    var position = await CrossGeolocator.Current.GetPositionAsync();
                    weather = await service.GetWeather(position.Latitude, position.Longitude);
                }
                else
                {
                    weather = await service.GetWeather(Location?.Trim());
                }
                var description = weather.Weather[0].Description;
                Temp = "Temp: " + weather.listTemp;
                Condition = $"{weather.Name}: {description}";
                // For example, 'broken clouds' first contains 'clouds', giving Cloudy.png, and
                // 'clear sky' gives Sunny.png. With no match, FirstOrDefault yields the default
                // tuple, whose null picture falls through to Clear.png.
                Picture = pictures.FirstOrDefault(p => description.Contains(p.keyword)).picture ?? "Images/Clear.png";
                // Stamped with the local short time before it is added, so the list shows when
                // each entry was fetched.
                weather.DateNow = DateTime.Now.ToString("t");
                WeatherData.list.Add(weather);
                Forecast = await service.GetForecast(weather.Coord);
            }
            catch (Exception ex)
            {
                // Any failure ends here, such as a 404 from the service or no GPS position. The
                // exception's message, for example 'city not found', becomes the condition text.
                Temp = "Unable to get weather";
                Condition = ex.Message;
            }
            finally
            {
                // Cleared in every case so that the next press is accepted.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged. CallerMemberName
        /// fills in the calling property's name, for example Temp.
        /// </summary>
        void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
