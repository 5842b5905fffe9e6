/*
 * Keeps one of five rifle objects active according to CurrentRifle and sets up the camera and HUD
 * for it. Awake publishes the component as the static Instance. Start copies the starting rifle
 * number to GamemodeManager's SelectedWeapon. ChangeRifle applies whatever number other code has
 * put in CurrentRifle.
 */
using UnityEngine;

public class RifleManager : MonoBehaviour 
{
    public static RifleManager Instance;

    public GameObject Rifle1;
    public GameObject Rifle2;
    public GameObject Rifle3;
    public GameObject Rifle4;
    public GameObject Rifle5;
    public UISprite RifleSprite;

    /// <summary>
    /// Valid values are 1 to 5; any other value makes ChangeRifle change nothing.
    /// </summary>
    public int CurrentRifle = 1;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        GamemodeManager.Instance.SelectedWeapon = CurrentRifle;
    }

    /// <summary>
    /// Shows only the chosen rifle, sets the HUD sprite, resets the camera aim and zoom, refreshes
    /// that rifle's GunManager and sets the camera Range. Sprite names do not follow rifle numbers,
    /// and Range falls as the number rises: for CurrentRifle 3, Rifle3 is shown, the sprite becomes
    /// "2" and Range is 3.
    /// </summary>
    public void ChangeRifle()
    {
        if (CurrentRifle == 1)
        {
            Rifle1.SetActive(true);
            Rifle2.SetActive(false);
            Rifle3.SetActive(false);
            Rifle4.SetActive(false);
            Rifle5.SetActive(false);
            RifleSprite.spriteName = "1";
            GameCameraManager.Instance.ResetAim();
            GameCameraManager.Instance.UpdateAimZoom();
            // UpdateGun runs after SetActive, so the rifle is already active when its GunManager
            // refreshes.
            Rifle1.GetComponent<GunManager>().UpdateGun ();
            GameCameraManager.Instance.Range = 4f;
        }
        if (CurrentRifle == 2)
        {
            Rifle1.SetActive(false);
            Rifle2.SetActive(true);
            Rifle3.SetActive(false);
            Rifle4.SetActive(false);
            Rifle5.SetActive(false);
            RifleSprite.spriteName = "5";
            GameCameraManager.Instance.ResetAim();
            GameCameraManager.Instance.UpdateAimZoom();
            Rifle2.GetComponent<GunManager>().UpdateGun();
            GameCameraManager.Instance.Range = 3.5f;
        }
        if (CurrentRifle == 3)
        {
            Rifle1.SetActive(false);
            Rifle2.SetActive(false);
            Rifle3.SetActive(true);
            Rifle4.SetActive(false);
            Rifle5.SetActive(false);
            RifleSprite.spriteName = "2";
            GameCameraManager.Instance.ResetAim();
            GameCameraManager.Instance.UpdateAimZoom();
            Rifle3.GetComponent<GunManager>().UpdateGun();
            GameCameraManager.Instance.Range = 3f;
        }
        if (CurrentRifle == 4)
        {
            Rifle1.SetActive(false);
            Rifle2.SetActive(false);
            Rifle3.SetActive(false);
            Rifle4.SetActive(true);
            Rifle5.SetActive(false);
            RifleSprite.spriteName = "3";
            GameCameraManager.Instance.ResetAim();
            GameCameraManager.Instance.UpdateAimZoom();
            Rifle4.GetComponent<GunManager>().UpdateGun();
            GameCameraManager.Instance.Range = 2f;
        }
        if (CurrentRifle == 5)
        {
            Rifle1.SetActive(false);
            Rifle2.SetActive(false);
            Rifle3.SetActive(false);
            Rifle4.SetActive(false);
            Rifle5.SetActive(true);
            RifleSprite.spriteName = "4";
            GameCameraManager.Instance.ResetAim();
            GameCameraManager.Instance.UpdateAimZoom();
            Rifle5.GetComponent<GunManager>().UpdateGun();
            GameCameraManager.Instance.Range = 1f;
        }     
      
    }
}
