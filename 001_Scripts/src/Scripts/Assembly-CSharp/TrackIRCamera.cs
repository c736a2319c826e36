using System;
using TrackIRUnity;
using UnityEngine;

using System.Diagnostics;
using System.Threading;
using Debug = UnityEngine.Debug;


/// <summary>
/// Starts the tracker program and reads head pose every frame to offset the camera from where it
/// started. When a projection screen is set, LateUpdate also aims the camera at it.
/// </summary>
public class TrackIRCamera : MonoBehaviour
{
	    public Camera trackIRCamera;
 
		private Vector3 _v3InitCamera;
		private Quaternion _v3InitCameraRot;
	
		private bool _running;
		private string _status;

        public bool estimateViewFrustum = true;
        public GameObject projectionScreen;

        public float positionReductionFactor;
        public float rotationReductionFactor;

        private TrackIRUnity.TrackIRClient _trackIRclient;
        private Process trackIRProcess;

        void Start()
        {
            // Keeps Update running when the player window loses focus.
            Application.runInBackground = true;
            Debug.Log("1 : " + trackIRProcess);
            ProcessStartInfo processInfo = new ProcessStartInfo(@"C:/Program Files/NaturalPoint/TrackIR5/TrackIR5.exe");
            processInfo.WindowStyle = ProcessWindowStyle.Minimized;
            processInfo.CreateNoWindow = true;
            trackIRProcess = new Process();
            trackIRProcess.StartInfo = processInfo;


            // Process.Start throws if the executable is not found at this fixed path.
            trackIRProcess.Start();

            Debug.Log(positionReductionFactor);
            Debug.Log(rotationReductionFactor);

			_v3InitCamera = transform.position;

			_v3InitCameraRot = transform.rotation;

            _trackIRclient = new TrackIRClient();

            StartCamera();
        }

        private void StartCamera()
        {
            if (!_running)
            {
                // This blocks the main thread until init returns a non-null status. If it never
                // does, Start never returns.
                while (_status == null)
                {
                    _status = _trackIRclient.TrackIR_Enhanced_Init();
                }                

                _running = true;
                Debug.Log("Track IR status : " + _status);
            }
        }

        public void StopCamera()
        {
            if (_trackIRclient != null && _running)
            {
                Debug.Log("Shutdow Camera...");
                Debug.Log(_trackIRclient.TrackIR_Shutdown());
                _running = false;
            }
        }

        void OnApplicationQuit()
        {
        }

        void OnDestroy()
        {
            // Tracking is shut down before the process is closed.
            StopCamera();
            Debug.Log(trackIRProcess.MainWindowTitle);
            Thread.Sleep(2000);
            
            trackIRProcess.CloseMainWindow();
            
            Debug.Log("Closing Process");
            
            // The process gets up to 5 s to close its window before being killed. The final wait
            // has no timeout.
            if (!trackIRProcess.WaitForExit(5000))
                trackIRProcess.Kill();
            trackIRProcess.WaitForExit();

            // ExitTime must be read before Dispose.
            Debug.Log("Closed !" + trackIRProcess.ExitTime);
            trackIRProcess.Dispose();
        }

        void Update()
        {
            if (_running)
            {
                TrackIRClient.LPTRACKIRDATA data = _trackIRclient.client_HandleTrackIRData();
				// X and Z are negated and Z is divided by 3. On rotation, yaw is negated and roll
				// doubled.
				Vector3 v3Position = new Vector3(-data.fNPX, data.fNPY, -data.fNPZ/3f);
				Vector3 v3Angles = new Vector3(data.fNPPitch, -data.fNPYaw, data.fNPRoll*2);
				
				// The offset is applied to the start pose rather than accumulated, so it does not
				// drift. Note that position goes to Camera.main while rotation goes to this
				// camera.
				Camera.main.transform.position = _v3InitCamera + v3Position*positionReductionFactor;
				this.camera.transform.rotation = _v3InitCameraRot * new Quaternion(v3Angles.x * rotationReductionFactor, v3Angles.y * rotationReductionFactor, v3Angles.z * rotationReductionFactor, 1);
            }
        }

