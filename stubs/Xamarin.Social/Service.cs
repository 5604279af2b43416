// Stand-in for Xamarin.Social (not served by any registry here), so that MainActivity's Share builds.
// Nothing in the app calls Share, and no sharing service is rebuilt: GetShareUI says so.
using System;
using Android.App;
using Android.Content;

namespace Xamarin.Social
{
    public class Item
    {
        public string Text { get; set; }
        public Uri[] Links { get; set; }
    }

    public enum ShareResult
    {
        Cancelled,
        Done
    }

    public abstract class Service
    {
        public string Title { get; protected set; }

        public Intent GetShareUI(Activity activity, Item item, Action<ShareResult> completionHandler)
        {
            throw new NotSupportedException(Title + " sharing is not available here");
        }
    }
}

namespace Xamarin.Social.Services
{
    public class TwitterService : Service
    {
        public TwitterService()
        {
            Title = "Twitter";
        }

        public string ConsumerKey { get; set; }
        public string ConsumerSecret { get; set; }
    }
}
