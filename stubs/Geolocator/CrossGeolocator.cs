// Stand-in for Plugin.Geolocator, the phone's GPS: there is no device here and the plug-in is
// not served. The position is read from the environment variable GPS_POSITION
// ("latitude,longitude", e.g. "41.49,-81.67"); with none set it fails as a phone with location
// off does.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Plugin.Geolocator
{
    public class CrossGeolocator
    {
        public static CrossGeolocator Current { get; } = new CrossGeolocator();

        public Task<Position> GetPositionAsync()
        {
            var setting = Environment.GetEnvironmentVariable("GPS_POSITION")
                ?? throw new InvalidOperationException("Location is off: no GPS position");
            var parts = setting.Split(',');
            return Task.FromResult(new Position
            {
                Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture)
            });
        }
    }

    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
