/*
 * Reads Bible text from a SQLite file whose location is held in Path, which must be set before any
 * other call. Each query method picks one of three tables from a language string: "Yoruba",
 * "Spanish", or the default table for any other value. It then opens its own connection, runs one
 * query and disposes the connection before returning. ReadDb stores its result in BookList and
 * SearchKeyword stores its result in SearchResults; the other methods return their results
 * directly.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Mono.Data.Sqlite;
using System.Text;
using System.IO;
using System.Runtime;

namespace MyBible
{
    class DbHelper
    {
        /// <summary>
        /// Replaced by each SearchKeyword call. Keys have the form "index-Book Chapter Verse" and
        /// values hold the verse text, so the first match of a search might be keyed "0-Genesis 1
        /// 1".
        /// </summary>
        public Dictionary<string, string> SearchResults;
        /// <summary>
        /// Full path of the database file, placed after "Data Source=" in every connection string;
        /// an unset value gives a connection string with no file named.
        /// </summary>
        public string Path { get; set; }

        public string[] BookList { get; set; }

        public SqliteConnection GetConnection()
        {
            // A new connection object is made on every call, so no connection or reader is shared
            // between the methods.
            return new SqliteConnection("Data Source=" + this.Path + ";UTF8Encoding=True");
        }

        public void ReadDb(string language)
        {
            // The default table is deduplicated with distinct, while the other two use group by;
            // both give one row per book and order pair, sorted by BookOrder.
            string query = "SELECT distinct [Book],[BookOrder] FROM BibleJW order by [BookOrder];";
            
            string queryYoruba = "SELECT [Book],[BookOrder] FROM BibleYorubaJW  group by [Book],[BookOrder] order by [BookOrder];";
            string querySpanish = "SELECT [Book],[BookOrder] FROM BibleSpanishJW  group by [Book],[BookOrder] order by [BookOrder];";


            if (language == "Yoruba")
            {
                query = queryYoruba;
            }
            else if (language == "Spanish")
            {
                query = querySpanish;
            }

            // Exactly 66 slots are allocated and rows fill them in query order. Fewer rows leave
            // trailing null entries, and a 67th row would throw IndexOutOfRangeException.
            BookList = new string[66];

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;


                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        int count = 0;
                        while (r.Read())
                        {
                            // Only the book name is kept; BookOrder is read for sorting alone.
                            BookList[count] = r.GetString(0);
                            count++;
                        }
                    }
                }
            }
        }

        public List<string> ReadChapters(string bookName, string lang)
        {
            //Get number of chapters in a particular book
            string query = "SELECT distinct [Chapter] FROM BibleJW Where [Book]=@Book order by [Chapter];";

            string queryYoruba = "SELECT distinct [Chapter] FROM BibleYorubaJW Where [Book]=@Book order by [Chapter];";
            string querySpanish = "SELECT distinct [Chapter] FROM BibleSpanishJW Where [Book]=@Book order by [Chapter];";

            if (lang == "Yoruba")
            {
                query = queryYoruba;
            }
            else if (lang == "Spanish")
            {
                query = querySpanish;
            }


            var chapters = new List<string>();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    // Binding the book as a parameter keeps names with quotes or spaces from
                    // altering the SQL.
                    cmd.Parameters.AddWithValue("@Book", bookName);

                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Chapter numbers are read as integers and returned as strings, so a
                            // book with 3 chapters yields "1", "2", "3".
                            chapters.Add(r.GetInt32(0).ToString());
                        }
                    }
                }
            }
            return chapters;
        }

        public List<string> ReadVerse(string bookName, string chapter, string lang)
        {
            //Get the verses in a particular chapter

            string query = "SELECT [Verse] FROM BibleJW Where [Book]=@Book and [Chapter]=@Chapter order by [Verse];";
            string queryYoruba = "SELECT [Verse] FROM BibleYorubaJW Where [Book]=@Book and [Chapter]=@Chapter order by [Verse];";
            string querySpanish = "SELECT [Verse] FROM BibleSpanishJW Where [Book]=@Book and [Chapter]=@Chapter order by [Verse];";
            
            if (lang == "Yoruba")
            {
                query = queryYoruba;
            }
            else if (lang == "Spanish")
            {
                query = querySpanish;
            }
            
            var verses = new List<string>();

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.Parameters.AddWithValue("@Book", bookName);
                    // Chapter is passed as a string and compared in SQLite against the stored
                    // value.
                    cmd.Parameters.AddWithValue("@Chapter", chapter);

                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Each verse number becomes one string, ordered by the query rather
                            // than by string comparison.
                            verses.Add(r.GetInt32(0).ToString());
                        }
                    }
                }
            }
            return verses;
        }

        public string GetCompleteVerseText(string bookName, string chapter, string verse, string lang)
        {
            string query = "SELECT [VerseText] FROM BibleJW where [Book]=@Book and [Chapter]=@Chapter and [Verse]=@Verse;";
            string queryYoruba = "SELECT [VerseText] FROM BibleYorubaJW where [Book]=@Book and [Chapter]=@Chapter and [Verse]=@Verse;";
            string querySpanish = "SELECT [VerseText] FROM BibleSpanishJW where [Book]=@Book and [Chapter]=@Chapter and [Verse]=@Verse;";
            
            if (lang == "Yoruba")
            {
                query = queryYoruba;
            }
            else if (lang == "Spanish")
            {
                query = querySpanish;
            }
            
            // Stays empty when no row matches, which is what the caller receives for an unknown
            // reference.
            string verseText = string.Empty;

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    cmd.Parameters.AddWithValue("@Book", bookName);
                    cmd.Parameters.AddWithValue("@Chapter", chapter);
                    cmd.Parameters.AddWithValue("@Verse", verse);

                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                          
                            // If several rows matched, each pass overwrites the last, so the text
                            // of the final row is returned. All double quote characters are
                            // removed from it.
                            verseText = r.GetString(0).Replace("\"","");
                           
                        }
                    }
                }
            }
            return verseText;
        }

        public List<String> TableNames()
        {
            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();
                List<String> bibleTables = new List<String>();
                
                // SQLite compares LIKE case-insensitively for ASCII by default, so any table whose
                // name starts with "bible" in any letter case is listed.
                string query = "SELECT name FROM sqlite_master WHERE type='table' and name like 'Bible%';";

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                           
                            bibleTables.Add(r.GetString(0));
                        }
                    }
                }

                // Returning inside the using block still disposes the connection before the caller
                // gets the list.
                return bibleTables;
            }
        }

        public Int32 SearchKeyword(string language, string keyword)
        {

            string query = string.Empty;

            
            // Any language other than "Spanish" or "Yoruba", including "English", searches the
            // default table.
            switch (language)
            {
                case "Spanish":
                    // At most 200 matches are returned, ordered by BookOrder.
                    query = "SELECT [Book],[Chapter],[Verse],[VerseText] FROM BibleSpanishJW where [VerseText] LIKE @Keyword order by [BookOrder] limit 200;"; 
                    break;
                case "Yoruba":
                    query = "SELECT [Book],[Chapter],[Verse],[VerseText] FROM BibleYorubaJW where [VerseText] LIKE @Keyword order by [BookOrder] limit 200;"; 
                    break;
                default:
                    query = "SELECT [Book],[Chapter],[Verse],[VerseText] FROM BibleJW where [VerseText] LIKE @Keyword order by [BookOrder] limit 200;"; 
                    break;
            }
            
            

            Int32 count = 0;

            using (SqliteConnection conn = GetConnection())
            {
                conn.Open();

                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    // The keyword is wrapped in % so it matches anywhere in the verse: "love"
                    // becomes "%love%". A % or _ typed in the keyword also acts as a wildcard.
                    cmd.Parameters.AddWithValue("@Keyword", "%" + keyword + "%");

                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        // SearchResults is replaced only once the reader has opened. If the query
                        // throws before then, the previous results stay in place.
                        SearchResults = new Dictionary<string, string>();

                        while (r.Read())
                        {
                            // The running count is put in front of each key so that every key is
                            // unique within one search, which Dictionary.Add requires.
                            SearchResults.Add(count.ToString() + "-" + r["Book"].ToString() + " " + r["Chapter"].ToString() + " " + r["Verse"].ToString(), r["VerseText"].ToString());
                            count++;
                        }
                    }
                }
            }

            // The count equals the number of entries in SearchResults, from 0 up to 200; 0 means
            // no verse matched.
            return count;
        }       

    }
}
