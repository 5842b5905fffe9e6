/*
 * Reads four rifle-purchase flags from PlayerPrefs and, for each bought rifle, swaps its Buy
 * button for its Select button. Awake loads the flags and Start applies them to the buttons.
 * UpdateButton is public and rereads PlayerPrefs on every call, so it picks up flags saved since
 * the last read.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour 
{
    public static ShopManager Instance;

    public bool Rifle1buy { get; set; }
    public bool Rifle2buy { get; set; }
    public bool Rifle3buy { get; set; }
    public bool Rifle4buy { get; set; }

    public GameObject Button1Buy;
    public GameObject Button1Select;
    public GameObject Button2Buy;
    public GameObject Button2Select;
    public GameObject Button3Buy;
    public GameObject Button3Select;
    public GameObject Button4Buy;
    public GameObject Button4Select;

    void Awake()
    {
        Instance = this;
        Refresh ();
    }
    void Start()
    {
        UpdateButton();
    }

    void Refresh()
    {
        // Only a stored 1 counts as bought; a missing key or any other value reads as not bought.
        Rifle1buy = PlayerPrefs.GetInt("IsRifle1Buy", 0) == 1 ? true : false;
        Rifle2buy = PlayerPrefs.GetInt("IsRifle2Buy", 0) == 1 ? true : false;
        Rifle3buy = PlayerPrefs.GetInt("IsRifle3Buy", 0) == 1 ? true : false;
        Rifle4buy = PlayerPrefs.GetInt("IsRifle4Buy", 0) == 1 ? true : false;
    }

    public void UpdateButton()
    {
        Refresh();
        // Buttons are only switched toward Select; an unbought rifle's buttons stay as they are in
        // the scene.
        if (Rifle1buy)
        {
            Button1Buy.SetActive(false);
            Button1Select.SetActive(true);
        }
        if (Rifle2buy)
        {
            Button2Buy.SetActive(false);
            Button2Select.SetActive(true);
        }
        if (Rifle3buy)
        {
            Button3Buy.SetActive(false);
            Button3Select.SetActive(true);
        }
        if (Rifle4buy)
        {
            Button4Buy.SetActive(false);
            Button4Select.SetActive(true);
        }
    }
}
