using UnityEngine;
using Windows.Kinect;

/// <summary>
/// Moves the hands tagged LeftHand and RightHand with the body tracked by the Kinect; a closed hand selects, a lasso validates
/// </summary>
public class KinectController : MonoBehaviour
{
	void Update()
	{
		Body body = KinectSensor.GetDefault().Body;
		bool bTracked = body != null && body.IsTracked;

		GameObject goLeft = GameObject.FindWithTag("LeftHand");
		if (goLeft && bTracked)
			goLeft.transform.position = new Vector3(body.HandLeft.X, body.HandLeft.Y, body.HandLeft.Z);
		GameObject goRight = GameObject.FindWithTag("RightHand");
		if (goRight && bTracked)
			goRight.transform.position = new Vector3(body.HandRight.X, body.HandRight.Y, body.HandRight.Z);

		Interface.setSelectingLeft(bTracked && body.HandLeftState == HandState.Closed);
		Interface.setValidateLeft(bTracked && body.HandLeftState == HandState.Lasso);
		Interface.setSelectingRight(bTracked && body.HandRightState == HandState.Closed);
		Interface.setValidateRight(bTracked && body.HandRightState == HandState.Lasso);
	}
}
