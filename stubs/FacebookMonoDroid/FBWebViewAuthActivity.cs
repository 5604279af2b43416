// Stand-in for FacebookMonoDroid's login screen and its Resource (a sign-in service, not rebuilt):
// instead of Facebook's web page, a dialog asks for a name. Ok returns Result.Ok with AccessToken and
// UserId; Cancel returns Result.Canceled.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Facebook
{
    [Activity(Label = "Facebook login")]
    public class FBWebViewAuthActivity : Activity
    {
        protected internal override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var name = new EditText(this);
            new AlertDialog.Builder(this)
                .SetTitle("Log in to Facebook")
                .SetMessage("your name")
                .SetView(name)
                .SetPositiveButton("Ok", (sender, args) =>
                {
                    string userId, token = FacebookClient.SignIn(name.Text, out userId);
                    SetResult(Result.Ok, new Intent(this, GetType()).PutExtra("AccessToken", token).PutExtra("UserId", userId));
                    Finish();
                })
                .SetNegativeButton("Cancel", (sender, args) => Finish())
                .Show();
        }
    }
}

namespace FacebookMonoDroid
{
    public class Resource
    {
        public class String
        {
            // set from the app's own Resource at start
            public static int library_name;
        }
    }
}
