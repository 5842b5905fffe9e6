/*
 * On each enable, shows the last mission failure reason in a label.
 */
using UnityEngine;

public class UpdateFailureReason : MonoBehaviour {

    public UILabel SelfLabel;

    //UI
    private void OnEnable()
    {
        SelfLabel.text = GamemodeManager.Instance.LastMissionFailedReason;
    }
}
