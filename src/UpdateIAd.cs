/*
 * On Android, on every frame that Escape is held, resets IAS_Manager's main and backscreen
 * banners.
 */
using UnityEngine;


public class UpdateIAd : MonoBehaviour {

    public IAS_Manager Manager;
	  
	void Update () {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                IAS_Manager.Instance.ResetMainBanners(-1);
                IAS_Manager.Instance.ResetBackscreenBanners();
            }
        }
	}
}
