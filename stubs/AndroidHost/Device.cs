// Stands in for the device itself where a job needs it: the position its location provider
// reports, a push arriving from the messaging service, a barcode held to the camera, and a picture
// taken or chosen in the open camera or gallery.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AndroidHost
{
    static class Device
    {
        // What the device's geocoder knows: the towns and postcode districts of this machine's place list.
        public static void KnowPlaces()
        {
            foreach (var p in ApiServer.Data.Load("places").AsArray())
                foreach (var district in p["Postcodes"].AsArray())
                {
                    var a = new Android.Locations.Address(new Java.Util.Locale("en", "GB")) { Locality = (string)p["Name"], PostalCode = (string)district, CountryCode = "GB", Latitude = (double)p["Latitude"], Longitude = (double)p["Longitude"] };
                    a.Lines.Add(a.Locality + ", United Kingdom");
                    Android.Locations.Geocoder.Known.Add(a);
                }
        }

        // "locate <latitude> <longitude>": the position the device reports from now on.
        public static void Locate(string arg)
        {
            var p = arg.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length != 2 || !double.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                || !double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                throw new HostError("locate takes a latitude and a longitude");
            Xamarin.Essentials.Geolocation.Current = new Xamarin.Essentials.Location(lat, lon);
            Console.WriteLine("[location] " + lat.ToString(CultureInfo.InvariantCulture) + ", " + lon.ToString(CultureInfo.InvariantCulture));
        }

        // "scan <code>": a barcode held in the open scanner's view: the camera reads it on each frame
        // it analyses, for as long as the scanner keeps analysing (a few frames at most).
        public static void Scan(string arg)
        {
            if (arg.Length == 0) throw new HostError("scan takes a code");
            var view = ZXing.Mobile.ZXingSurfaceView.Scanning ?? throw new HostError("no scanner is open");
            for (int frame = 0; frame < 5 && view.IsAnalyzing; frame++)
                view.Decode(new ZXing.Result(arg, null, null, ZXing.BarcodeFormat.CODE_128));
            Console.WriteLine("[camera] " + arg);
        }

        // "photo <path>": the picture the user takes or chooses in the open camera or gallery.
        public static void Photo(string arg)
        {
            var path = System.IO.Path.GetFullPath(arg);
            if (!System.IO.File.Exists(path)) throw new HostError("no picture at " + path);
            if (!Xamarin.Essentials.MediaPicker.Photo(path)) throw new HostError("no camera or gallery is open");
            Console.WriteLine("[photo] " + path);
        }

        // "push <title> | <text> [| <link>]": the messaging service delivers a push; its SDK keeps it
        // in the app inbox and the system shows its notification.
        public static void Push(string arg)
        {
            var p = arg.Split('|').Select(s => s.Trim()).ToArray();
            if (p[0].Length == 0) throw new HostError("push takes a title | text [| link]");
            var content = new Dictionary<string, object> { ["title"] = p[0] };
            if (p.Length > 1) content["message"] = p[1];
            if (p.Length > 2) content["url"] = p[2];
            Exponea.ExponeaSdk.Receive(new ExponeaSDK.Models.MessageItem
            {
                Id = Guid.NewGuid().ToString("N"),
                ReceivedTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
                Content = content,
            });
            Console.WriteLine("[notification] " + p[0] + (p.Length > 1 ? ": " + p[1] : ""));
        }
    }
}
