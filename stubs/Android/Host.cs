// Stand-in for the Android host (not Android itself): the phone that runs the app's activities under
// Mono. It keeps the screens, the UI queue, the dialogs and toasts shown, and the device's data
// (contacts, what was sent); the start and the tests drive it through the commands below.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Host
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static Host Current { get; private set; }

        readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        readonly int uiThread = Thread.CurrentThread.ManagedThreadId;
        internal readonly Type Resource;
        internal readonly List<Activity> Screens = new List<Activity>();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        public readonly List<string> Toasts = new List<string>();
        public readonly List<string> Printed = new List<string>();
        // contact id -> name, then "Type:number" for each phone
        internal readonly Dictionary<string, string[]> Contacts = new Dictionary<string, string[]>();

        Host(Assembly app)
        {
            Resource = app.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null);
        }

        /// <summary>Starts the app: the activity marked MainLauncher = true.</summary>
        public static Host Launch(Assembly app)
        {
            Current = new Host(app);
            Android.Runtime.ResourceIdManager.UpdateIdValues();
            Current.Start(null, app.GetTypes().First(t => t.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher)), -1);
            Current.RunPosted();
            return Current;
        }

        internal Activity Top { get { return Screens.Last(); } }

        internal bool OnUiThread { get { return Thread.CurrentThread.ManagedThreadId == uiThread; } }

        internal void Post(Action action)
        {
            queue.Enqueue(action);
        }

        void RunPosted()
        {
            Action action;
            while (queue.TryDequeue(out action))
                action();
        }

        internal void Start(Activity caller, Type type, int requestCode)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Caller = caller;
            activity.RequestCode = requestCode;
            Screens.Add(activity);
            // Only OnCreate runs, with a null bundle; unlike Android, no OnStart or OnResume
            // follows.
            activity.OnCreate(null);
        }

        internal void Finish(Activity activity)
        {
            Screens.Remove(activity);
            Dialogs.RemoveAll(d => d.Owner == activity);
            // The result is posted, so the caller's OnActivityResult runs only when the queue is
            // next emptied, at the end of the current command.
            if (activity.Caller != null && activity.RequestCode >= 0)
                Post(() => activity.Caller.OnActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData));
        }

        internal void Print(string line)
        {
            lock (Printed)
                Printed.Add(line);
            Console.WriteLine(line);
        }

        int IdOf(string name)
        {
            var field = Resource.GetNestedType("Id").GetField(name);
            if (field == null)
                throw new ArgumentException("no view id " + name);
            return (int)field.GetValue(null);
        }

        internal View Inflate(int layout, Context context)
        {
            string name = Resource.GetNestedType("Layout").GetFields().First(f => (int)f.GetValue(null) == layout).Name;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "layout", name + ".axml");
            return Build(XDocument.Load(path).Root, context);
        }

        View Build(XElement element, Context context)
        {
            // Only classes of Android.Widget are built, and only the id and text attributes are
            // read; any other attribute in the layout is ignored, unlike Android's inflater.
            var view = (View)Activator.CreateInstance(typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName), context);
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = IdOf(id.Substring(id.IndexOf('/') + 1));
            var text = (string)element.Attribute(android + "text");
            if (text != null)
                ((TextView)view).Text = text;
            foreach (var child in element.Elements())
                ((LinearLayout)view).AddView(Build(child, context));
            return view;
        }

        // The commands. Each runs what it posts to the UI queue before it returns; a toast lasts
        // until the next command.

        public T Find<T>(string id) where T : View
        {
            return (T)Top.FindViewById(IdOf(id)) ?? throw new ArgumentException("no view " + id + " on this screen");
        }

        void Do(Action action)
        {
            Toasts.Clear();
            action();
            RunPosted();
        }

        public void Click(string id)
        {
            Do(() => Find<View>(id).PerformClick());
        }

        public void Select(string id, string item)
        {
            Do(() => Find<Spinner>(id).Select(item));
        }

        /// <summary>Types into a view, or with "dialog" into the text field of the dialog on top.</summary>
        public void Type(string id, string text)
        {
            // Type does not go through Do, so toasts are kept and nothing posted to the UI queue
            // runs until the next command.
            var field = id == "dialog" ? Dialogs.Last(d => d.View is EditText).View : Find<EditText>(id);
            ((EditText)field).Text = text;
        }

        public void Press(string button)
        {
            var dialog = Dialogs.LastOrDefault(d => d.Buttons.ContainsKey(button)) ?? throw new ArgumentException("no button " + button);
            Do(() =>
            {
                dialog.Hide();
                dialog.Buttons[button](dialog, new DialogClickEventArgs());
            });
        }

        public void AddContact(string id, string name, params string[] phones)
        {
            Contacts[id] = new[] { name }.Concat(phones).ToArray();
        }

        /// <summary>Picks a contact in the contacts picker on top.</summary>
        public void Pick(string id)
        {
            var picker = Top as ContactPicker;
            if (picker == null || !Contacts.ContainsKey(id))
                throw new InvalidOperationException("no contacts picker, or no contact " + id);
            Do(() =>
            {
                picker.SetResult(Result.Ok, new Intent(null, Android.Net.Uri.Parse(Provider.ContactsContract.Contacts.ContentUri + "/" + id)));
                picker.Finish();
            });
        }

        public void Back()
        {
            Do(() => Top.Finish());
        }

        /// <summary>Turns the phone: the top activity saves its state and a new one is made with it.</summary>
        public void Rotate()
        {
            Do(() =>
            {
                var old = Top;
                var state = new Bundle();
                old.OnSaveInstanceState(state);
                var fresh = (Activity)Activator.CreateInstance(old.GetType());
                fresh.Caller = old.Caller;
                fresh.RequestCode = old.RequestCode;
                // The old activity gets no OnDestroy or OnPause here, and its dialogs are dropped
                // and not shown again unless the new activity's OnCreate shows them.
                Dialogs.RemoveAll(d => d.Owner == old);
                Screens[Screens.Count - 1] = fresh;
                fresh.OnCreate(state);
            });
        }

        /// <summary>Runs work posted from other threads until none arrives for half a second (ten at most).</summary>
        public void Wait()
        {
            DateTime quiet = DateTime.Now, end = quiet.AddSeconds(10);
            while (DateTime.Now - quiet < TimeSpan.FromMilliseconds(500) && DateTime.Now < end)
            {
                if (queue.IsEmpty)
                {
                    Thread.Sleep(20);
                    continue;
                }
                RunPosted();
                quiet = DateTime.Now;
            }
        }

        /// <summary>What the phone shows: each view with an id, then dialogs and toasts.</summary>
        public string Screen()
        {
            var screen = new StringBuilder();
            if (Screens.Count == 0)
                return "(the app is closed)" + Environment.NewLine;
            screen.AppendLine("== " + Top.Title + " ==");
            if (Top is ContactPicker)
                foreach (var contact in Contacts)
                    screen.AppendLine("contact " + contact.Key + ": " + string.Join(" ", contact.Value));
            else if (Top.Content != null)
                Describe(Top.Content, screen);
            foreach (var dialog in Dialogs)
                screen.AppendLine("dialog " + dialog.Title + ": " + dialog.Message + (dialog.View is EditText ? " [" + ((EditText)dialog.View).Text + "]" : "")
                    + " buttons: " + string.Join(", ", dialog.Buttons.Keys));
            foreach (var toast in Toasts)
                screen.AppendLine("toast: " + toast);
            return screen.ToString();
        }

        void Describe(View view, StringBuilder screen)
        {
            var name = Resource.GetNestedType("Id").GetFields().FirstOrDefault(f => (int)f.GetValue(null) == view.Id);
            if (name != null)
                screen.AppendLine(name.Name + ": " + view.Describe());
            else if (view is LinearLayout)
                foreach (var child in ((LinearLayout)view).Children)
                    Describe(child, screen);
        }
    }

    /// <summary>The device's contacts picker (Intent.ActionPick on contacts): it waits for Pick or Back.</summary>
    [Activity(Label = "Choose a contact")]
    class ContactPicker : Activity
    {
    }
}
