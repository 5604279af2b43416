/*
 * Runs the app's main screen. It makes sure a SQLite Bible database exists in the personal folder,
 * then fills a chain of spinners (language, book, chapter, verse) through DbHelper and shows the
 * chosen text when Get Verse is pressed. Each selection handler stores its sender in a field and
 * loads the next level, so the verse lookup needs every level to have reported a selection first.
 * The shown text can be texted to a picked contact's mobile number, or posted to a Facebook wall
 * after a login activity returns a token. Both flows return through OnActivityResult and are told
 * apart by request code 101 versus 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Widget;
using Android.Graphics;
using Java.IO;
using Java.Net;
using Xamarin.Social;
using Xamarin.Social.Services;
using Facebook;
using Xamarin.Contacts;
using Android.Telephony;


namespace MyBible
{
    [Activity(Label = "My Bible", MainLauncher = true, Icon = "@drawable/ic_launcher")]
    public class MainActivity : Activity
    {

        /// <summary>
        /// Passed to the login activity as the "AppId" extra.
        /// </summary>
        const string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
        /// <summary>
        /// Comma-separated permission list, passed to the login activity as the
        /// "ExtendedPermissions" extra.
        /// </summary>
        const string ExtendedPermissions = "user_about_me,read_stream,publish_stream";

        /// <summary>
        /// Same book spinner that spinnerBook later holds; this field is set when a language is
        /// chosen, spinnerBook when a book is chosen.
        /// </summary>
        Spinner spinnerJb;
        /// <summary>
        /// Replaced with a new instance on every language selection; every later lookup goes
        /// through the latest one.
        /// </summary>
        DbHelper dbHelper;
        Button btnGetVerse;
        Spinner spinnerBook;
        Spinner spinnerChapter;
        ProgressDialog loadingBar;
        /// <summary>
        /// Stays null until Get Verse is first pressed, which is why the send-text click checks it.
        /// </summary>
        TextView tvTexto;
        Spinner spinnerVerse;
        Spinner spinnerLantype;

        /// <summary>
        /// Static, so one configured service is shared by every instance of the activity.
        /// </summary>
        static readonly TwitterService Twitter = new TwitterService {
                ConsumerKey = "YOUR_TWITTER_CONSUMER_KEY",
                ConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET"
        };

        /// <summary>
        /// Login state: fb and accessToken come from the login result, and isLoggedIn turns true
        /// only after the "me" request succeeds.
        /// </summary>
        FacebookClient fb;
        string accessToken;
        bool isLoggedIn;
        /// <summary>
        /// Holds the "id" returned by the most recent successful wall post.
        /// </summary>
        string lastMessageId;
        /// <summary>
        /// Set by the comment dialog before login starts, then used as the prefix of the wall post.
        /// </summary>
        string userComment;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.Main);

			Button b = FindViewById <Button>(Resource.Id.buttonSendText);
			// Opens the contact picker only when a verse has been shown; 101 is the request code
			// that OnActivityResult checks for.
			b.Click += delegate {
				if (tvTexto != null && !string.IsNullOrEmpty(tvTexto.Text))
				{
					Intent contactPickerIntent = new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
					StartActivityForResult(contactPickerIntent, 101);
				}
			};

            ImageButton btnFacebook = FindViewById<ImageButton>(Resource.Id.btnShare);
            btnFacebook.Click += btnFacebook_Click;

			Button btnKeyWord = FindViewById <Button>(Resource.Id.buttonSearch);
			btnKeyWord.Click += delegate {
				StartActivity(typeof(SearchKeyWord));
			};
			
            spinnerLantype = FindViewById<Spinner>(Resource.Id.spinnerLanType);

            string[] languagetype = { "English", "Spanish", "Yoruba"};
            // The handler is attached before the adapter is set, so selections reported once the
            // list is filled reach it.
            spinnerLantype.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerLantype_ItemSelected);

			var dataAdapter3 = new ArrayAdapter<string> (this, Android.Resource.Layout.SimpleSpinnerItem, languagetype);
			dataAdapter3.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);
			spinnerLantype.Adapter = dataAdapter3;

			TextView txtview = (TextView)FindViewById (Resource.Id.textViewBook);
			Typeface tf = Typeface.CreateFromAsset (Assets, "WalkwayBold.ttf");
			txtview.SetTypeface (tf, TypefaceStyle.Bold);
			TextView txtviewChapter = (TextView)FindViewById (Resource.Id.textViewChapter);
			txtviewChapter.SetTypeface (tf, TypefaceStyle.Bold);

            btnGetVerse = FindViewById<Button>(Resource.Id.btnGetVerse);
            btnGetVerse.Click += btnGetVerse_Click;
			
            // Copy database
            string pathToDatabase = System.IO.Path.Combine(
                System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "BibleDb.s3db");
            System.Console.WriteLine("Path " + pathToDatabase);

			try {
				// The asset is copied only when no database exists yet.
				if (!System.IO.File.Exists (pathToDatabase)) {
					using (System.IO.Stream input = Assets.Open ("BibleDb.s3db")) {
						using (System.IO.Stream output = System.IO.File.Create (pathToDatabase)) {
							input.CopyTo (output);
						}
						input.Close ();
					}
				} else {
					// An existing file is opened through a temporary DbHelper only to count the
					// names TableNames returns.
					DbHelper df = new DbHelper ();
					df.Path = pathToDatabase;
					int numberOfTables = 3, compTables = 0;
					foreach (string existingTablesName in df.TableNames()) {
						compTables++;
					}

					// The database is valid only with exactly 3 tables; for example, 2 names found
					// gives compTables 2, and the asset copy overwrites the file.
					if (compTables != numberOfTables) {
						ShowProgressBar ();
						using (System.IO.Stream input = Assets.Open ("BibleDb.s3db")) {
							using (System.IO.Stream output = System.IO.File.Create (pathToDatabase)) {
								input.CopyTo (output);
							}
							input.Close ();
						}

						HideProgressBar ();
					}
				}
			} catch (Exception) {
			}
        }

        void GetUserComment()
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("Add your comment");
            var input = new EditText(this);
            alert.SetView(input);
            alert.SetPositiveButton("Ok", (sender, args) =>
                                            {
                                                // Whitespace-only input passes the length check but
                                                // trims to an empty string, so the comment ends up
                                                // empty either way.
                                                if (input.Text.Length > 0)
                                                {
                                                    userComment = input.Text.Trim();
                                                }
                                                else
                                                {
                                                    userComment = string.Empty;
                                                }

                                                // Request code 0 starts the login; OnActivityResult
                                                // handles every code other than 101 as a login
                                                // result.
                                                var fbActivity = new Intent(this, typeof(FBWebViewAuthActivity));
                                                fbActivity.PutExtra("AppId", FacebookAppId);
                                                fbActivity.PutExtra("ExtendedPermissions", ExtendedPermissions);
                                                StartActivityForResult(fbActivity, 0);
                                            });
            alert.Show();
        }

        void btnFacebook_Click(object sender, EventArgs e)
        {
            GetUserComment();
        }
        
        //When the language dropdown is selected, the books of the bible is loaded for that selected langauge
        void spinnerLantype_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
			Toast.MakeText (this, "Please wait...getting language", ToastLength.Short).Show ();
			string pathToDatabase = System.IO.Path.Combine(
				System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "BibleDb.s3db");
            Spinner spinner = (Spinner)sender;

            dbHelper = new DbHelper();
            dbHelper.Path = pathToDatabase;
            ShowProgressBar();
            // The selected language string picks what ReadDb loads; BookList is read right after
            // it to fill the book spinner.
            dbHelper.ReadDb(spinner.SelectedItem.ToString());

            spinnerJb = FindViewById<Spinner>(Resource.Id.spinnerBook);
            // Choosing a book then loads its chapters, so the levels fill one after another.
            spinnerJb.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinner_ItemSelected);

            var dataAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, dbHelper.BookList);
            dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerJb.Adapter = dataAdapter;
            HideProgressBar();
        }

        //When the button Get Text is selected, the selected Bible text is displayed
        void btnGetVerse_Click(object sender, EventArgs e)
        {
            tvTexto = FindViewById<TextView>(Resource.Id.textViewTexto);
            ShowProgressBar();
            // Needs dbHelper from a language selection and spinnerBook, spinnerChapter and
            // spinnerVerse from their own selection handlers; until each has fired, its field is
            // null.
            tvTexto.Text = dbHelper.GetCompleteVerseText(spinnerBook.SelectedItem.ToString(), 
                spinnerChapter.SelectedItem.ToString(), spinnerVerse.SelectedItem.ToString(), spinnerLantype.SelectedItem.ToString());

            HideProgressBar();
        }

        //show the loading progress bar
        private void ShowProgressBar()
        {
            // Each call makes a new dialog, and HideProgressBar dismisses only the latest one. Every
            // Show must be followed by its Hide before the next Show.
            loadingBar = new ProgressDialog(this);
            loadingBar.SetMessage("Please wait...");
            loadingBar.Show();
        }

        //close the loading progress bar
        private void HideProgressBar()
        {
            loadingBar.Dismiss();
        }

        //when the book is selected, the chapters are loaded
        void spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The sender is kept in spinnerBook so that the chapter handler and Get Verse can read
            // the current book.
            spinnerBook = (Spinner)sender;
            System.Console.WriteLine("Book: " + spinnerBook.SelectedItem.ToString());
            ShowProgressBar();

            // Chapters depend on both the book and the language, since the same book name is
            // looked up per language.
            String[] chapters = dbHelper.ReadChapters(spinnerBook.SelectedItem.ToString(), spinnerLantype.SelectedItem.ToString()).ToArray();

            var dataAdapterChapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, chapters);
            Spinner spinnerChap = FindViewById<Spinner>(Resource.Id.spinnerChapter);
            spinnerChap.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerChapter_ItemSelected);
            dataAdapterChapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerChap.Adapter = dataAdapterChapter;
            HideProgressBar();
        }

        //when the chapter is selected, the verses are loaded
        void spinnerChapter_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            spinnerChapter = (Spinner)sender;
            System.Console.WriteLine("Chapter: " + spinnerChapter.SelectedItem.ToString());
            ShowProgressBar();

            // Verses are keyed by book, chapter and language together.
            String[] verses = dbHelper.ReadVerse(spinnerBook.SelectedItem.ToString(), spinnerChapter.SelectedItem.ToString(), spinnerLantype.SelectedItem.ToString()).ToArray();

            var dataAdapterVerse = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, verses);
            Spinner spinnerVer = FindViewById<Spinner>(Resource.Id.spinnerVerse);
            spinnerVer.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(spinnerVerse_ItemSelected);
            dataAdapterVerse.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinnerVer.Adapter = dataAdapterVerse;
            HideProgressBar();
        }

        void spinnerVerse_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Only records the verse spinner; the text is fetched when Get Verse is pressed, not
            // on selection.
            spinnerVerse = (Spinner)sender;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == 101)
            {
                // check that the user selected a contact
                if (resultCode != Result.Ok || null == data || null == data.Data)
                    return;

                var book = new AddressBook(this);
                book.PreferContactAggregation = false;

                // The contact is loaded by the last path segment of the returned contact URI.
                var contact = book.Load(data.Data.LastPathSegment);
                // Only the first phone of type Mobile is used; FirstOrDefault gives null when the
                // contact has none.
                var number = contact.Phones.Where(p => p.Type == PhoneType.Mobile).Select(p => p.Number).FirstOrDefault();

                if (string.IsNullOrEmpty(number))
                {
                    Android.Widget.Toast.MakeText(this, "No Mobile Number for contact!", ToastLength.Short).Show();
                    return;
                }

                SmsManager sms = SmsManager.Default;
                // Sends the text currently shown in tvTexto as a single message, with no sent or
                // delivery intents.
                sms.SendTextMessage(number, null, tvTexto.Text, null, null);
                return;
            }

            try
            {
                switch (resultCode)
                {
                    case Result.Ok:
                        accessToken = data.GetStringExtra("AccessToken");
                        var userId = data.GetStringExtra("UserId");
                        // The reason shown on a failed "me" request comes from this extra, not
                        // from the task's own exception.
                        var error = data.GetStringExtra("Exception");
                        fb = new FacebookClient(accessToken);
                        var txtUser = FindViewById<TextView>(Resource.Id.txtUserName);
                        // ContinueWith runs off the UI thread here, so every view update inside is
                        // wrapped in RunOnUiThread.
                        fb.GetTaskAsync("me").ContinueWith(t =>
                        {
                            if (!t.IsFaulted)
                            {
                                var result = (IDictionary<string, object>)t.Result;
                           
                                var profileImageUrl = string.Format("https://graph.facebook.com/{0}/picture?type={1}&access_token={2}", userId, "square", accessToken);
                                using (var profileStream = new URL(profileImageUrl).OpenStream())
                                {
                                    var profilePic = BitmapFactory.DecodeStream(profileStream);
                                }

                                var profileName = (string)result["name"];
                                RunOnUiThread(() => txtUser.Text = "Hello, " + profileName);
                                // The flag has to be set before HandlePostToWall, which posts only
                                // when it is true.
                                isLoggedIn = true;
                                HandlePostToWall();
                            }
                            else
                            {
                                RunOnUiThread(() => Alert("Failed to Log In", "Reason: " + error, false, res => { }));
                            }
                        });
                        break;
                    // Any result other than Ok or Canceled falls through with no message.
                    case Result.Canceled:
                        Alert("Failed to Log In", "User Cancelled", false, res => { });
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The callback gets Result.Ok from the Ok button, or Result.Canceled from the Cancel
        /// button, which is added only when CancelButton is true.
        /// </summary>
        public void Alert(string title, string message, bool CancelButton, Action<Result> callback)
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetPositiveButton("Ok", (sender, e) => callback(Result.Ok));
            if (CancelButton)
                alert.SetNegativeButton("Cancel", (sender, e) => callback(Result.Canceled));
            alert.Show();
        }

        void HandlePostToWall()
        {
            if (isLoggedIn)
            {
                var txtVerse = FindViewById<TextView>(Resource.Id.textViewTexto);
                // The post joins the comment, a fixed label and the trimmed verse; for example
                // "Amen" and " John 3:16 " give "Amen Bible text:John 3:16".
                fb.PostTaskAsync("me/feed", new { message = userComment + " Bible text:" + txtVerse.Text.Trim() })
                    .ContinueWith(t => {
                        if (!t.IsFaulted)
                        {
                            var result = (IDictionary<string, object>)t.Result;
                            // The "id" field of the response is cast to string and kept in
                            // lastMessageId.
                            lastMessageId = (string)result["id"];
                            RunOnUiThread(() => Alert("Success", "You have posted to your wall.", false, res => { }));
                        }
                        else
                        {
                            // The innermost exception's message is shown as the reason.
                            RunOnUiThread(() => Alert("Failed to Post", "Reason: " + t.Exception.GetBaseException().Message, false, res => { }));
                        }
                    }); 
            }
            else
            {
                Alert("Not Logged In", "Please Log In First", false, res => { });
            }
        }

        void Share(Service service, Button shareButton)
        {
            var item = new Item {
                Text = "I'm sharing great things using Xamarin Social Component!",
                Links = new[] { new Uri ("http://xamarin.com") },
            };
            // The callback writes the share outcome into the button's text, prefixed with the
            // service title.
            var intent = service.GetShareUI(this, item, shareResult => shareButton.Text = service.Title + " shared: " + shareResult);
            this.StartActivity(intent);
        }
    }
}
