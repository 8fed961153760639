// Stand-ins for the NGUI widget kit: they keep the state the game sets and draw nothing.
// Written for this project from the game's calls; they hold no game rule.
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width;
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline8 }

	public string text = string.Empty;
	public Font trueTypeFont;
	public int fontSize;
	public Effect effectStyle;
	public Vector2 effectDistance;
	public Color effectColor;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public string normalSprite;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIPanel : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
	public void Reposition() { }
}

/// <summary>
/// A toggle takes startsActive when it starts (set before then, value sets startsActive). One of a
/// group (not 0) turns the group's others off when it is turned on.
/// </summary>
public class UIToggle : MonoBehaviour
{
	public int group;
	public bool startsActive;
	bool on;

	public bool value
	{
		get { return started ? on : startsActive; }
		set
		{
			if (!started)
			{
				startsActive = value;
				return;
			}
			if (value && group != 0)
				foreach (UIToggle other in All().Where(t => t.group == group && t != this))
					other.value = false;
			on = value;
			foreach (UIToggledObjects toggled in gameObject.GetComponents<UIToggledObjects>())
				foreach (GameObject g in toggled.activate)
					g.SetActive(value);
		}
	}

	void Start()
	{
		value = startsActive;
	}

	static System.Collections.Generic.IEnumerable<UIToggle> All()
	{
		return Host.Live().OfType<UIToggle>();
	}

	public static UIToggle GetActiveToggle(int group)
	{
		return All().FirstOrDefault(t => t.group == group && t.value);
	}
}

/// <summary>Objects shown while the toggle beside it is on, and hidden while it is off.</summary>
public class UIToggledObjects : MonoBehaviour
{
	public GameObject[] activate;
}

/// <summary>Keeps whether the tween was last played forward or in reverse.</summary>
public class UITweener : MonoBehaviour
{
	public string played;

	public void PlayForward() { played = "forward"; }
	public void PlayReverse() { played = "reverse"; }
}

public class TweenPosition : UITweener { }

public class TweenAlpha : UITweener { }

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond;

	public void ResetToBeginning() { }
}

public class UICamera : MonoBehaviour
{
	/// <summary>The object under the pointer; the player sets it to what it taps.</summary>
	public static GameObject hoveredObject;
}
