using UnityEngine;

public class AdsSample : MonoBehaviour
{
	// Use this for initialization
    
	void Start ()
	{


        // Switches on every advert type at scene start.
        AdvertisementManager.getInstance().setShowDialogAds(true);
        AdvertisementManager.getInstance().setShowHouseAds(true);
        AdvertisementManager.getInstance().setShowIconAds(true);
        AdvertisementManager.getInstance().setShowBanner(true);
	
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
