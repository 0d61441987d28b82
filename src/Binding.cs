/*
 * Exposes static C# wrappers around native web-view and loading-spinner functions that are linked
 * into the player binary through the "__Internal" import name. Callers use only the public
 * methods, and the private extern declarations carry the native entry points.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class Binding
{
	/// <summary>
	/// "__Internal" binds these externs to symbols linked statically into the built player rather
	/// than to a separate library file.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void initWebView_();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void PreloadWebView_(string link);
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void showWebView_(string link);
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void ShowPreLoadedWebView_();
	
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void hideWebView_();
	
	
	[DllImport(@"__Internal", CharSet = CharSet.Auto)]
	private static extern void PlaySpinner_();
	
	[DllImport(@"__Internal", CharSet = CharSet.Auto)]
	private static extern void HideSpinner_();
	
	public static void initWebView()
	{

	}
	
	public static void PreloadWebView(string link)
	{

	}
	
	public static void showWebView(string link)
	{
	}

	public static void ShowPreLoadedWebView()
	{
	}
	
	public static void hideWebView()
	{
	}
	
  	public static void PlaySpinner()
	{
		// The native spinner exists only in a built player, so on the macOS editor the call is
		// skipped and the method does nothing.
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			PlaySpinner_ ();
		}
	}
	
	public static void HideSpinner()
	{
		if(Application.platform != RuntimePlatform.OSXEditor)
		{
			HideSpinner_ ();
		}
	}
}
