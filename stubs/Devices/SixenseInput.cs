// Stand-in for the Sixense plugin's SixenseInput manager (Razer Hydra): holds each controller's latest reading, set by the host.
using UnityEngine;

public class SixenseInput : MonoBehaviour
{
	public class Controller
	{
		public Vector3 Position;			// mm
		public Quaternion Rotation = Quaternion.identity;
		public SixenseButtons Buttons;		// held buttons

		public bool GetButton(SixenseButtons button)
		{
			return (Buttons & button) != 0;
		}
	}

	private static Controller[] _controllers = { new Controller(), new Controller(), new Controller() };

	public static Controller GetController(SixenseHands hand)
	{
		return _controllers[(int)hand];
	}
}
