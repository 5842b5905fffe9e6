// Stand-in for the NGUI plug-in: the widgets the game's scripts set (label text, sprite alpha,
// colour, name and anchor, progress bar, toggle with its inspector-wired onChange) and the
// draggable camera. Nothing is drawn; the example prints what these hold.
using UnityEngine;
using System.Collections.Generic;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public class AnchorPoint
	{
		public float relative;
		public float absolute;
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = absolute; }
	}

	public string spriteName = "";
	public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIProgressBar : MonoBehaviour
{
	public float value = 1f;
}

public class EventDelegate
{
	readonly MonoBehaviour Target;
	readonly string MethodName;

	public EventDelegate(MonoBehaviour target, string methodName) { Target = target; MethodName = methodName; }

	public void Execute() { Target.gameObject.SendMessage(MethodName); }
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool State;

	public bool value
	{
		get { return State; }
		set
		{
			State = value;
			foreach (EventDelegate d in onChange) d.Execute();
		}
	}

	// A tap flips the toggle.
	void OnClick() { value = !value; }
}

public class UIDraggableCamera : MonoBehaviour
{
	public void Turn180() { transform.rotation = Quaternion.Euler(0f, 180f, 0f) * transform.rotation; }
}
