using UnityEngine;

/// <summary>
/// This class is used by buttons in the demo scene to reload the level
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
	void Reload()
	{
		// This reloads the current scene, so its objects are rebuilt, but static fields keep their
		// values.
		Application.LoadLevel(Application.loadedLevel);
	}
	
}
