// Stand-in for Android.Views and Android.Widget (the host's API, not rebuilt): the views of a layout,
// kept as objects; nothing is drawn, the Host prints them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public class View
    {
        public View(Context context)
        {
        }

        public int Id { get; set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        internal virtual string Describe()
        {
            return "";
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; } = "";

        public Typeface Typeface { get; private set; }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            // The style argument is ignored here, whereas Android applies it to the typeface.
            Typeface = tf;
        }

        internal override string Describe()
        {
            return Text;
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ImageButton : View
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : View
    {
        internal readonly List<View> Children = new List<View>();

        public LinearLayout(Context context) : base(context)
        {
        }

        public void AddView(View child)
        {
            Children.Add(child);
        }

        public void RemoveAllViews()
        {
            Children.Clear();
        }

        internal override View Find(int id)
        {
            return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        /// <summary>The children's text, a line each; blank lines are left out.</summary>
        internal override string Describe()
        {
            var lines = Children.SelectMany(c => c.Describe().Split('\n')).Select(l => l.TrimEnd('\r')).Where(l => l.Trim() != "");
            return string.Concat(lines.Select(l => Environment.NewLine + "  " + l));
        }
    }

    public class AdapterView : View
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public class ItemSelectedEventArgs : EventArgs
        {
        }
    }

    public class Spinner : AdapterView
    {
        ArrayAdapter adapter;
        int position;

        public Spinner(Context context) : base(context)
        {
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        /// <summary>Setting the adapter selects item 0; ItemSelected comes after the current UI work.</summary>
        public ArrayAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                SetSelection(0);
            }
        }

        public object SelectedItem
        {
            // With no adapter, or an empty one, this throws, while Android's SelectedItem gives
            // null.
            get { return adapter.Items[position]; }
        }

        void SetSelection(int position)
        {
            this.position = position;
            // ItemSelected is posted on every selection, even of the item already selected,
            // whereas Android reports only a change.
            Host.Current.Post(() => ItemSelected?.Invoke(this, new ItemSelectedEventArgs()));
        }

        internal void Select(string item)
        {
            int index = adapter == null ? -1 : adapter.Items.IndexOf(item);
            if (index < 0)
                throw new ArgumentException("no item " + item);
            SetSelection(index);
        }

        /// <summary>"[selected] item | item ..."; empty slots of the adapter show nothing.</summary>
        internal override string Describe()
        {
            return adapter == null ? "" : "[" + SelectedItem + "] " + string.Join(" | ", adapter.Items.Cast<object>().Where(i => i != null));
        }
    }

    public class ArrayAdapter
    {
        internal IList Items;
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects)
        {
            Items = objects;
        }

        public void SetDropDownViewResource(int resource)
        {
            // nothing is drawn here, so the drop-down layout is not used
        }
    }

    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast
    {
        string text;

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            // The duration is ignored; a toast stays in Host.Toasts until the next command clears
            // it.
            return new Toast { text = text };
        }

        public void Show()
        {
            lock (Host.Current.Toasts)
                Host.Current.Toasts.Add(text);
        }
    }
}
