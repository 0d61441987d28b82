/*
 * Wraps a static Android Java class for banner ads: addIMobilejavaclass binds IMobileJavaClass,
 * which every other method calls through, so it must run before them.
 */
using UnityEngine;

public class ImobileAndroidSDK : MonoBehaviour {

	public static AndroidJavaClass  IMobileJavaClass;
	public static void addIMobilejavaclass () {
		
		IMobileJavaClass = new AndroidJavaClass ("com.jalnotia.imobile.IMobileSDK");
	
	}

	public static void gravity (string gy) {

		if (gy == "top") {
			IMobileJavaClass.CallStatic ("Top");
		} else {
			IMobileJavaClass.CallStatic ("Bottom");
		}
	}

	public static void IMobileInit (string IMobilepublisherID, string IMobilemediaID, string IMobilespotID) {
		
		// The three ids are passed to the Java method in this order.
		IMobileJavaClass.CallStatic("setupIMobileAds", IMobilepublisherID , IMobilemediaID , IMobilespotID);
	
	}
	
	public static void showIMobile(bool show) {
		
		if(show){
			IMobileJavaClass.CallStatic("ShowIMobileAds");
		}else{
			// Hiding uses the shared "hideAds" call, not a name matching ShowIMobileAds.
			IMobileJavaClass.CallStatic("hideAds");
		}
	}

}
