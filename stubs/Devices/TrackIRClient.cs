// Stand-in for the NaturalPoint TrackIR client (namespace TrackIRUnity): gives the latest head pose, set by the host.
namespace TrackIRUnity
{
	public class TrackIRClient
	{
		public struct LPTRACKIRDATA
		{
			public float fNPX, fNPY, fNPZ, fNPPitch, fNPYaw, fNPRoll;
		}

		public static LPTRACKIRDATA Pose;
		private bool _bRunning;

		public string TrackIR_Enhanced_Init()
		{
			_bRunning = true;
			return "TrackIR connected";
		}

		public LPTRACKIRDATA client_HandleTrackIRData()
		{
			return _bRunning ? Pose : new LPTRACKIRDATA();
		}

		public string TrackIR_Shutdown()
		{
			_bRunning = false;
			return "TrackIR shut down";
		}
	}
}
