/*
 * Moves the camera with a followed transform, leading it ahead in the direction passed to
 * SetFakePointerX and keeping its x inside a left/right range, and pulses the orthographic size
 * for screen shake. After moving, each Update hands that frame's horizontal travel to the
 * background manager so its layers scroll with the camera.
 */
using UnityEngine;

[System.Serializable]
public class CameraControler : MonoBehaviour {
	public GroundManager groundManager;
	public BackGroundManager backGroundManager;
	
	
	public float lastCameraX;
	
	
	public Camera myCamera;
	public Transform myTF;
	
	//system
	public Transform tfToFollow;
	
	public bool followX = false;
	public bool followY = false;
	public float followOffsetX = 0;
	public float followOffsetY = 0;
	
	public bool notFollowingX = false;
	
	public float cameraWidth;
	
	public float fakePointerX = 0;
	public float fakeFollowerX = 0;
	
	public float damping = 5;
	public float dampingY = 10;
	
	public float SmoothFollowDis = 1;
	
	public float cameraLeftEnd = 0;
	public float cameraRightEnd = 9999;//camera cant more right
	
	public float shakeGrade = 0;
	public float maxShakeGrade;
	public float shakeDir = 1;
	public float shakeDownSpeed = 1;
	
	public float normalCameraSize;
	
	public float foo;
	
	public virtual void Start () {
		normalCameraSize = myCamera.orthographicSize;
		
		cameraWidth = normalCameraSize*1.3f;
		
		Vector3 pos = myTF.position;
		pos.x = tfToFollow.position.x+followOffsetX;
		myTF.position = pos;
		fakeFollowerX = followOffsetX;
		
		// The starting x becomes the left limit tested in Update, so the camera will not move left
		// of where it began.
		if (tfToFollow) cameraLeftEnd = myTF.position.x;
	}
	
	public virtual void Update () {
		if (tfToFollow) {
			//camera keep follow
			if (followX) {
				// fakeFollowerX eases toward the lead offset from SetFakePointerX, so a change of
				// direction slides the camera across rather than snapping it.
				fakeFollowerX=Mathf.Lerp(fakeFollowerX, fakePointerX, Time.deltaTime*damping);
				
				foo=tfToFollow.position.x + fakeFollowerX;
				
				if (!(foo < cameraLeftEnd || foo > cameraRightEnd)) {
					Vector3 pos = myTF.position;
					pos.x = foo;
					myTF.position = pos;
				}
				else
					notFollowingX = true;
			}
			
			if (followY) {
				Vector3 pos = myTF.position;
				pos.y=Mathf.Lerp(myTF.position.y, tfToFollow.position.y+followOffsetY, Time.deltaTime*dampingY);
				myTF.position = pos;
			}
		}
		
		if (Time.timeScale == 1) {//not while paused
			if (shakeGrade > 0) {
				// Size alternates above and below normal each frame while shakeGrade shrinks; e.g.
				// grade 0.1 with shakeDownSpeed 0.04 gives 1.1x, 0.94x, 1.02x, then the grade is
				// negative and the next branch restores normal size.
				myCamera.orthographicSize = normalCameraSize*(1+shakeDir*shakeGrade);
				
				shakeDir *= -1;
				
				shakeGrade-=shakeDownSpeed*Time.timeScale;
			}
			else if (shakeGrade<0) {
				shakeGrade=0;
				shakeDir = 1;
				myCamera.orthographicSize = normalCameraSize;
			}
		} else {
			myCamera.orthographicSize = normalCameraSize;
		}
		
		// Per-frame x travel; lastCameraX is updated afterwards so the next frame measures from
		// here.
		foo=myTF.position.x-lastCameraX;
		backGroundManager.bGRolling(foo);
		backGroundManager.smallBuildingRollong(foo);
		
		lastCameraX=myTF.position.x;
	}
	
	public virtual void SetFakePointerX(Vector3 dir) {//set by player
		fakePointerX=SmoothFollowDis*dir.normalized.x;
	}
}
