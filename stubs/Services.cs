// Stand-in for the ad and sign-in services: no ad is shown and nobody is signed in.
using System;

public static class cls_public {
	public static void ShowAdmodFull () { Console.WriteLine("ad: full-screen ad skipped (stand-in)"); }
	public static string getEmail () { return ""; }
	public static string getName () { return ""; }
}
