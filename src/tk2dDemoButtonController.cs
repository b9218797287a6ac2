using UnityEngine;

/// <summary>
/// This class is used by buttons in the demo scene to make the box spin
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
	float spinSpeed = 0;
	
	void Update()
	{
		// The spin direction comes from the sign of spinSpeed, and its rate per second from the
		// size of the value.
		transform.RotateAround(Vector3.up, spinSpeed*Time.deltaTime);
	}
	
	/// <summary>
	/// This is private, so it is reached only by a message sent from the demo buttons.
	/// </summary>
	void SpinLeft()
	{
		spinSpeed = 4;
	}
	
	void SpinRight()
	{
		spinSpeed = -4;
	}
	
	void StopSpinning()
	{
		spinSpeed = 0;
	}
	
}
