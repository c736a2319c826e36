// Stand-in for the Leap Motion device and its SDK (namespace Leap): holds the latest tracked hands, set by the host.
using System.Collections.Generic;

namespace Leap
{
	public struct Vector
	{
		public float x, y, z;
		public Vector(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public class Hand
	{
		public bool IsLeft;
		public Vector PalmPosition;		// mm
		public float GrabStrength, PinchStrength;	// 0..1
	}

	public class Frame
	{
		public List<Hand> Hands = new List<Hand>();
	}

	public class Controller
	{
		// the hands the device tracks now, null when out of sight
		public static Hand LeftHand, RightHand;

		public Frame Frame()
		{
			Frame frame = new Frame();
			foreach (Hand hand in new[] { LeftHand, RightHand })
				if (hand != null) frame.Hands.Add(hand);
			return frame;
		}
	}
}
