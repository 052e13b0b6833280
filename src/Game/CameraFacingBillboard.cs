/*
 * Each frame, turns the object to the main camera's rotation, so it faces the screen as the camera
 * does.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour 
{
    private Camera mainCam;

	private void Awake()
	{
		mainCam = Camera.main;
	}

    void Update()
    {
		FaceCamera();
    }

    private void FaceCamera()
    {
		transform.LookAt(transform.position + mainCam.transform.rotation * Vector3.forward,
						 mainCam.transform.rotation * Vector3.up);
    }
}
