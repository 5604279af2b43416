// Stand-in for the rest of the host's API that the app calls (not rebuilt): fonts and bitmaps
// (nothing is drawn), SMS (printed and kept by the Host), resource ids, and Java.Net.URL on a
// device with no network.
using System.IO;
using Android.App;
using Android.Content.Res;

namespace Android
{
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 17367048;
            public const int SimpleSpinnerDropDownItem = 17367049;
        }
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal,
        Bold
    }

    public class Typeface
    {
        /// <summary>The font file must be there; it is not read, since nothing is drawn.</summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface();
        }
    }

    public class Bitmap
    {
    }

    public static class BitmapFactory
    {
        /// <summary>No image format is decoded here: like Android on data it can't decode, it returns null.</summary>
        public static Bitmap DecodeStream(Stream stream)
        {
            stream.CopyTo(Stream.Null);
            return null;
        }
    }
}

namespace Android.Telephony
{
    public class SmsManager
    {
        public static SmsManager Default { get; } = new SmsManager();

        public void SendTextMessage(string destinationAddress, string scAddress, string text, PendingIntent sentIntent, PendingIntent deliveryIntent)
        {
            Host.Current.Print("SMS to " + destinationAddress + ": " + text);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>Lets the app's Resource hand its ids to the libraries' resources.</summary>
        public static void UpdateIdValues()
        {
            Host.Current.Resource.GetMethod("UpdateIdValues").Invoke(null, null);
        }
    }
}

namespace Java.Net
{
    public class URL
    {
        public URL(string spec)
        {
        }

        /// <summary>The device has no network: the stream is empty.</summary>
        public Stream OpenStream()
        {
            return new MemoryStream();
        }
    }
}

namespace Java.IO
{
    // MainActivity imports this namespace; nothing in it is called.
    class Unused
    {
    }
}
