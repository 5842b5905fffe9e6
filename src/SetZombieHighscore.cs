/*
 * Each time the object is enabled, shows the zombie highscore stored in PlayerPrefs, or 0 when
 * none has been saved.
 */
using UnityEngine;

public class SetZombieHighscore : MonoBehaviour 
{
    UILabel SelfLabel;

    void Awake()
    {
        SelfLabel = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        SelfLabel.text = "Highscore: " + PlayerPrefs.GetInt ("ZombieHighscore", 0);
    }
}
