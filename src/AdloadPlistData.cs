/*
 * Loads ad settings from a plist-style XML document and copies its values into static fields of
 * AdConstants. The document comes either from the bundled TextAsset for the current platform or
 * from a platform-specific URL. When downloading, GetServerXml races the WWW request, reported
 * through checkInternetFile's callback, against a timeout that falls back to the bundled file.
 * loadXML parses whichever text wins, hands matching dict elements to the two store methods, then
 * spawns AdController and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

/*
 * This class is get value from plist file and then save into class
 * Every time directly reference this name class and get value directly
 * */

public class AdloadPlistData : MonoBehaviour {
	bool isServerFileAvailable = false;
	//lead all editor required files
	public TextAsset androidXmlDataFile;
	public TextAsset iosXmlDataFile;
	public string iosLinkXML;
	public string androidLinkXML;
	
	/// <summary>
	/// When set, Start parses the bundled file at once and makes no request.
	/// </summary>
	public bool isLocalXML;
	
	string url = string.Empty;
	
	WWW www;
	
	bool waitForInternet;
	
	/// <summary>
	/// Seconds to wait for the download before using the bundled file. A failed download also waits
	/// this long, because its callback does nothing on error.
	/// </summary>
	public int timeToWieghtForLoading = 5;
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
	}
	// Use this for initialization
	void Start () {
		if(isLocalXML)
		{
			loadXML(string.Empty);
		}
		else
		{
			// The iOS URL is used on the iPhone player, and the Android URL on every other
			// platform, the editor included.
			www = new WWW(Application.platform == RuntimePlatform.IPhonePlayer ? iosLinkXML : androidLinkXML);
		
			StartCoroutine(GetServerXml());
		}
	}

	IEnumerator GetServerXml()
	{
		// One-shot flag. The download callback clears it once the downloaded file has loaded, else
		// the timeout clears it and loads the bundled file, so the next level loads only once.
		waitForInternet = true;
		
		StartCoroutine(checkInternetFile(isConnected =>
		{
			if(isConnected && waitForInternet)
			{
								loadXML(www.text);
				
				waitForInternet = false;
			}
			
			
		}));
		
		// If no downloaded file has loaded and cleared the flag after timeToWieghtForLoading
		// seconds (5 by default), fall back to the bundled file.
		yield return new WaitForSeconds(timeToWieghtForLoading);
		
		if(waitForInternet)
		{
			waitForInternet = false;
			
			loadXML(string.Empty);
		}
		
	}


	IEnumerator checkInternetFile(Action<bool> action)
	{
	    // Yielding a WWW suspends until the request finishes or fails; a non-null error marks
	    // failure.
	    yield return www;
	    if (www.error != null)
	    {
			action(false);	//not connected
		}
	    else
	    {
			action(true);	//connected
		}
	}
	
	void loadXML(string text)
	{
		XmlDocument doc = new XmlDocument();
		// An empty string selects the bundled asset, so an empty download body also falls back to
		// it.
		if(text.Equals(string.Empty))
		{
			doc.LoadXml((Application.platform == RuntimePlatform.IPhonePlayer ? iosXmlDataFile : androidXmlDataFile).text);
		}
		else
		{
			doc.LoadXml(text);
		}
		// Every dict is returned, nested ones included, in document order. Each is classified by
		// the text of its first child, which is its first key, and dicts matching neither name are
		// skipped. Positional indexing relies on XmlDocument dropping insignificant whitespace by
		// default, so children alternate key, value.
		XmlNodeList xmlNodeList = doc.GetElementsByTagName("dict");
		for (int i = 0; i < xmlNodeList.Count; i++) 
		{
		    XmlNode root = xmlNodeList[i];
		    XmlNodeList levelcontent = root.ChildNodes;
			if(levelcontent[0].InnerText == "LocalNotifications")
			{
				StoreAdConstantsValues(root.ChildNodes);
			}
			else if(levelcontent[0].InnerText == "AdsPriority")
			{
				StoreSetupValues(root.ChildNodes);
			}
		}
		
		// Runs after both stores, so the spawned controller and the next scene see AdConstants
		// already filled.
		GameObject.Instantiate(Resources.Load("AdController"));
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	void StoreAdConstantsValues(XmlNodeList levelcontent)
	{
		//just take it as if else condition in normal programming
		for(int x=0; x < levelcontent.Count; x++)
		{
			XmlNode levelcontentchild = levelcontent[x];
			if(levelcontentchild.InnerText == "Extras")
			{
				// A plist value follows its key as the next sibling, so x moves onto the value
				// dict and the loop resumes past it.
				x++;
				levelcontentchild = levelcontent[x];
				
				XmlNodeList val = levelcontentchild.ChildNodes;
				
				// Values sit at odd indices 1 to 25 and are read by position, not by key, so keys
				// must keep this order. Indices 1, 3, 5 and 13 are parsed as int; the rest are
				// copied as strings.
				AdConstants.adAfterPlay 			= int.Parse(val[1].InnerText);
				
				AdConstants.moreGamesPreferenceItem = int.Parse(val[3].InnerText);
				AdConstants.crossPromotionPreferenceItem = int.Parse(val[5].InnerText);
				AdConstants.developerAccountLink 	= val[7].InnerText;
				AdConstants.promotedGameLink 		= val[9].InnerText;
				AdConstants.configFileUrl 			= val[11].InnerText;
				
				AdConstants.timeToDelayAds 			= int.Parse(val[13].InnerText);
				
				
				AdConstants.bannerUnitId 				= val[15].InnerText;
				AdConstants.interstitalUnitId 			= val[17].InnerText;
				AdConstants.interstitalVideoUnitId 		= val[19].InnerText;
				AdConstants.crossPromoUnitId 			= val[21].InnerText;
				AdConstants.rewardedVideoUnitId 		= val[23].InnerText;
				AdConstants.packageName 				= val[25].InnerText;
			}
			else if(levelcontentchild.InnerText == "storeAppID")
			{
				
			}
		}
	}
	
		void StoreSetupValues(XmlNodeList levelcontent)
	{	
		//just take it as if else condition in normal programming
		for(int x=0; x < levelcontent.Count; x++)
		{
			XmlNode levelcontentchild = levelcontent[x];
			if(levelcontentchild.InnerText == "AdsPriority")
			{
				x++;
				levelcontentchild = levelcontent[x];
				
				XmlNodeList val = levelcontentchild.ChildNodes;
				interstitalSetupValues(x,val);
				
			}
		}
	}
	
	void interstitalSetupValues(int i,XmlNodeList values)
	{
			// Each event key must sit at a fixed even index, from OnBecomeActive at 0 to OnPlaying
			// at 14, with its dict at the next odd index. A key out of its slot leaves that
			// event's fields unchanged.
			if(values[0].InnerText == "OnBecomeActive")
		{
			XmlNodeList val = values[1].ChildNodes;
			
			AdConstants.fOnBecomeActiveBanner 				= val[1].InnerText;
			AdConstants.fOnBecomeActiveCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnBecomeActiveInterstitalVideo 	= val[5].InnerText;
			AdConstants.fOnBecomeActiveInterstitalStatic 	= val[7].InnerText;
			// Each event dict gives four strings at 1, 3, 5 and 7 and a count at 9 parsed as
			// float.
			AdConstants.fOnBecomeActiveShowAfterCount 		= float.Parse(val[9].InnerText);
		}	
		
		if(values[2].InnerText == "OnCharacterSelection")
		{
			
		}
		
		if(values[4].InnerText == "OnCoinShop")
		{
			
		}

		if(values[6].InnerText == "OnGameover")
		{
			XmlNodeList val = values[7].ChildNodes;
			AdConstants.fOnGameoverBanner 				= val[1].InnerText;
			AdConstants.fOnGameoverCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnGameoverInterstitalVideo 	= val[5].InnerText;
			AdConstants.fOnGameoverInterstitalStatic 	= val[7].InnerText;
			AdConstants.fOnGameoverShowAfterCount 		= float.Parse(val[9].InnerText);
		}	
		
		if(values[8].InnerText == "OnHalfSummaryMenu")
		{
			XmlNodeList val = values[9].ChildNodes;
			
			AdConstants.fOnHalfSummaryMenuBanner 				= val[1].InnerText;
			AdConstants.fOnHalfSummaryMenuCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnHalfSummaryMenuInterstitalVideo 		= val[5].InnerText;
			AdConstants.fOnHalfSummaryMenuInterstitalStatic 	= val[7].InnerText;
			AdConstants.fOnHalfSummaryMenuShowAfterCount 		= float.Parse(val[9].InnerText);
		}	

		if(values[10].InnerText == "OnMainMenu")
		{
			XmlNodeList val = values[11].ChildNodes;
			AdConstants.fOnMainMenuBanner 				= val[1].InnerText;
			AdConstants.fOnMainMenuCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnMainMenuInterstitalVideo 	= val[5].InnerText;
			AdConstants.fOnMainMenuInterstitalStatic 	= val[7].InnerText;
			AdConstants.fOnMainMenuShowAfterCount 		= float.Parse(val[9].InnerText);
		}	
		
		if(values[12].InnerText == "OnPauseMenu")
		{
			XmlNodeList val = values[13].ChildNodes;			
			AdConstants.fOnPauseBanner 				= val[1].InnerText;
			AdConstants.fOnPauseCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnPauseInterstitalVideo 	= val[5].InnerText;
			AdConstants.fOnPauseInterstitalStatic 	= val[7].InnerText;
			AdConstants.fOnPauseShowAfterCount 		= float.Parse(val[9].InnerText);
			
		}	
		
		if(values[14].InnerText == "OnPlaying")
		{
			XmlNodeList val = values[15].ChildNodes;
			
			AdConstants.fOnPlayingBanner 				= val[1].InnerText;
			AdConstants.fOnPlayingCrossPromotion 		= val[3].InnerText;
			AdConstants.fOnPlayingInterstitalVideo 		= val[5].InnerText;
			AdConstants.fOnPlayingInterstitalStatic 	= val[7].InnerText;
			AdConstants.fOnPlayingShowAfterCount 		= float.Parse(val[9].InnerText);
		}	
	}
	
	
}
