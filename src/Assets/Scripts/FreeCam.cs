using UnityEngine;

// The debug camera on GameCamera: F12 (InputManager) hands it the view, then the arrow keys fly it and the mouse turns it.
public class FreeCam : MonoBehaviour
{
	private const float MoveSpeed = 5.0f;
	private const float TurnSpeed = 3.0f;

	private bool isActive;

	public void Activate( bool activate )
	{
		isActive = activate;
	}

	public bool IsActive()
	{
		return isActive;
	}

	void Update()
	{
		if ( !isActive )
		{
			return;
		}

		float step = MoveSpeed * Time.deltaTime;
		float forward = ( Input.GetKey( KeyCode.UpArrow ) ? step : 0.0f ) - ( Input.GetKey( KeyCode.DownArrow ) ? step : 0.0f );
		float side = ( Input.GetKey( KeyCode.RightArrow ) ? step : 0.0f ) - ( Input.GetKey( KeyCode.LeftArrow ) ? step : 0.0f );
		transform.Translate( new Vector3( side, 0.0f, forward ) );

		Vector3 angles = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3( angles.x - Input.GetAxis( "Mouse Y" ) * TurnSpeed, angles.y + Input.GetAxis( "Mouse X" ) * TurnSpeed, 0.0f );
	}
}
