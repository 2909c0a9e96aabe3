/*
 * Drives the main menu from touches, or from the mouse on desktop, where Update turns button state
 * into touch phases. Each touch or mouse event sets touchpoint and touchphase and then calls
 * dealcontrol, which reads those fields, so they must be set first. A tap on a button loads the
 * level-select or option scene, or opens the credit page; while the credit page is open, the next
 * tap only closes it. The isin* helpers hit-test touchpoint against screen rectangles.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class MenuManager : MonoBehaviour {

	public	static int controlphase;
	public	  bool notonmob;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase	touchphase;
	public int	lasttouchcount = 0;
	public bool	didntmove = false;
	public bool	lasttouchongui = false;
	public int	touchphasetoint ;
	
	public GUITexture	butStart;
	public GUITexture	butOption;
	public GUITexture	butCredit;
	public GUITexture	butLeader;
	public GUITexture	butAchv;
	public GUITexture	butFB;
	public GUITexture	butTwitter;
	public GUITexture	butMail;
	
	public GameObject	pageCredit;
	
	public bool	creditOn;
	
	public int	i;
	public float	foo;
	public Rect	temprect;
	

	public virtual void Start () {
		
		controlphase=0;		//在first choice页面
		
		//如果不是手机平台,标志位改成0
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android){
			notonmob=false;		//not on mobile
		}
		else {
			notonmob=true;
		}
	}

	public virtual void Update () {
		
		//在pc的时候.要调试
		if (notonmob) {
			//取得鼠标位置
			touchpoint=Input.mousePosition;
			// Canceled marks a frame with no mouse activity, and such a frame skips dealcontrol.
			touchphase=TouchPhase.Canceled;
			if (Input.GetMouseButton(0)) {
				if (touchpoint==lasttouchpoint) {
					touchphase=TouchPhase.Stationary;
				}
				else {
					touchphase=TouchPhase.Moved;
				}
			}
			// These checks come after the held-button check, so a press or release frame reports
			// Began or Ended rather than Moved or Stationary.
			if (Input.GetMouseButtonDown(0)) {
				touchphase=TouchPhase.Began;
			}
			if (Input.GetMouseButtonUp(0)) {
				touchphase=TouchPhase.Ended;
			}
			if (touchphase!=TouchPhase.Canceled) {
				dealcontrol();
				
			}	
			
			
			// Saved after dispatch so the next frame can tell Stationary from Moved.
			lasttouchpoint=touchpoint;
		}
		else if (Input.touchCount>0) {
			//取得触摸信息,然后分析和处理
			for(i=0;i<Input.touches.Length;i++){
				//得到触摸位置
				touchpoint=Input.touches[i].position;			
				//得到触摸状态
				touchphase=Input.touches[i].phase;
				//开始处理
				dealcontrol();
			}
		}
	
	}
	public virtual  void dealcontrol ()
	{
		// Maps phases to 1 for began, 2 for moved or held, 3 for ended and 0 for anything else;
		// only 1 triggers actions below.
		touchphasetoint=0;
		if (touchphase==TouchPhase.Began) {
			touchphasetoint=1;
		}
		else if(touchphase==TouchPhase.Moved || touchphase==TouchPhase.Stationary){
			touchphasetoint=2;
		}
		else if(touchphase==TouchPhase.Ended){
			touchphasetoint=3;
		}
		

		//判断credit页面是否开启
		if (creditOn) {
					// Any new tap anywhere closes the credit page, and buttons under it are
					// ignored for that tap.
					if (touchphasetoint==1) {
						creditOn=false;
						pageCredit.active=false;
					}
		}
		//如果不在creditpage,那么按钮仍然可以工作
		else {
					if (touchphasetoint==1) {
						if (isingui(butStart)) {
							Application.LoadLevel("levelselect");
							
							GlobalData.Play2DSound(0);
							//进入选关
						}
						else if (isingui(butOption)) {
							Application.LoadLevel("option");
							GlobalData.Play2DSound(0);
						}
						else if (isingui(butCredit)) {
									creditOn=true;
									pageCredit.active=true;
						}
					}
		}
	}
	public virtual 	 bool isingui (GUIElement guitransform) {
		temprect =guitransform.GetScreenRect();
		if (temprect.Contains(touchpoint)) {
			return true;
		}
		else {
			return false;
		}
	}
	public virtual 	 bool isinguirect (Rect guirect) {
		if (guirect.Contains(touchpoint)) {
			return true;
		}
		else {
			return false;
		}
	}
	public virtual 	 Vector3 isinguiwithpos (GUIElement guitransform) {
		temprect =guitransform.GetScreenRect();
		if (temprect.Contains(touchpoint)) {
			// Returns the offset from the touch to the rect center. For a rect at x 100 with width
			// 50 and a touch at x 120, x is 125 minus 120, which is 5. Both a miss and a touch
			// exactly at the center give zero.
			return new Vector3(temprect.x+temprect.width/2-touchpoint.x,temprect.y+temprect.height/2-touchpoint.y,0);
		}
		else {
			return Vector3.zero;
		}
	}
	public virtual 	 Vector3 isinguirectwithpos (Rect guirect) {
		if (guirect.Contains(touchpoint)) {
			return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
		}
		else {
			return Vector3.zero;
		}
	}
	public virtual 	 Vector3 inguipos (Rect guirect) {
			return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
	}

	public virtual void Main() {
	}// function Main() class MenuManager extends MonoBehaviour
}// class MenuManager extends MonoBehaviour
