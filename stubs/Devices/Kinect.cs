// Stand-in for the Kinect v2 sensor and SDK (namespace Windows.Kinect): holds the tracked body's hands, set by the host.
namespace Windows.Kinect
{
	public enum HandState { Unknown, NotTracked, Open, Closed, Lasso }

	public struct CameraSpacePoint
	{
		public float X, Y, Z;	// m
	}

	public class Body
	{
		public bool IsTracked;
		public CameraSpacePoint HandLeft, HandRight;
		public HandState HandLeftState, HandRightState;
	}

	public class KinectSensor
	{
		private static KinectSensor _default = new KinectSensor();

		// the body the sensor tracks now
		public Body Body = new Body();

		public static KinectSensor GetDefault()
		{
			return _default;
		}
	}
}