        public void LateUpdate()
        {
            // LateUpdate runs after Update, so the frustum uses the head position from this frame.
            if (null != projectionScreen)
            {
                // Calculate corner points out of the screen transform. 

                Vector3 bottomLeft = projectionScreen.transform.TransformPoint(new Vector3(-5.0f, 0.0f, -5.0f));
                Vector3 bottomRight = projectionScreen.transform.TransformPoint(new Vector3(5.0f, 0.0f, -5.0f));
                Vector3 topLeft = projectionScreen.transform.TransformPoint(new Vector3(-5.0f, 0.0f, 5.0f));

                Vector3 eye = this.transform.position;

                float n = this.camera.nearClipPlane;
                float f = this.camera.farClipPlane;

                Vector3 va, vb, vc;

                Vector3 vr, vu, vn;
                Vector3 outVector;

                vr = bottomRight - bottomLeft;
                vu = topLeft - bottomLeft;
                vr.Normalize();
                vu.Normalize();

                // Get the cross product of two vectors on the screen (imagine pushing an arrow through the two vectors)
                vn = -Vector3.Cross(vr, vu);
                vn.Normalize();

                // From your corner points to camera position
                va = bottomLeft - eye;
                vb = bottomRight - eye;
                vc = topLeft - eye;

                // Calculate the trajectory when the arrow meets the screen, and its relative location where it hits
                // A negative number means the arrow is facing the screen back, a positive number means it's facing the front

                Single d = -Vector3.Dot(va, vn);

                // Project how far 'left or right' from the middle of the screen the sight is going
                Single l = Vector3.Dot(vr, va) * n / d;

                // Project how far 'left or right' from the middle of the screen the sight is going
                Single r = Vector3.Dot(vr, vb) * n / d;

                // Project how far 'up or down' from the middle of the screen the sight is going
                Single b = Vector3.Dot(vu, va) * n / d;

                // Project how far 'up or down' from the middle of the screen the sight is going
                Single t = Vector3.Dot(vu, vc) * n / d;

                // Set up the camera's projection matrix
                Matrix4x4 p = new Matrix4x4();

                // This is an off-axis frustum from l, r, b and t at the near plane. r == l or t ==
                // b only happens with a degenerate screen.
                p[0, 0] = 2.0f * n / (r - l);
                p[0, 1] = 0.0f;
                p[0, 2] = (r + l) / (r - l);
                p[0, 3] = 0.0f;

                p[1, 0] = 0.0f;
                p[1, 1] = 2.0f * n / (t - b);
                p[1, 2] = (t + b) / (t - b);
                p[1, 3] = 0.0f;

                p[2, 0] = 0.0f;
                p[2, 1] = 0.0f;
                p[2, 2] = (f + n) / (n - f);
                p[2, 3] = (2.0f * f * n) / (n - f);

                p[3, 0] = 0.0f;
                p[3, 1] = 0.0f;
                p[3, 2] = -1.0f;
                p[3, 3] = 0.0f;

                // Then rotate your camera so that it's even with your screen, you can do with some neat calculations on the first three column vector
                Matrix4x4 r1 = new Matrix4x4();

                r1[0, 0] = vr.x;
                r1[0, 1] = vr.y;
                r1[0, 2] = vr.z;
                r1[0, 3] = 0.0f;

                r1[1, 0] = vu.x;
                r1[1, 1] = vu.y;
                r1[1, 2] = vu.z;
                r1[1, 3] = 0.0f;

                r1[2, 0] = vn.x;
                r1[2, 1] = vn.y;
                r1[2, 2] = vn.z;
                r1[2, 3] = 0.0f;

                r1[3, 0] = 0.0f;
                r1[3, 1] = 0.0f;
                r1[3, 2] = 0.0f;
                r1[3, 3] = 1.0f;

                // and lastly move it upstream against it's coordinate system (premultiply with inverse translation)

                Matrix4x4 t1 = new Matrix4x4();

                t1[0, 0] = 1.0f;
                t1[0, 1] = 0.0f;
                t1[0, 2] = 0.0f;
                t1[0, 3] = -eye.x;

                t1[1, 0] = 0.0f;
                t1[1, 1] = 1.0f;
                t1[1, 2] = 0.0f;
                t1[1, 3] = -eye.y;

                t1[2, 0] = 0.0f;
                t1[2, 1] = 0.0f;
                t1[2, 2] = 1.0f;
                t1[2, 3] = -eye.z;

                t1[3, 0] = 0.0f;
                t1[3, 1] = 0.0f;
                t1[3, 2] = 0.0f;
                t1[3, 3] = 1.0f;

                // Set the camera on the field display screen for a better view!
                if (estimateViewFrustum)
                {
                    Quaternion rotation = new Quaternion();

                    // The midpoint of bottomRight and topLeft is the screen center.
                    rotation.SetLookRotation(0.5f * (bottomRight + topLeft) - eye, vu);
                    this.camera.transform.rotation = rotation;

                    // Update the camera's fieldOfView dependent on its aspect
                    if (this.camera.aspect >= 1.0)
                    {
                        // The field of view comes from width plus height over the eye-to-corner
                        // distance. On portrait aspects it is divided by the aspect.
                        this.camera.fieldOfView = Mathf.Rad2Deg * Mathf.Atan(((bottomRight - bottomLeft).magnitude + (topLeft - bottomLeft).magnitude) / va.magnitude);
                    }
                    else
                    {
                        this.camera.fieldOfView = Mathf.Rad2Deg / (this.camera.aspect) * Mathf.Atan(((bottomRight - bottomLeft).magnitude + (topLeft - bottomLeft).magnitude) / va.magnitude);
                    }
                }
            }
        }
	
}
