/*
 * Holds the title and address for the in-app web page screen. A default address is used until
 * navigation supplies a (title, link) tuple.
 */
using MobileApp.Core;
using MobileApp.Core.Helpers.Abstraction;
using System;
using Xamarin.Forms;

namespace _melleTix.MobileApp.ViewModels
{
    public class WebPageViewModel:BaseViewModel
    {
        public Uri link = new Uri("https://shop.example/legal-stuff/site-terms-use");

        public WebPageViewModel()
    {
        TabBarVisible = false;
        BackButtonVisible = true;
    }

    public Uri Link
    {
        get { return link; }
        set => SetProperty(ref link, value);
        
    }

        /// <summary>
        /// The parameter must be a Tuple&lt;string, string&gt; of title and URL. Any other type
        /// becomes null and throws, and a malformed URL makes the Uri constructor throw before the
        /// title is set.
        /// </summary>
        internal override void Initialize<T>(T parameter)
        {
            var titleAndLink = parameter as Tuple<string, string>;
            Link = new Uri(titleAndLink.Item2);
            Title = titleAndLink.Item1;
        }
    }
}
