/*
 * Shows the shared WeatherData.list in a list view, opens a detail page for a tapped entry with a
 * background chosen from its first weather description, and flips the list's sort order by name on
 * each pull-to-refresh. Sorting clears and refills that same collection object, so the ItemsSource
 * reference set in the constructor never changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Weanime.Data;
using Weanime.ViewModels;
using Weanime.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Weanime.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherListPage : ContentPage
    {
        double x, y;
        /// <summary>
        /// False means the next refresh sorts descending by Name; it flips after every refresh, so
        /// the first refresh gives Z to A and the second A to Z.
        /// </summary>
        bool reverse = false;
        string picture;
        public WeatherListPage()
        {
            InitializeComponent();
            
            List.ItemsSource = WeatherData.list;
            List.ItemTapped += OnItemTapped;
            // Resets the selection as soon as it is set so the row does not stay highlighted; the
            // null check skips the event raised by that reset.
            List.ItemSelected += (sender, e) =>
            {
                if (e.SelectedItem != null)
                    ((ListView)sender).SelectedItem = null;
            };
        }


        void OnDelete(object sender, EventArgs e)
        {

            var obj = (MenuItem)sender;
            // Only reports the menu item's CommandParameter in an alert; no entry is removed from
            // the list.
            DisplayAlert("Delete Context Action ", obj.CommandParameter + " delete context action", "OK");
        }


        async void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            WeatherRoot tappedRoot = (WeatherRoot)e.Item;
            var detailPage = new WeatherDetailPage();


            // Checks run in order, so a description containing several keywords gets the first
            // match. If nothing matches, the page gets the app's default background.
            picture = "Images/Clear.png";
            // Only the first Weather entry is read, so it must have at least one element, and
            // Contains is case-sensitive. For example, "light rain" matches "rain" and gets
            // Crying.png.
            if (tappedRoot.Weather[0].Description.Contains("rain"))
            {
                picture = "Images/Crying.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("clouds"))
            {
                picture = "Images/Cloudy.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("lighting"))
            {
                picture = "Images/Lighting.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("drizzle"))
            {
                picture = "Images/Drizzle.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("snow"))
            {
                picture = "Images/Snowing.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("sunny") || tappedRoot.Weather[0].Description.Contains("clear"))
            {
                picture = "Images/Sunny.png";
            }
            else if (tappedRoot.Weather[0].Description.Contains("mist"))
            {
                picture = "Images/Mist.png";
            }
            // The detail page binds to a new WeatherRoot with only these four properties copied.
            var objectRoot = new WeatherRoot
            {
                Name = tappedRoot.Name,
                Weather = tappedRoot.Weather,
                MainWeather = tappedRoot.MainWeather,
                Wind = tappedRoot.Wind
            };
            detailPage.BindingContext = objectRoot;
            detailPage.BackgroundImage = picture;
            await Navigation.PushAsync(detailPage);
        }

        void OnRefreshing(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            // ToList builds the sorted copy before Clear runs, because the lazy query would
            // otherwise read the emptied list.
            List<WeatherRoot> sortSelectionList = (reverse ? WeatherData.list.OrderBy(p => p.Name)
            : WeatherData.list.OrderByDescending(p => p.Name)).ToList();
            reverse = !reverse;
            WeatherData.list.Clear();
            foreach (var item in sortSelectionList)
            {
                WeatherData.list.Add(item);
            }
            // Stops the refresh spinner once the synchronous reorder has finished.
            list.IsRefreshing = false;
        }
    }
}
