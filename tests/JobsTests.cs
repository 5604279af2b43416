/*
 * xUnit tests that drive the app's screens through a Host launched from MainActivity's assembly.
 * They act on views by their ids and check the rendered screen text, the printed output and the
 * toasts. Every test shares one database file in the personal folder, and some delete, empty or
 * re-date it, so parallel runs are switched off for the whole assembly. Start, VerseShown,
 * ShareWithComment and Search set up the common starting points. Found cuts the screen text down
 * to the search results.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using Mono.Data.Sqlite;
using MyBible;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job from the start, through the app's screens as the Android stand-in runs them.
public class JobsTests
{
    /// <summary>
    /// Expected text after Get Verse is pressed with the default selection, as the send and share
    /// tests show.
    /// </summary>
    const string GenesisOneOne = "In the beginning God created the heaven and the earth.";

    /// <summary>
    /// The app's working copy of the database, which launches create or replace.
    /// </summary>
    static readonly string Db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BibleDb.s3db");
    /// <summary>
    /// The database shipped beside the test binaries, which a launch copies into Db.
    /// </summary>
    static readonly string Asset = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "BibleDb.s3db");

    static Host Start()
    {
        // Makes sure the personal folder exists so a launch has somewhere to copy the database.
        Directory.CreateDirectory(Path.GetDirectoryName(Db));
        return Host.Launch(typeof(MainActivity).Assembly);
    }

    /// <summary>
    /// Launches and presses Get Verse with nothing chosen, so the shown verse is GenesisOneOne.
    /// </summary>
    static Host VerseShown()
    {
        var host = Start();
        host.Click("btnGetVerse");
        return host;
    }

    [Fact]
    public void FirstLaunchCopiesTheDatabase()
    {
        File.Delete(Db);
        Start();
        // A byte-for-byte match shows the asset was copied unchanged.
        Assert.Equal(File.ReadAllBytes(Asset), File.ReadAllBytes(Db));
    }

    [Fact]
    public void LaterLaunchKeepsACopyWithTheThreeBibleTablesAndReplacesOneWithout()
    {
        Start();
        // An old write time marks the copy, and it survives the next launch only if the file is
        // left alone.
        File.SetLastWriteTimeUtc(Db, new DateTime(2001, 1, 1));
        Start();
        Assert.Equal(2001, File.GetLastWriteTimeUtc(Db).Year);

        // An empty file has none of the Bible tables, so the next launch must replace it.
        File.WriteAllBytes(Db, new byte[0]);
        Start();
        Assert.Equal(File.ReadAllBytes(Asset), File.ReadAllBytes(Db));
    }

    [Fact]
    public void ChoosingALanguageListsItsBooks()
    {
        var host = Start();
        host.Select("spinnerLanType", "Spanish");
        // Screen writes a spinner as "id: [selected] items joined by | " and ends it with a line
        // break.
        Assert.Contains("spinnerBook: [Génesis] Génesis | Salmos | Juan" + Environment.NewLine, host.Screen());
    }

    [Fact]
    public void ChoosingABookListsItsChapters()
    {
        var host = Start();
        host.Select("spinnerBook", "Psalms");
        // In this database Psalms has only chapter 23.
        Assert.Contains("spinnerChapter: [23] 23" + Environment.NewLine, host.Screen());
    }

    [Fact]
    public void ChoosingAChapterListsItsVerses()
    {
        var host = Start();
        host.Select("spinnerChapter", "2");
        // Choosing chapter 2 of the default book offers verses 1 and 2.
        Assert.Contains("spinnerVerse: [1] 1 | 2" + Environment.NewLine, host.Screen());
    }

    [Fact]
    public void GetVerseShowsTheChosenVerseWithoutQuotes()
    {
        var host = Start();
        host.Select("spinnerVerse", "3");
        host.Click("btnGetVerse");
        Assert.Equal("And God said, Let there be light: and there was light.", host.Find<TextView>("textViewTexto").Text);
    }

    [Fact]
    public void SendTextSendsTheShownVerseToTheContactsMobileNumber()
    {
        var host = Start();
        // Contact 7 has a Home and a Mobile number, and only the Mobile one receives the SMS.
        host.AddContact("7", "Ann", "Home:111", "Mobile:222");
        host.Click("buttonSendText");
        // Before any verse is shown, Send Text leaves the app's own screen on top.
        Assert.StartsWith("== My Bible ==", host.Screen());

        host.Click("btnGetVerse");
        host.Click("buttonSendText");
        host.Pick("7");
        Assert.Equal(new[] { "SMS to 222: " + GenesisOneOne }, host.Printed);
    }

    [Fact]
    public void SendTextSendsNothingWithoutAMobileNumberOrAPick()
    {
        var host = VerseShown();
        host.AddContact("8", "Bob", "Home:333");
        host.Click("buttonSendText");
        host.Pick("8");
        // A contact with only a Home number gets a toast and no SMS.
        Assert.Equal(new[] { "No Mobile Number for contact!" }, host.Toasts);

        host.Click("buttonSendText");
        // Leaving the picker with Back picks nobody, so no dialog stays open and nothing is sent.
        host.Back();
        Assert.DoesNotContain("dialog", host.Screen());
        Assert.Empty(host.Printed);
    }

    /// <summary>
    /// Shows the verse, opens Share, types the comment into its dialog and confirms it.
    /// </summary>
    static Host ShareWithComment(string comment)
    {
        var host = VerseShown();
        host.Click("btnShare");
        host.Type("dialog", comment);
        host.Press("Ok");
        return host;
    }

    [Fact]
    public void ShareLogsInAndPostsTheCommentAndVerse()
    {
        var host = ShareWithComment("Amen");
        // The second dialog takes the login name.
        host.Type("dialog", "Ann");
        host.Press("Ok");
        // Lets the posted work finish before the screen is checked.
        host.Wait();
        Assert.Equal("Hello, Ann", host.Find<TextView>("txtUserName").Text);
        // The post joins the comment, " Bible text:" and the verse, with no space after the colon.
        Assert.Equal(new[] { "Facebook post by Ann: Amen Bible text:" + GenesisOneOne }, host.Printed);
        Assert.Contains("dialog Success: You have posted to your wall.", host.Screen());
    }

    [Fact]
    public void ShareWithACancelledLoginSaysSo()
    {
        var host = ShareWithComment("Amen");
        host.Press("Cancel");
        host.Wait();
        Assert.Contains("dialog Failed to Log In: User Cancelled", host.Screen());
        Assert.Empty(host.Printed);
    }

    /// <summary>
    /// Opens the search screen, searches the keyword in Spanish and waits for the results.
    /// </summary>
    static Host Search(string keyword)
    {
        var host = Start();
        host.Click("buttonSearch");
        host.Type("editTextKeyword", keyword);
        host.Select("spinnerLanType2", "Spanish");
        host.Click("btnKeyword");
        host.Wait();
        return host;
    }

    static string Found(Host host)
    {
        // If the results layout is absent, IndexOf gives -1 and Substring throws, so the test
        // fails.
        string screen = host.Screen();
        return screen.Substring(screen.IndexOf("linearLayoutFound:"));
    }

    [Fact]
    public void SearchListsTheVersesWithTheKeywordInBookOrder()
    {
        // A second search on the same screen replaces the first one's list.
        var host = Search("pastor");
        host.Type("editTextKeyword", "Dios");
        host.Click("btnKeyword");
        host.Wait();
        // Keeps only the result rows and drops the layout's own header line.
        var lines = Found(host).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
        // Each row is indented two spaces and reads "index-book chapter verse text".
        Assert.Equal("  0-Génesis 1 1 EN el principio crió Dios los cielos y la tierra.", lines[0]);
        Assert.Equal(new[] { "0-Génesis 1 1", "1-Génesis 1 2", "2-Génesis 1 3", "3-Génesis 2 2", "4-Juan 3 16", "5-Juan 3 17" },
            lines.Select(l => string.Join(" ", l.Trim().Split(' ').Take(3))));
    }

    [Fact]
    public void SearchWithNoHitRetriesWithTheFirstThreeLetters()
    {
        // Both searches run off the UI thread: once the results are posted to it, the database is
        // no longer read. The database is held while the click returns, so the results are posted
        // only below, and not run within the click.
        var host = Start();
        host.Click("buttonSearch");
        host.Type("editTextKeyword", "Espejo");
        host.Select("spinnerLanType2", "Spanish");
        using (var hold = new SqliteConnection("Data Source=" + Db))
        {
            hold.Open();
            // The exclusive lock blocks the search's reads until the using block closes this
            // connection.
            new SqliteCommand("BEGIN EXCLUSIVE", hold).ExecuteNonQuery();
            host.Click("btnKeyword");
        }
        // Host's private queue is read through reflection to see when the results have been
        // posted.
        var posted = (System.Collections.Concurrent.ConcurrentQueue<Action>)typeof(Host)
            .GetField("queue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(host);
        Assert.True(System.Threading.SpinWait.SpinUntil(() => !posted.IsEmpty, 10000));
        // Emptying the database now would break any read made while the posted results are shown.
        File.WriteAllBytes(Db, new byte[0]);
        host.Wait();
        // Removing the emptied file lets the next launch copy a fresh database.
        File.Delete(Db);
        Assert.StartsWith("linearLayoutFound: " + Environment.NewLine + "  0-Génesis 1 2 Y la tierra estaba desordenada", Found(host));
    }

    [Fact]
    public void SearchSaysWhenNothingIsFoundOrNoKeywordIsGiven()
    {
        // Each search runs on its own host, so each toast list holds one message.
        Assert.Equal(new[] { "Nothing found" }, Search("zzzz").Toasts);
        Assert.Equal(new[] { "add a keyword" }, Search("").Toasts);
    }

    [Fact]
    public void SearchResultsSurviveARotation()
    {
        var host = Search("pastor");
        string results = Found(host);
        Assert.Contains("0-Salmos 23 1 JEHOVA es mi pastor", results);
        // The rotation rebuilds the screen, and the results list must come back unchanged.
        host.Rotate();
        Assert.Equal(results, Found(host));
    }
}
