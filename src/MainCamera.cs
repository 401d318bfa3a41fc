/*
 * Drives the camera through three states held in nStatus: 0 is idle, 1 is a timed intro sweep into
 * the default pose, and 2 is a continuous orbit around the parent's origin. A caller starts a
 * state with StartIntroMove or StartAutoTurn, and Update advances it on each unpaused frame. The
 * intro returns to 0 by itself, while the orbit runs until Reset or another start call changes
 * nStatus. fCounter counts down during the intro and up during the orbit.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{

	public MainCamera()
	{
		// These are tuning defaults: the intro length, plus per-axis speeds with accel and total
		// times for SmoothApproach. Each MoveTime must exceed its AccelTime.
		fCameraIntroTime = 5.0f ;
		fCameraINSpeedX = 3.5f ;
		fCameraINSpeedY = 8.0f ;
		fCameraINSpeedZ = 7.0f ;
		fCameraAccelTimePosX = 0.5f ;
		fCameraAccelTimePosY = 0.5f ;
		fCameraAccelTimePosZ = 0.5f ;
		fCameraMoveTimePosX = 5.0f ;
		fCameraMoveTimePosY = 5.0f ;
		fCameraMoveTimePosZ = 5.0f ;
		fCameraINSpeedRotX = 20.0f ;
		fCameraINSpeedRotY = 10.0f ;
		fCameraAccelTimeAngX = 0.4f ;
		fCameraAccelTimeAngY = 0.4f ;
		fCameraMoveTimeAngX = 1.5f ;
		fCameraMoveTimeAngY = 1.5f ;
	}

	public int nStatus ;

	public float fCounter ;

	public float fAutoTurnRadius ;
	public float fTurnSpeed ;

	public float fTargetTurnSpeed ;
	public bool bTurnSpeedChanging ;
	public bool bTurnModeTitle ;

	//----

	public float	fCameraIntroTime ;

	public float	fCameraINSpeedX ;
	public float	fCameraINSpeedY ;
	public float	fCameraINSpeedZ ;
	public float	fCameraAccelTimePosX ;
	public float	fCameraAccelTimePosY ;
	public float	fCameraAccelTimePosZ ;
	public float	fCameraMoveTimePosX ;
	public float	fCameraMoveTimePosY ;
	public float	fCameraMoveTimePosZ ;
	public float	fCameraINSpeedRotX ;
	public float	fCameraINSpeedRotY ;
	public float	fCameraAccelTimeAngX ;
	public float	fCameraAccelTimeAngY ;
	public float	fCameraMoveTimeAngX ;
	public float	fCameraMoveTimeAngY ;

	//---------------------------

	public void Start()
	{
		nStatus = 0 ;
	}

	//---------------------------

	public void StartIntroMove()
	{
		nStatus = 1 ;
		// The counter starts at 5 and the move time is also 5, so the first intro frame shows
		// nearly the full offset.
		fCounter = fCameraIntroTime ;
	}

	//---------------------------

	public void StartAutoTurn( bool bTitle )
	{
		nStatus = 2 ;

		// The orbit radius is the horizontal distance from the parent's origin when the turn
		// starts, and it stays fixed during the orbit.
		fAutoTurnRadius = new Vector3( transform.localPosition.x , 0.0f , transform.localPosition.z ).magnitude ;
		// Resets fCounter to 0 for the start boost used outside title mode, drops any pending
		// speed change, and sets the speed straight back to 2 degrees per second.
		fCounter = 0.0f ;
		fTurnSpeed = 2.0f ;

		bTurnSpeedChanging = false ;
		bTurnModeTitle = bTitle ;
	}

	//---------------------------

	public void ChangeAutoTurnSpeed( float speed )
	{
		fTargetTurnSpeed = speed ;
		// The new speed is eased in by SmoothFloat inside UpdateAutoTurn rather than applied at
		// once.
		bTurnSpeedChanging = true ;
	}

	//---------------------------

	public void ResetAutoTurnSpeed( )
	{
		fTargetTurnSpeed = 2.0f ;
		bTurnSpeedChanging = true ;
	}

	//---------------------------

	public void Reset()
	{
		nStatus = 0 ;
	}

	//---------------------------

	public float GetCameraAngY()
	{
		return transform.localEulerAngles.y ;
	}

	//---------------------------

	public void SetDefaultPos()
	{
		Vector3	v ;
		//---

		v = transform.localPosition ;
		// Sets the default game pose (0, 2, -9) with a 3 degree pitch; UpdateIntroMove rebuilds
		// the camera from this pose every frame.
		v.x = 0.0f ;
		transform.localPosition = v ;

		v = transform.localPosition ;
		v.y = 2.0f ;
		transform.localPosition = v ;

		v = transform.localPosition ;
		v.z = -9.0f ;
		transform.localPosition = v ;

		v = transform.localEulerAngles ;
		v.x = 3.0f ;
		transform.localEulerAngles = v ;

		v = transform.localEulerAngles ;
		v.y = 0.0f ;
		transform.localEulerAngles = v ;

		v = transform.localEulerAngles ;
		v.z = 0.0f ;
		transform.localEulerAngles = v ;
	}

	//---------------------------

	public void SetDefaultPos_title()
	{
		Vector3	v ;
		//---

		v = transform.localPosition ;
		v.x = 0.0f ;
		transform.localPosition = v ;

		v = transform.localPosition ;
		v.y = 3.05f ;
		transform.localPosition = v ;

		v = transform.localPosition ;
		v.z = -7.0f ;
		transform.localPosition = v ;

		v = transform.localEulerAngles ;
		v.x = 12.87f ;
		transform.localEulerAngles = v ;

		v = transform.localEulerAngles ;
		v.y = 0.0f ;
		transform.localEulerAngles = v ;

		v = transform.localEulerAngles ;
		v.z = 0.0f ;
		transform.localEulerAngles = v ;
	}

	//---------------------------

	public void UpdateIntroMove()
	{
		float	offset ;
		Vector3	v ;

		fCounter -= Time.deltaTime ;
		// Resetting to the default pose before adding offsets makes each offset absolute, so
		// nothing accumulates across frames and the camera lands exactly on the default pose when
		// the counter runs out.
		SetDefaultPos( ) ;

		if( fCounter < 0 )
		{
			nStatus = 0 ;
		}
		else
		{
			// SmoothApproach is called with the remaining time, so the move starts slowly at full
			// offset and arrives slowly at zero offset. With the defaults, X starts 15.75 away
			// (3.5 × 4.5), Y starts 36 away, and Z starts 31.5 further back.
			offset = GameFlow.SmoothApproach( fCounter , fCameraAccelTimePosX , fCameraMoveTimePosX - fCameraAccelTimePosX , fCameraMoveTimePosX , fCameraINSpeedX ) ;
			v = transform.localPosition ;
			v.x += offset ;
			transform.localPosition = v ;

			offset = GameFlow.SmoothApproach( fCounter , fCameraAccelTimePosY , fCameraMoveTimePosY - fCameraAccelTimePosY , fCameraMoveTimePosY , fCameraINSpeedY ) ;
			v = transform.localPosition ;
			v.y += offset ;
			transform.localPosition = v ;

			offset = GameFlow.SmoothApproach( fCounter , fCameraAccelTimePosZ , fCameraMoveTimePosZ - fCameraAccelTimePosZ , fCameraMoveTimePosZ , fCameraINSpeedZ ) ;
			v = transform.localPosition ;
			v.z -= offset ;
			transform.localPosition = v ;

			// Angles use a 1.5 second window. With the defaults, pitch holds +22 degrees and yaw
			// holds -11 degrees until fCounter falls below 1.5, then both ease in.
			offset = GameFlow.SmoothApproach( fCounter , fCameraAccelTimeAngX , fCameraMoveTimeAngX - fCameraAccelTimeAngX , fCameraMoveTimeAngX , fCameraINSpeedRotX ) ;
			v = transform.localEulerAngles ;
			v.x += offset ;
			transform.localEulerAngles = v ;

			offset = GameFlow.SmoothApproach( fCounter , fCameraAccelTimeAngY , fCameraMoveTimeAngY - fCameraAccelTimeAngY , fCameraMoveTimeAngY , fCameraINSpeedRotY ) ;
			v = transform.localEulerAngles ;
			v.y -= offset ;
			transform.localEulerAngles = v ;
		}
	}

	//---------------------------

	public void UpdateAutoTurn()
	{
		float	targetSpeed ;
		float	rate ;
		Vector3	v ;

		targetSpeed = 0.0f ;

		fCounter += Time.deltaTime ;

		if( bTurnSpeedChanging )
		{
			// Speeding up uses 0.97 and slowing down uses 0.87, so slowing settles faster.
			// SmoothFloat snaps to the exact target, which lets the equality test end the change.
			if( fTargetTurnSpeed > fTurnSpeed )	rate = 0.97f ;
			else	rate = 0.87f ;

			fTurnSpeed = GameFlow.SmoothFloat( fTurnSpeed , fTargetTurnSpeed , rate , 0.01f ) ;

			if( fTurnSpeed == fTargetTurnSpeed )	bTurnSpeedChanging = false ;
		}

		if( bTurnModeTitle )	targetSpeed = fTurnSpeed ;
		else
		{
			// Outside title mode, the first 0.5 seconds add a boost that falls linearly from
			// double speed. At fCounter 0 with fTurnSpeed 2, the yaw moves 4 degrees per second.
			if( fCounter < 0.5f )	targetSpeed = fTurnSpeed * ( 1.0f + ( 0.5f - fCounter ) * 2.0f ) ;
			else	targetSpeed = fTurnSpeed ;
		}

		v = transform.localEulerAngles ;
		v.y -= targetSpeed * Time.deltaTime ;
		transform.localEulerAngles = v ;

		v = transform.localPosition ;
		// Places the camera on a circle of the saved radius from its yaw in radians; 0.017453293
		// is pi/180. At yaw 0 it sits at x 0, z -radius, and its height is left unchanged.
		v.x = -fAutoTurnRadius * Mathf.Sin( 0.017453293f * transform.localEulerAngles.y ) ;
		transform.localPosition = v ;

		v = transform.localPosition ;
		v.z = -fAutoTurnRadius * Mathf.Cos( 0.017453293f * transform.localEulerAngles.y ) ;
		transform.localPosition = v ;
	}

	//---------------------------

	public void Update ()
	{
		// While GameFlow.bPause is set, neither counter advances and the camera holds still.
		if( GameFlow.bPause == true )
		{
			return ;
		}
		
		switch( nStatus )
		{
			case 1:
				UpdateIntroMove( ) ;
				break ;

			case 2:
				UpdateAutoTurn( ) ;
				break ;
		}
	}

}
