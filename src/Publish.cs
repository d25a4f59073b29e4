/*
 * Posts the player's score to a Facebook feed through the Facebook SDK. Start runs FB.Init only
 * while the static init flag is unset, and OnInitComplete then sets it. publish() fills the link
 * fields with the current GameConstants.score and hands them to CallFBFeed, which sends them with
 * FB.Feed. Login and feed calls report back through Callback, which keeps the last reply in
 * lastResponse or lastResponseTexture.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class Publish : MonoBehaviour
{
	public string FeedToId = string.Empty;
	public string FeedLink = string.Empty;
	public string FeedLinkName = string.Empty;
	public string FeedLinkCaption = string.Empty;
	public string FeedLinkDescription = string.Empty;
	public string FeedPicture = string.Empty;
	public string FeedMediaSource = string.Empty;
	public string FeedActionName = string.Empty;
	public string FeedActionLink = string.Empty;
	public string FeedReference = string.Empty;
	public bool IncludeFeedProperties = false;
	private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	private string status = "Ready";
	private string lastResponse = string.Empty;
	private Texture2D lastResponseTexture;
	public string ApiQuery = string.Empty;
	/// <summary>
	/// Static, so it is shared by every instance, and Start skips FB.Init once any instance has
	/// completed it.
	/// </summary>
	public static bool init;

	public static bool login = false;
	
	public void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity, null);
	}
	
	private void OnInitComplete()
	{
		init = true;
	}
	
	private void OnHideUnity(bool isGameShown)
	{
	}
	
	public void CallFBLogin()
	{
		FB.Login("email,publish_actions", Callback);
		// Set as soon as the login request is made, not when Callback reports success.
		login = true;
	}
	
	void Callback(FBResult result)
	{
		lastResponseTexture = null;

		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!ApiQuery.Contains("/picture"))
		{
			lastResponse = "Success Response:\n" + result.Text;
		}
		else
		{
			lastResponseTexture = result.Texture;
			lastResponse = "Success Response:\n";
		}
	}
	
	void CallFBFeed()
	{
		// Stays null unless IncludeFeedProperties is set, so FeedProperties is sent only on
		// request.
		Dictionary<string, string[]> feedProperties = null;
		if (IncludeFeedProperties)
		{
			feedProperties = FeedProperties;	
		}
		FB.Feed(
			toId: FeedToId,
			link: FeedLink,
			linkName: FeedLinkName,
			linkCaption: FeedLinkCaption,
			linkDescription: FeedLinkDescription,
			picture: FeedPicture,
			mediaSource: FeedMediaSource,
			actionName: FeedActionName,
			actionLink: FeedActionLink,
			reference: FeedReference,
			properties: feedProperties,
			callback: Callback
		);
	}
	
	void Start()
	{
		if(!init)
		{
			CallFBInit();
		}
	}
	
	public void publish()
	{
		FeedLinkName = "I just got " + GameConstants.score + " in Shaman Falls";
		FeedLinkCaption = "I'm playing Shaman Falls by Soko Labs. Help Shaman to collect all the Shaman Coins!!";
		FeedLink = "https://play.google.com/store/apps/details?id=com.cysalix.shamanfalls";
		FeedPicture = "http://www.cysalix.example/meteorcrasher/HDShamanIcon.png";
		CallFBFeed();
	}

	// Update is called once per frame
	void Update()
	{
	}
}
