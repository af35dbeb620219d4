// Stands in for the OpenWeatherMap server (API 2.5), which can't be had here: answers
// /data/2.5/weather and /data/2.5/forecast on 127.0.0.1 from a data file of places, in
// kelvin and metres a second there, converted to the units asked.
// Start: WeatherServer PORT DATAFILE
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace Weanime.Stubs
{
    public static class WeatherServer
    {
        public static void Main(string[] args) => Start(args[0], args[1]).WaitForShutdown();

        public static WebApplication Start(string port, string dataFile)
        {
            var places = JsonNode.Parse(File.ReadAllText(dataFile)).AsArray();
            var server = WebApplication.Create();
            server.MapGet("/data/2.5/{kind}", (string kind, string q, double? lat, double? lon, string units, string appid) =>
            {
                // Any non-empty appid is accepted, whereas the real service rejects keys it does
                // not know.
                if (string.IsNullOrEmpty(appid))
                    return Results.Json(new { cod = 401, message = "Invalid API key" }, statusCode: 401);
                // Coordinates answer with the nearest place in the data file, measured as the
                // squared difference in degrees; the real service is not limited to a file's
                // places.
                var place = lat != null && lon != null
                    ? places.MinBy(p => Math.Pow((double)p["coord"]["lat"] - lat.Value, 2) + Math.Pow((double)p["coord"]["lon"] - lon.Value, 2))
                    : places.FirstOrDefault(p => string.Equals((string)p["name"], q, StringComparison.OrdinalIgnoreCase));
                if (place == null || kind != "weather" && kind != "forecast")
                    return Results.Json(new { cod = "404", message = "city not found" }, statusCode: 404);
                var steps = place["list"].AsArray().Select(step => InUnits(step.DeepClone(), units)).ToArray();
                var city = new JsonObject { ["id"] = place["id"].DeepClone(), ["name"] = place["name"].DeepClone(), ["coord"] = place["coord"].DeepClone() };
                if (kind == "forecast")
                    return Results.Json(new JsonObject { ["cod"] = "200", ["cnt"] = steps.Length, ["list"] = new JsonArray(steps), ["city"] = city });
                var now = steps[0].AsObject();
                foreach (var pair in city)
                    now[pair.Key] = pair.Value.DeepClone();
                now["cod"] = 200;
                return Results.Json(now);
            });
            server.Urls.Add($"http://127.0.0.1:{port}");
            server.StartAsync().Wait();
            return server;
        }

        // Temperatures come in kelvin and wind in m/s: standard units; metric and imperial convert.
        static JsonNode InUnits(JsonNode step, string units)
        {
            var main = step["main"].AsObject();
            foreach (var key in main.Select(pair => pair.Key).Where(key => key.StartsWith("temp")).ToList())
            {
                var kelvin = (double)main[key];
                main[key] = Math.Round(units == "imperial" ? (kelvin - 273.15) * 9 / 5 + 32 : units == "metric" ? kelvin - 273.15 : kelvin, 2);
            }
            step["wind"]["speed"] = Math.Round((double)step["wind"]["speed"] * (units == "imperial" ? 2.23694 : 1), 2);
            return step;
        }
    }
}
