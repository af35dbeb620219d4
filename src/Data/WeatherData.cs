using System.Collections.ObjectModel;
using Weanime.Model;

namespace Weanime.Data
{
    public static class WeatherData
    {
        // Every weather the app fetched while it runs; the Weather List tab shows it.
        public static readonly ObservableCollection<WeatherRoot> list = new ObservableCollection<WeatherRoot>();
    }
}
