using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Weanime.Model
{
    /// <summary>
    /// The current weather of a place, or one 3-hour step of its forecast, as the weather API
    /// sends it.
    /// </summary>
    public class WeatherRoot
    {
        public string Name { get; set; }
        public Coord Coord { get; set; }
        public List<Weather> Weather { get; set; }
        [JsonProperty("main")]
        public MainWeather MainWeather { get; set; }
        public Wind Wind { get; set; }
        public long Dt { get; set; }

        // When the app fetched this entry; the view model sets it.
        public string DateNow { get; set; }

        public string DisplayIcon => $"http://openweathermap.org/img/w/{Weather[0].Icon}.png";
        public string DisplayTemp => $"Temp: {listTemp} {Weather[0].Description}";
        public string DisplayDate => DateTimeOffset.FromUnixTimeSeconds(Dt).LocalDateTime.ToString("g");
        public string listTemp => $"{MainWeather.Temp:0}°F";

        // The list page's delete alert writes the entry into its text.
        public override string ToString() => Name;
    }

    public class Coord
    {
        public double Lat { get; set; }
        public double Lon { get; set; }
    }

    public class Weather
    {
        public string Description { get; set; }
        public string Icon { get; set; }
    }

    public class MainWeather
    {
        public double Temp { get; set; }
    }

    public class Wind
    {
        public double Speed { get; set; }
    }

    /// <summary>
    /// The forecast reply: its list holds one WeatherRoot for each 3-hour step.
    /// </summary>
    public class WeatherForecastRoot
    {
        [JsonProperty("list")]
        public List<WeatherRoot> Items { get; set; }
    }
}
