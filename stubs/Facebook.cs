// Plain stand-in for the Facebook social SDK: nothing is sent anywhere; it logs what it was asked to do and
// answers the callbacks.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Error;
	public string Text;
	public Texture2D Texture;
}

public static class FB
{
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		Debug.Log("social: init");
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Debug.Log("social: login " + scope);
		callback(new FBResult { Text = "login " + scope });
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		Debug.Log("social: post \"" + linkName + "\", \"" + linkCaption + "\", " + link);
		callback(new FBResult { Text = "posted " + linkName });
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
	}
}
