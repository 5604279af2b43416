// Stand-in for Android.App (the host's API, not rebuilt): activities, their results, and dialogs,
// run by the Host beside this file.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    public class PendingIntent
    {
    }

    public class Activity : Context
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal View Content;

        internal string Title
        {
            get { return GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? GetType().Name; }
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnSaveInstanceState(Bundle outState)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void SetContentView(int layoutResID)
        {
            Content = Host.Current.Inflate(layoutResID, this);
        }

        public View FindViewById(int id)
        {
            return Content?.Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void StartActivity(Type type)
        {
            Host.Current.Start(this, type, -1);
        }

        public void StartActivity(Intent intent)
        {
            StartActivityForResult(intent, -1);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // Any ActionPick intent opens this stub's ContactPicker whatever its URI, and other
            // intents start intent.Component directly; Android resolves an intent through the apps
            // installed.
            Host.Current.Start(this, intent.Action == Intent.ActionPick ? typeof(ContactPicker) : intent.Component, requestCode);
        }

        public void RunOnUiThread(Action action)
        {
            // Off the UI thread, the action only runs when the Host empties its queue at the end
            // of a command or during Wait, not promptly as Android's main looper would.
            if (Host.Current.OnUiThread)
                action();
            else
                Host.Current.Post(action);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void Finish()
        {
            Host.Current.Finish(this);
        }
    }

    public class Dialog
    {
        internal readonly Activity Owner;
        internal string Title, Message;
        internal View View;
        internal readonly Dictionary<string, EventHandler<DialogClickEventArgs>> Buttons = new Dictionary<string, EventHandler<DialogClickEventArgs>>();

        public Dialog(Context context)
        {
            Owner = context as Activity;
        }

        public void Show()
        {
            lock (Host.Current.Dialogs)
                if (!Host.Current.Dialogs.Contains(this))
                    Host.Current.Dialogs.Add(this);
        }

        public void Hide()
        {
            lock (Host.Current.Dialogs)
                Host.Current.Dialogs.Remove(this);
        }

        /// <summary>Nothing is drawn here: a dismissed dialog, like a hidden one, is no longer shown.</summary>
        public void Dismiss()
        {
            Hide();
        }
    }

    public class AlertDialog : Dialog
    {
        AlertDialog(Context context) : base(context)
        {
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                dialog.View = view;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.Buttons[text] = handler;
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                // Unlike Android, which keeps separate positive and negative buttons, this stub
                // stores both in one table keyed by their text, so a second button with the same
                // text replaces the first.
                return SetPositiveButton(text, handler);
            }

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }
        }
    }

    public class ProgressDialog : Dialog
    {
        public ProgressDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public static ProgressDialog Show(Context context, string title, string message)
        {
            var dialog = new ProgressDialog(context) { Title = title, Message = message };
            dialog.Show();
            return dialog;
        }
    }
}
