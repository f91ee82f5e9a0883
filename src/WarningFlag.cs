using UnityEngine;

public class WarningFlag : MonoBehaviour {
	public static WarningFlag	m_pIns	= null;
	
	public GameObject	m_Handle;
	
	void Awake ()
	{
		m_pIns = this;
	
        // The marker starts hidden with no handle. Something has to set m_Handle and enable the
        // renderer for it to show.
        DisableRender();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        // As soon as the followed object is gone, the marker hides itself again.
        if( m_Handle == null )
        {
            renderer.enabled = false;
        }
	}

    public void DisableRender()
    {
        m_Handle = null;
        renderer.enabled = false;
    }
}
