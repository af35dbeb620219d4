// Stand-in for Xamarin.Forms.Maps, which is not served and draws through a phone's map
// renderer: here a Map is a plain View that keeps the region it was given. Only the members
// that the app and the stand-in phone call.
namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
        public Map()
        {
        }

        public Map(MapSpan region)
        {
            VisibleRegion = region;
        }

        public MapSpan VisibleRegion { get; }
        public bool IsShowingUser { get; set; }
    }

    public class MapSpan
    {
        public Position Center { get; private set; }
        public Distance Radius { get; private set; }

        public static MapSpan FromCenterAndRadius(Position center, Distance radius) =>
            new MapSpan { Center = center, Radius = radius };
    }

    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        public double Miles { get; private set; }

        public static Distance FromMiles(double miles) => new Distance { Miles = miles };
    }
}
