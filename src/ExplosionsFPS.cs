/*
 * Counts frames over one-second windows and draws the last window's count as an FPS label in the
 * top-left corner.
 */
using UnityEngine;

public class ExplosionsFPS : MonoBehaviour
{
    private readonly GUIStyle guiStyleHeader = new GUIStyle();
	private float timeleft;
	private float fps;
	private int frames;
	
	private void Awake()
	{
		guiStyleHeader.fontSize = 14;
		guiStyleHeader.normal.textColor = new Color(1, 1, 1);
	}
	
	private void OnGUI()
	{
	    GUI.Label(new Rect(0, 0, 30, 30), "FPS: "+(int)fps, guiStyleHeader);
	}

    private void Update()
	{
		timeleft -= Time.deltaTime;
		frames++;
		// timeleft starts at 0, so the first frame closes a window at once and shows 1 FPS.
		if (timeleft <= 0.0) {
			fps = frames;
			
			timeleft = 1.0f;
			frames = 0;
		}
	}
}
