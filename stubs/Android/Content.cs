// Stand-in for Android.Content, .Content.Res, .Net, .OS and .Provider (the host's API, not rebuilt):
// intents, assets read from the output folder, URIs, bundles and the contacts URI.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Content
{
    public class Context
    {
        public Res.AssetManager Assets { get; } = new Res.AssetManager();
    }

    public class DialogClickEventArgs : EventArgs
    {
    }

    public class Intent
    {
        public const string ActionPick = "android.intent.action.PICK";

        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        internal Type Component { get; }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            string value;
            extras.TryGetValue(name, out value);
            return value;
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        /// <summary>Assets are the files of src/Assets, copied beside the program.</summary>
        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", fileName));
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public string LastPathSegment
        {
            // A trailing slash gives "" here, while Android skips empty segments and gives the
            // segment before it.
            get { return text.Substring(text.LastIndexOf('/') + 1); }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        public string GetString(string key)
        {
            string value;
            values.TryGetValue(key, out value);
            return value;
        }
    }
}

namespace Android.Provider
{
    public static class ContactsContract
    {
        public static class Contacts
        {
            public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/contacts");
        }
    }
}
