using UnityEngine;

/// <summary>
/// The avatar's Razer Hydra settings: its hands (HandController) follow the two controllers
/// </summary>
public class RazerController : MonoBehaviour
{
	// Metres per millimetre read
	public float Sensitivity = 0.001f;
	public bool DebugEnable = false;

	void Update()
	{
		if (DebugEnable)
		{
			foreach (SixenseHands hand in new SixenseHands[] { SixenseHands.LEFT, SixenseHands.RIGHT })
			{
				SixenseInput.Controller controller = SixenseInput.GetController(hand);
				Debug.Log("Hydra " + hand + " : " + controller.Position + " " + controller.Rotation.eulerAngles + " " + controller.Buttons);
			}
		}
	}
}
