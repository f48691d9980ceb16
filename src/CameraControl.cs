/*
 * Pans the camera when the mouse is within two pixels of a screen edge, stepping camSpeed each
 * frame along world X or Z, and moves it along its own forward axis on scroll. Start first pitches
 * it 40 degrees down.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour 
{

	float camSpeed = 0.5f;
	private void Start() {
		SetPosition ();
	}
	private void LateUpdate() {
		// Limits are tested before the step, so z can pass -25 by up to camSpeed.
		if( Input.mousePosition.y <= 2 ) {
			if( this.transform.position.z >= -25 )
				this.transform.Translate( 0, 0, -camSpeed, Space.World );
		}
		if(Input.mousePosition.y >= Screen.height -2 ) {
			if( this.transform.position.z <= 15 )
				this.transform.Translate ( 0, 0, camSpeed, Space.World );
		}
		if(Input.mousePosition.x <= 2 ) {
			if( this.transform.position.x >= -25 )
				this.transform.Translate ( -camSpeed, 0, 0, Space.World );
		}
		if(Input.mousePosition.x >= Screen.width - 2 ) {
			if( this.transform.position.x <= 25 )
				this.transform.Translate ( camSpeed, 0, 0, Space.World );
		}

		if (Input.GetAxis ("Mouse ScrollWheel") <0) {
			if( Camera.main.transform.position.y <= 15 )
				this.transform.Translate (0, 0, -camSpeed);
		}
		if (Input.GetAxis ("Mouse ScrollWheel") >0) {
			if( Camera.main.transform.position.y >= 5 )
				this.transform.Translate ( 0,0, camSpeed);
		}
	}


	private void SetPosition() {
		this.transform.rotation =  Quaternion.Euler (40, 0, 0);
	}
}
