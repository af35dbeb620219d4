/*
 * xUnit tests that drive the app through the Phone against one weather server started for the
 * whole class. Each test gets a fresh Phone, an empty list and no GPS position. Do plays typed
 * actions and returns only the text printed for them. Assertions check that printed screen and the
 * shared WeatherData list.
 */
using System;
using System.IO;
using System.Linq;
using Weanime.Data;
using Weanime.Stubs;
using Xunit;

namespace Weanime.Tests
{
    // Runs the app as the stand-in phone starts it, against the stand-in weather server on
    // loopback with its shipped data file.
    public class AppTests
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, and the first address the server reports
        /// after starting becomes WEATHER_API.
        /// </summary>
        static AppTests()
        {
            var server = WeatherServer.Start("0", "places.json");
            Environment.SetEnvironmentVariable("WEATHER_API", server.Urls.First());
            // Any non-empty key works, because the server only rejects an empty appid.
            Environment.SetEnvironmentVariable("WEATHER_API_KEY", "test");
        }

        readonly StringWriter screen = new StringWriter();
        readonly Phone phone;

        public AppTests()
        {
            // The list is static and outlives each test instance, and GPS_POSITION is
            // process-wide, so both are reset before the new Phone starts the app.
            WeatherData.list.Clear();
            Environment.SetEnvironmentVariable("GPS_POSITION", null);
            phone = new Phone(screen);
        }

        // Plays the actions and returns what the phone printed for them.
        string Do(params string[] actions)
        {
            // Cleared first so the result holds only these actions' output, not the start screen
            // or the output of earlier calls.
            screen.GetStringBuilder().Clear();
            foreach (var action in actions)
                phone.Act(action);
            return screen.ToString();
        }

        [Fact]
        public void StartShowsTheFourTabsTheWelcomeAlertAndTheMap()
        {
            // Read before any Do call, so it still holds what the Phone printed while starting.
            var start = screen.ToString();
            Assert.Contains("Alert: Welcome to WeAnime! | Press on WeAnime button to get weather! [Okie Dokie]", start);
            Assert.Contains("Tabs: [CurrentWeather] | WeatherHourly | Weather List | WeatherMap", start);
            Assert.Contains("Map: centre 41.49051, -81.66938, radius 0.3 mi", Do("tab 4"));
        }

        [Fact]
        public void TypedPlaceShowsItsWeatherPictureAndForecast()
        {
            // Act splits at the first space only, so the Entry gets ' london ' with its spaces.
            // The view model trims it, and the server matches names ignoring case.
            var now = Do("type  london ", "press");
            Assert.Contains("background Images/Cloudy.png", now);
            Assert.Contains("Label: Temp: 59°F", now);
            Assert.Contains("Label: London: broken clouds", now);
            var hourly = Do("tab 2");
            Assert.Contains("Row 1: Temp: 59°F broken clouds", hourly);
            Assert.Contains("Row 2: Temp: 55°F mist", hourly);
            Do("pull");
            Assert.Equal(2, WeatherData.list.Count);
        }

        [Fact]
        public void UnknownPlaceShowsTheErrorAndAddsNothing()
        {
            var now = Do("type Atlantis", "press");
            Assert.Contains("Label: Unable to get weather", now);
            Assert.Contains("Label: city not found", now);
            Assert.Empty(WeatherData.list);
        }

        [Fact]
        public void WeatherListSortsOnEachPullAndOpensTheDetailPage()
        {
            var list = Do("type Cleveland", "press", "type Tokyo", "press", "tab 3");
            // Rows print as their labels joined by ' | ', so '| Cleveland |' finds the name
            // between two other labels of its row.
            Assert.True(list.IndexOf("| Cleveland |") < list.IndexOf("| Tokyo |"));
            list = Do("pull");
            Assert.True(list.IndexOf("| Tokyo |") < list.IndexOf("| Cleveland |"));
            list = Do("pull");
            Assert.True(list.IndexOf("| Cleveland |") < list.IndexOf("| Tokyo |"));
            // After the second pull Cleveland is row 1 again, so its detail page is the one that
            // opens.
            var detail = Do("tap 1");
            Assert.Contains("Page: WeatherDetail, background Images/Crying.png", detail);
            Assert.Contains("Label: Wind: 10 mph", detail);
        }

        [Fact]
        public void HoldingARowShowsTheDeleteAlertNamingThePlace()
        {
            var alert = Do("type London", "press", "tab 3", "hold 1");
            Assert.Contains("Alert: Delete Context Action  | London delete context action [OK]", alert);
        }

        [Fact]
        public void GpsShowsTheWeatherOfTheNearestPlace()
        {
            // The server picks the place nearest this position by the squared difference of
            // latitude and longitude.
            Environment.SetEnvironmentVariable("GPS_POSITION", "35.6,139.8");
            var now = Do("gps on", "press");
            Assert.Contains("Entry:  (disabled)", now);
            Assert.Contains("Label: Tokyo: clear sky", now);
        }

        [Fact]
        public void GpsWithoutAPositionShowsTheErrorAndAddsNothing()
        {
            // The constructor cleared GPS_POSITION, so getting a position throws and the view
            // model's catch shows the error.
            var now = Do("gps on", "press");
            Assert.Contains("Label: Unable to get weather", now);
            Assert.Empty(WeatherData.list);
        }
    }
}
