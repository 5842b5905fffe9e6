/*
 * Each time the object is enabled, writes the player's current score and kill count onto the label
 * as two lines.
 */
using UnityEngine;

public class SetZombieFinalScores : MonoBehaviour 
{
    public UILabel SelfLabel;

    void OnEnable()
    {
        SelfLabel.text = "Score: " + PlayerManager.Instance.CurLevelScore + 
                         "\nKilled: " + PlayerManager.Instance.TotalAIKilled;    
    }
}
