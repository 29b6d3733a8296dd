// Stand-in for the members of Mono.Android (Android.* and Java.IO) that the app calls; the Android
// workload is not here. StartActivity is the device's part: it records and prints the intent.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.Net
{
    public class Uri
    {
        readonly string _uri;
        Uri(string uri) { _uri = uri; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => _uri;
    }
}

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";
        public string Action { get; }
        public Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public string Package { get; private set; }
        public Intent(string action, Net.Uri uri = null) { Action = action; Data = uri; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetDataAndType(Net.Uri data, string type) { Data = data; Type = type; return this; }
    }

    public class Context
    {
        /// <summary>
        /// The intents started on the device, oldest first.
        /// </summary>
        public List<Intent> StartedActivities { get; } = new List<Intent>();

        public void StartActivity(Intent intent)
        {
            StartedActivities.Add(intent);
            Console.WriteLine($"[Android] StartActivity {intent.Action} {intent.Data} {intent.Type}");
        }
    }
}

namespace Android.App
{
    public class Application
    {
        public static Content.Context Context { get; } = new Content.Context();
    }
}

namespace Java.IO
{
    public class File
    {
        public string Path { get; }
        public File(string path) { Path = path; }
        public long Length() => new FileInfo(Path).Length;
    }

    public class FileInputStream
    {
        readonly Stream _stream;
        public FileInputStream(File file) { _stream = System.IO.File.OpenRead(file.Path); }
        public int Read(byte[] buffer) => _stream.Read(buffer, 0, buffer.Length);
        public void Close() => _stream.Dispose();
    }
}
