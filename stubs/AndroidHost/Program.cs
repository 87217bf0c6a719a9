// Stands in for the Android OS: starts the app's [Application] and its launcher activity.
System.Console.WriteLine("AndroidHost");
