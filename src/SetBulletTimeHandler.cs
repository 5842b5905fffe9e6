/*
 * Copies this object's UIToggle value into the camera manager's headshot bullet-time flag whenever
 * OptionChanged runs.
 */
using UnityEngine;

public class SetBulletTimeHandler : MonoBehaviour
{
    UIToggle SelfToggle;

    void Awake()
    {
        SelfToggle = GetComponent<UIToggle>();
    }

    public void OptionChanged()
    {
        GameCameraManager.Instance.BulletTimeOnHeadshot = SelfToggle.value;
    }
}
