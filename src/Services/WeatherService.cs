/*
 * Fetches the current weather by place name or by coordinates, and the forecast by coordinates,
 * through one shared HttpClient. Each query gets imperial units and the key added, and the JSON
 * reply is deserialized into the model types. A failed reply becomes an HttpRequestException
 * carrying the server's message, which the view model shows.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Weanime.Model;

namespace Weanime.Services
{
    /// <summary>
    /// Fetches from the OpenWeatherMap API 2.5. Its address and key are read from the
    /// environment variables WEATHER_API and WEATHER_API_KEY.
    /// </summary>
    public class WeatherService
    {
        static readonly HttpClient client = new HttpClient();
        readonly string api = (Environment.GetEnvironmentVariable("WEATHER_API") ?? "https://api.openweathermap.org") + "/data/2.5/";
        readonly string key = Environment.GetEnvironmentVariable("WEATHER_API_KEY");

        public Task<WeatherRoot> GetWeather(string place) => Get<WeatherRoot>("weather?q=" + place);

        /// <summary>
        /// Invariant formatting keeps a dot in the numbers, so the query gets lat=41.49 rather than
        /// 41,49 under a comma culture.
        /// </summary>
        public Task<WeatherRoot> GetWeather(double latitude, double longitude) =>
            Get<WeatherRoot>(FormattableString.Invariant($"weather?lat={latitude}&lon={longitude}"));

        public Task<WeatherForecastRoot> GetForecast(Coord coord) =>
            Get<WeatherForecastRoot>(FormattableString.Invariant($"forecast?lat={coord.Lat}&lon={coord.Lon}"));

        async Task<T> Get<T>(string query)
        {
            var reply = await client.GetAsync($"{api}{query}&units=imperial&appid={key}");
            var json = await reply.Content.ReadAsStringAsync();
            // The body is read before the status check so that an error reply's message, such as
            // city not found, can become the exception text.
            if (!reply.IsSuccessStatusCode)
                throw new HttpRequestException((string)JObject.Parse(json)["message"]);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
