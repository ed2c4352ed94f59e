/*
 * Fetches a cross-promotion description from the game server, then the promoted game's icon, and
 * exposes the resulting texture and links to other scripts. Awake calls Init, which builds a
 * request URL from gameId, a platform tag and any stored player id, then starts WaitForXMLData. On
 * success, ParseXMLData copies links into fields and PlayerPrefs and starts WaitForTexture, which
 * sets texture and hasLoaded. A download error destroys the GameObject, so hasLoaded is the signal
 * that the texture is ready. Start keeps one instance alive across scene loads and destroys any
 * other.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class CrossPromotionScript : MonoBehaviour
{	

	/// <summary>
	/// Counts retries after the first texture download, not total attempts, so a value of 3 allows
	/// up to four downloads before giving up.
	/// </summary>
	private const int textureRedownloadsLimit = 3;
	/// <summary>
	/// The game server's base address; the host points it elsewhere.
	/// </summary>
	public static string server = "http://gt.obbetor.com:8080";
	public int gameId;
	public string urlImage;
	public bool hasLoaded;
	
	private bool amazonAppStoreOverride;
	/// <summary>
	/// Platform tag sent as the pid query value. It is static, so every instance shares it, and
	/// each Init resets it.
	/// </summary>
	private static string pid=string.Empty;
	private string urlLink;
	private string urlLinkFullVersion;
	private Texture2D texture;
	/// <summary>
	/// Player id persisted under the PlayerPrefs key "uuid". It is empty until the server assigns
	/// one.
	/// </summary>
	private static string uuid;
	/// <summary>
	/// Set when Init sends no uuid. SendUuidAck clears it, so the acknowledgement request goes out
	/// at most once after an id is assigned.
	/// </summary>
	private static bool sendAckUuid;
	private int textureRedownloads = 0;
		
	// Use this for initialization
	void Start () {
		
		CrossPromotionScript[] objects = (CrossPromotionScript[])FindObjectsOfType(typeof(CrossPromotionScript));
	
		// FindObjectsOfType includes this instance, so a length above one means another copy
		// already exists.
		if(objects.Length > 1){
			Destroy(this.gameObject);
		}else{
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	void Awake () {
		// Awake runs before Start, so Init starts its request on every instance, including one
		// that Start then destroys.
		Init ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Init () {
		
		pid = string.Empty;
		// iPhone and any unlisted platform leave pid empty; only Android builds a device-based tag
		// here.
		switch (Application.platform) {
			
      	case RuntimePlatform.IPhonePlayer:
		    break;
    	case RuntimePlatform.Android:
			pid = "android_" + SystemInfo.deviceModel;
        	break;
    	}
		
		Debug.Log ("model:" + SystemInfo.deviceModel + " name:" + SystemInfo.deviceName);
		uuid = PlayerPrefs.GetString ("uuid");
 		Debug.Log ("UUID: " + uuid);
	
		// A TextAsset of this name in Resources replaces the platform tag on any platform, because
		// it is checked after the switch.
		amazonAppStoreOverride = (Resources.Load("amazon") as TextAsset) != null;
		if(amazonAppStoreOverride) {
			pid = "amazon_" + SystemInfo.deviceModel;
		}
	
		string url;
		// PlayerPrefs.GetString returns an empty string for a missing key, so a first run sends no
		// uuid and arms sendAckUuid for SendUuidAck.
		if(uuid.Equals(string.Empty ))
		{
			sendAckUuid = true;
			url = server + "/gameserver/Helper.action?gamePlay&gid=" 
					+ gameId + "&pid=" + pid.Replace(" ", string.Empty);
		}else
		{
			url = server + "/gameserver/Helper.action?gamePlay&gid=" 
            		+ gameId + "&pid=" + pid.Replace(" ", string.Empty) + "&uuid=" + uuid;
		}
		Debug.Log("URL USED: "+url);			
		if (texture == null) {
			WWW www = new WWW ( url );
			StartCoroutine(WaitForXMLData( www ));
		}
	}
	
	private IEnumerator WaitForXMLData( WWW www ) {
      	yield return www;
	
	
		// On a network error the whole object is destroyed, so its getters and hasLoaded stop
		// being reachable.
		if (www.error == null) {
			Debug.Log("XMLData Downloaded Successfully!");
			ParseXMLData(www);
		} else {
			Debug.Log("WWW Error: "+ www.error);
			Destroy(this.gameObject);
		} 
     }
   
	 private IEnumerator WaitForTexture( WWW www ) {
		yield return www;
 		if (www.error == null)
		{
			
			// A response of 2000 bytes or less is treated as not a usable image and retried before
			// any decoding.
			if (www.size > 2000) {
			Debug.Log("Texture Downloaded Successfully");
			// The 32x32 size is only a starting value; LoadImageIntoTexture resizes the texture to
			// the downloaded image.
			texture = new Texture2D(32, 32, TextureFormat.RGBA32, false);
			
			www.LoadImageIntoTexture(texture);
			
			hasLoaded =true;
			}
			else 
			{
				// Example: the first small response finds the counter at 0 and retries with
				// counter 1. After the third retry the counter is 3, so the next small response
				// destroys the object.
				if(TextureRedownloadLimitReached())
				{
					Debug.Log("Texture cannot be redownloaded");
					Destroy(this.gameObject);
				}
				else
				{
					Debug.Log("Trying to redownload the texture");
					textureRedownloads++;
					// Each retry starts a fresh coroutine on urlImage, as set by ParseXMLData,
					// rather than looping inside this one.
					www = new WWW(urlImage);
		       		StartCoroutine(WaitForTexture( www ));	
				}
			}
			
		} else {
			Debug.Log("WWW Error: "+ www.error);
			Destroy(this.gameObject);
			
		}    
    }
	 
	 private bool TextureRedownloadLimitReached()
	 {
		return textureRedownloads >= textureRedownloadsLimit;
	 }
	
	 public string getFullVersionUrl()
	 {
		return urlLinkFullVersion;
	 }
	
	 public string GetPromotionalLink() {
		return urlLink;
	 }
	
	
	public Texture2D GetPromotionalTexture() {
		return texture;
	 }
	 
	 /// <summary>
	 /// Walks only direct children: the document's games element, then its game, gameself, uuid,
	 /// review and mail children. A later element with the same name overwrites an earlier one. It
	 /// always ends by starting the icon download from urlImage.
	 /// </summary>
	 private void ParseXMLData(WWW www) {
		string xml = www.text;
		Debug.Log("XML: " + xml);
		XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
		// A null resolver keeps the parser from fetching external DTDs or entities named in the
		// response.
		xmlDoc.XmlResolver = null;
    	// Trim strips leading whitespace, which LoadXml would reject ahead of an XML declaration.
    	xmlDoc.LoadXml(xml.Trim()); // load the file.
    	
    	XmlNode nodeRoot = null;
    	XmlNode nodeGame = null;
		XmlNode nodeSelf = null;
		for (int i = 0; i < xmlDoc.ChildNodes.Count; i++)
		{
			if(xmlDoc.ChildNodes[i].Name == "games")
			{
				nodeRoot = xmlDoc.ChildNodes[i];
			}
		}
		
		if(nodeRoot != null)
		{
			for (int i = 0; i < nodeRoot.ChildNodes.Count; i++)
			{
			
				if(nodeRoot.ChildNodes[i].Name == "game")
				{
					
					nodeGame = nodeRoot.ChildNodes[i];
				}
				if(nodeRoot.ChildNodes[i].Name == "gameself")
				{
					nodeSelf = nodeRoot.ChildNodes[i];
				}
      		
				if(nodeRoot.ChildNodes[i].Name == "uuid")
				{
					
					// A server-assigned id is saved at once. SendUuidAck only sends when Init
					// armed sendAckUuid.
					uuid = nodeRoot.ChildNodes[i].InnerText;
					PlayerPrefs.SetString("uuid",uuid);
					SendUuidAck();
				}
      		
				if(nodeRoot.ChildNodes[i].Name == "review")
				{
					Debug.Log("Review Us Link: " + nodeRoot.ChildNodes[i].InnerText);
					// The review and mail links are kept only in PlayerPrefs, under reviewUsLink
					// and subscribeLink, not in fields.
					PlayerPrefs.SetString("reviewUsLink",nodeRoot.ChildNodes[i].InnerText);
				}
				
				if(nodeRoot.ChildNodes[i].Name == "mail")
				{
					Debug.Log("Mail Link: " + nodeRoot.ChildNodes[i].InnerText);
					PlayerPrefs.SetString("subscribeLink",nodeRoot.ChildNodes[i].InnerText);
				}
			}
		}
		
		if(nodeGame != null)
		{
			for (int i = 0; i < nodeGame.ChildNodes.Count; i++)
			{
				if(nodeGame.ChildNodes[i].Name == "iconUrl")
				{
					urlImage = nodeGame.ChildNodes[i].InnerText;
				}
      		
				if(nodeGame.ChildNodes[i].Name == "url")
				{
					urlLink = nodeGame.ChildNodes[i].InnerText;
				}
			}
		}
		// gameself supplies the full-version link that getFullVersionUrl returns.
		if(nodeSelf != null)
		{
			for (int i = 0; i < nodeSelf.ChildNodes.Count; i++)
			{
				if(nodeSelf.ChildNodes[i].Name == "url")
				{
					urlLinkFullVersion = nodeSelf.ChildNodes[i].InnerText;
				}
			}
		}
		
		Debug.Log("UrlImage: " + urlImage);
		Debug.Log("UrlLink: " + urlLink);
		Debug.Log("UrlFullVersionLink: " + urlLinkFullVersion);
		www = new WWW( urlImage );
     	StartCoroutine(WaitForTexture(www));
	 }
	 
	 private void SendUuidAck()
	 {
		// The acknowledgement WWW is never yielded on, so its response is not read or checked.
		if(sendAckUuid)
		{
			Debug.Log("Sending ACK for uuid " + uuid);
			sendAckUuid = false;
			// Same query as Init's request with a uuid, plus ack=true.
			string url = server + "/gameserver/Helper.action?gamePlay&gid=" 
            	+ gameId + "&pid=" + pid.Replace(" ", string.Empty) + "&uuid=" + uuid + "&ack=true";
			WWW www = new WWW ( url );
		}
	 }
	
	
}
