using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.IO;
using Mono.Data.Sqlite;
using System.Threading;
using System.Text;


namespace MyBible
{
    [Activity(Label = "Search by Keyword")]
    public class SearchKeyWord : Activity
    {
        EditText _keyword; 
        Spinner _languageType;
        /// <summary>
        /// This is the bundle key for the saved results text.
        /// </summary>
        static string searchKey = "saveSearch";

        DbHelper dbHelper;
        LinearLayout _layoutResults;

        /// <summary>
        /// Static fields outlive a single Activity instance, so results survive a rotation while
        /// the process lives.
        /// </summary>
        static string saveValue = null;
        static StringBuilder sb = null;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // set the View from the "SearchByKeyWord" layout resource
            SetContentView(Resource.Layout.SearchByKeyWord);

            _layoutResults = FindViewById<LinearLayout>(Resource.Id.linearLayoutFound);

            _keyword = FindViewById<EditText>(Resource.Id.editTextKeyword);
            

            // These strings are passed straight to DbHelper, which matches them exactly to pick a
            // table.
            string[] languages = { "English","Spanish", "Yoruba" };

            _languageType = FindViewById<Spinner>(Resource.Id.spinnerLanType2);
            _languageType.ItemSelected += new EventHandler<Android.Widget.AdapterView.ItemSelectedEventArgs>(_languageType_ItemSelected);

            var languageAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, languages);

            languageAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            _languageType.Adapter = languageAdapter;

            Button buttonSearch = FindViewById<Button>(Resource.Id.btnKeyword);

            buttonSearch.Click += search_Click;

            // On recreation the results come from the static builder while the process lives, and
            // from the bundle after the process was killed. All saved text is shown in one TextView
            // rather than one view per verse.
            if (bundle != null)
            {
                TextView results = new TextView(this);
                if (sb == null)
                    sb = new StringBuilder(bundle.GetString(searchKey));
                results.Text = sb.ToString();
                _layoutResults.AddView(results);
            }
        }

        void search_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(_keyword.Text))
            {
                dbHelper = new DbHelper();
                // The dialog is shown before the work is queued. It is dismissed first thing in the
                // UI callback, whichever branch follows.
                ProgressDialog progress = ProgressDialog.Show(this, "Searching", "please wait...");

                #region Asynchronous
                // The first query runs on a pool thread so the dialog can show while the database
                // is read.
                ThreadPool.QueueUserWorkItem(s =>
                {
                    String pathToDatabase = System.IO.Path.Combine(
                        System.Environment.GetFolderPath(
                                           System.Environment.SpecialFolder.Personal), "BibleDb.s3db");
                    dbHelper.Path = pathToDatabase;
                    int  found = dbHelper.SearchKeyword(_languageType.SelectedItem.ToString(), _keyword.Text);
                    // Math.Min keeps Substring in range for keywords shorter than three
                    // characters. For example, "love" becomes "lov" and "lo" stays "lo".
                    string search = _keyword.Text.Substring(0, Math.Min(3, _keyword.Text.Length));
                    // nothing was found, do a like search on the first 3 letters, still off the UI thread
                    int foundShort = found == 0 ? dbHelper.SearchKeyword(_languageType.SelectedItem.ToString(), search) : found;
                    // The keyword is stored statically, so it is shared by every instance of this
                    // screen.
                    saveValue =  _keyword.Text;

                    // Views may only be created and added on the UI thread, so dismissing the dialog
                    // and building the list happen here.
                    RunOnUiThread(() =>
                    {
                        progress.Dismiss();
                        
                        if (found == 0) // nothing was found: show the like search on the first 3 letters
                        {
                            if (foundShort == 0)
                            {
                                Toast.MakeText(this, "Nothing found", ToastLength.Long).Show();
                                return;
                            }

                            // A fresh builder and an emptied list mean the screen and the saved
                            // text hold only the latest result set, not earlier searches.
                            sb = new StringBuilder();
                            _layoutResults.RemoveAllViews();

                            foreach (KeyValuePair<string, string> verse in dbHelper.SearchResults)
                            {
                                var _textView = new TextView(this);
                                _textView.Text = verse.Key + " " + verse.Value;

                                TextView spaceView = new TextView(this); 
                                spaceView.Text = Environment.NewLine; 


                                _layoutResults.AddView(_textView);
                                _layoutResults.AddView(spaceView);

                                // This mirrors the two views added above: the verse line, then a
                                // blank line. The restored text then reads the same as the list.
                                sb.Append(verse.Key + " " + verse.Value + Environment.NewLine + Environment.NewLine);
                            }
                        }
                        else //show the results of the full keyword
                        {
                            sb = new StringBuilder();
                            _layoutResults.RemoveAllViews();
                            foreach (KeyValuePair<string, string> verse in dbHelper.SearchResults)
                            {
                                var _textView = new TextView(this);
                                _textView.Text = verse.Key + " " + verse.Value;

                                TextView spaceView = new TextView(this);
                                spaceView.Text = Environment.NewLine; 

                                _layoutResults.AddView(_textView);
                                _layoutResults.AddView(spaceView);

                                sb.Append(verse.Key + " " + verse.Value + Environment.NewLine + Environment.NewLine);
                            }
                        }
                    });
                });
                #endregion

                return;
            }
            else
            {
                Toast.MakeText(this, "add a keyword", ToastLength.Long).Show();
            }
            
        }

        void _languageType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        }
        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Save the results text held by this Activity in the event it should need to be restored
            outState.PutString(searchKey, sb == null ? string.Empty : sb.ToString());

            // Call the original method in the event that an implementor ever decides to do something pertinent
            base.OnSaveInstanceState(outState);
        }

       
    }
}
