// Stand-in for the EZGUI user-interface plug-in: SpriteText, UIPanelManager with its panels,
// UIProgressBar, UISlider and UIRadioBtn. A button press is the host calling the button's
// handler method on its script, as an EZGUI button does.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	[SerializeField] string m_Text = "";
	public string Text { get { return m_Text; } set { m_Text = value ?? ""; } }
}

public class UIPanel : MonoBehaviour { }

/// <summary>BringIn makes the child panel of that name the current one at once.</summary>
public class UIPanelManager : MonoBehaviour
{
	UIPanel m_Current;
	public UIPanel CurrentPanel { get { return m_Current; } }

	public void BringIn(string panelName)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			UIPanel p = transform.GetChild(i).GetComponent<UIPanel>();
			if (p != null && p.name == panelName)
			{
				m_Current = p;
				return;
			}
		}
		Debug.LogWarning("UIPanelManager: no panel named " + panelName);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public float Value;
}

/// <summary>A drag sets Value, then the slider calls methodToInvoke on scriptWithMethodToInvoke.</summary>
public class UISlider : MonoBehaviour
{
	public float Value;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
}

public class UIRadioBtn : MonoBehaviour
{
	public int State;
	public void SetState(int state) { State = state; }
}
