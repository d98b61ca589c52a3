/// <summary>
/// Holds the score service's private key, which signs the requests and checks the replies. One
/// instance serves SceneManager, HttpServiceAction and XmlServiceResponse.
/// </summary>
public class HttpServiceManager {
	private static HttpServiceManager instance = new HttpServiceManager();
	
	private string privateKey = string.Empty;
	
	public static HttpServiceManager Instance {
		get { return instance; }
	}
	
	public string PrivateKey {
		get { return privateKey; }
		set { privateKey = value; }
	}
}
