// The start: plays the phone. It launches My Bible on the Android stand-in, then reads commands from
// standard input, a line each, and prints what they show (see README.md).
using System;
using System.Linq;
using Android.App;

static class Program
{
    static void Main()
    {
        var host = Host.Launch(typeof(MyBible.MainActivity).Assembly);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits the line into at most three words, so the third keeps its spaces: "type
            // search in the beginning" gives id "search" and text "in the beginning".
            var words = line.Trim().Split(new[] { ' ' }, 3);
            string rest = words.Length > 2 ? words[2] : "";
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "screen": Console.Write(host.Screen()); break;
                    case "select": host.Select(words[1], rest); break;
                    case "click": host.Click(words[1]); break;
                    case "type": host.Type(words[1], rest); break;
                    // Button labels may hold spaces, so every word after the command is joined
                    // back into one label.
                    case "press": host.Press(string.Join(" ", words.Skip(1))); break;
                    // "contact 7 Ann Mobile:555 Work:666" gives id 7, name Ann and phones
                    // Mobile:555 and Work:666; with nothing after the id, the name is "" and there
                    // are no phones.
                    case "contact": host.AddContact(words[1], rest.Split(' ')[0], rest.Split(' ').Skip(1).ToArray()); break;
                    case "pick": host.Pick(words[1]); break;
                    case "back": host.Back(); break;
                    case "rotate": host.Rotate(); break;
                    case "wait": host.Wait(); break;
                    case "": break;
                    default: Console.WriteLine("commands: screen, select, click, type, press, contact, pick, back, rotate, wait"); break;
                }
            }
            catch (Exception e)
            {
                // A failed command, including one that is missing its id (words[1] is out of
                // range), is only printed, and the next line is read.
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
