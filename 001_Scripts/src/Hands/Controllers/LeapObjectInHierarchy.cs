using UnityEngine;
using Leap;

/// <summary>
/// Puts the hands tracked by the Leap Motion onto the avatar's hands; a closed hand selects, a pinch validates
/// </summary>
public class LeapObjectInHierarchy : MonoBehaviour
{
	private Controller _controller = new Controller();

	void Update()
	{
		bool bLeftSeen = false, bRightSeen = false;
		foreach (Hand hand in _controller.Frame().Hands)
		{
			Transform tHand = transform.FindChild(hand.IsLeft ? "Left Hand" : "Right Hand");
			if (tHand)
			{
				tHand.position = transform.position + new Vector3(hand.PalmPosition.x, hand.PalmPosition.y, hand.PalmPosition.z) / 1000f;
			}
			SetHand(hand.IsLeft, hand.GrabStrength > 0.5f, hand.PinchStrength > 0.5f);
			bLeftSeen |= hand.IsLeft;
			bRightSeen |= !hand.IsLeft;
		}
		// A hand out of sight does nothing
		if (!bLeftSeen) SetHand(true, false, false);
		if (!bRightSeen) SetHand(false, false, false);
	}

	private void SetHand(bool bLeft, bool bSelecting, bool bValidate)
	{
		if (bLeft)
		{
			Interface.setSelectingLeft(bSelecting);
			Interface.setValidateLeft(bValidate);
		}
		else
		{
			Interface.setSelectingRight(bSelecting);
			Interface.setValidateRight(bValidate);
		}
	}
}
