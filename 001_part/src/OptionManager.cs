/*
 * Runs the options screen. Input is read from touches, or from the mouse on desktop, the same way
 * as in the main menu, and each tap goes to dealcontrol. Taps toggle sound, music or language, or
 * leave to the menu scene. refleshBut swaps button textures to match GlobalData, and OnDestroy
 * writes the settings to PlayerPrefs, so changes persist when the scene unloads.
 */
using UnityEngine;
using Boo.Lang;


[System.Serializable]
public class OptionManager : MonoBehaviour {

	public  static int controlphase;
	public  bool notonmob;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase	touchphase;
	public int	lasttouchcount = 0;
	public bool	didntmove = false;
	public bool	lasttouchongui = false;
	public int	touchphasetoint ;
	public GUITexture	butLanguage;
	public GUITexture	butSound;
	public GUITexture	butMusic;
	public GUITexture butexit;

	public Texture[]	picLanguage;
	public Texture[]	picDisable;
	public Texture[]	picEnable;

	public int	i;
	public float	foo;
	public Rect	temprect;

	public virtual void Start() {
		
		controlphase=0;		//在first choice页面
		
		//如果不是手机平台,标志位改成0
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android){
			notonmob=false;		//not on mobile
		}
		else {
			notonmob=true;
		}
		
		refleshBut();
		
	}

	public virtual void Update() {
		//在pc的时候.要调试
		if (notonmob) {
			//取得鼠标位置
			touchpoint=Input.mousePosition;
			// Canceled stands for no mouse input this frame; a later press or release check
			// overrides a Moved or Stationary result.
			touchphase=TouchPhase.Canceled;
			if (Input.GetMouseButton(0)) {
				if (touchpoint==lasttouchpoint) {
					touchphase=TouchPhase.Stationary;
				}
				else {
					touchphase=TouchPhase.Moved;
				}
			}
			if (Input.GetMouseButtonDown(0)) {
				touchphase=TouchPhase.Began;
			}
			if (Input.GetMouseButtonUp(0)) {
				touchphase=TouchPhase.Ended;
			}
			if (touchphase!=TouchPhase.Canceled) {
				dealcontrol();
				
			}	
			
			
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

	/// <summary>
	/// Booleans are stored as 1 or 0 and the language as its index.
	/// </summary>
	public  virtual void OnDestroy() {
		if (GlobalData.enableSound) {
			PlayerPrefs.SetInt("enableSound",1);
		}
		else {
			PlayerPrefs.SetInt("enableSound",0);
		}
		if (GlobalData.enableMusic) {
			PlayerPrefs.SetInt("enableMusic",1);
		}
		else {
			PlayerPrefs.SetInt("enableMusic",0);
		}
		
		PlayerPrefs.SetInt("langType",GlobalData.langType);
	}

	/// <summary>
	/// Only a Began phase (code 1) acts; the phase code is derived from touchphase, set by Update
	/// just before the call.
	/// </summary>
	public virtual void dealcontrol() {
		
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

		if (touchphasetoint==1) {
			if (isingui(butSound)) {
				GlobalData.enableSound=!GlobalData.enableSound;
				refleshBut();
				GlobalData.Play2DSound(0);
			}
			else if (isingui(butMusic)) {
				// Music is switched through GlobalData.EnableMusic rather than by flipping the
				// flag directly like sound.
				if (GlobalData.enableMusic) {
					GlobalData.EnableMusic(false);
				}
				else {
					GlobalData.EnableMusic(true);
				}
				refleshBut();
				GlobalData.Play2DSound(0);
			}
			else if (isingui(butLanguage)) {
				// Any nonzero language goes back to 0, and 0 goes to 1.
				if (GlobalData.langType!=0) {
					GlobalData.langType=0;
				}
				else {
					GlobalData.langType=1;
				}
				
				// Reloads the current scene so every text and texture is rebuilt in the new
				// language; unloading this object also runs OnDestroy and saves langType.
				Application.LoadLevel(Application.loadedLevel);
				GlobalData.Play2DSound(0);
			}
			else if (isingui(butexit)) {
				Application.LoadLevel("menu");
				GlobalData.Play2DSound(0);
			}
		}
	}
	/// <summary>
	/// Indexes the texture arrays by langType, so each array needs an entry for every language
	/// value in use.
	/// </summary>
	public virtual void refleshBut() {
		
		if (GlobalData.enableSound) {
			butSound.texture=picEnable[GlobalData.langType];
		}
		else {
			butSound.texture=picDisable[GlobalData.langType];
		}
		
		if (GlobalData.enableMusic) {
			butMusic.texture=picEnable[GlobalData.langType];
		}
		else {
			butMusic.texture=picDisable[GlobalData.langType];
		}
		
		butLanguage.texture=picLanguage[GlobalData.langType];
		
	}
	public virtual  bool isingui (GUIElement guitransform) {
		temprect =guitransform.GetScreenRect();
		if (temprect.Contains(touchpoint)) {
			return true;
		}
		else {
			return false;
		}
	}
	public virtual  bool isinguirect (Rect guirect) {
		if (guirect.Contains(touchpoint)) {
			return true;
		}
		else {
			return false;
		}
	}
	/// <summary>
	/// Gives the vector from the touch to the rect center, or zero on a miss.
	/// </summary>
	public virtual  Vector3 isinguiwithpos (GUIElement guitransform) {
		temprect =guitransform.GetScreenRect();
		if (temprect.Contains(touchpoint)) {
			return new Vector3(temprect.x+temprect.width/2-touchpoint.x,temprect.y+temprect.height/2-touchpoint.y,0);
		}
		else {
			return Vector3.zero;
		}
	}
	public virtual  Vector3 isinguirectwithpos (Rect guirect) {
		if (guirect.Contains(touchpoint)) {
			return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
		}
		else {
			return Vector3.zero;
		}
	}
	public virtual  Vector3 inguipos (Rect guirect) {
		return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
	}

	public virtual void Main() {
	}// function Main() class OptionManager extends MonoBehaviour
}// class OptionManager extends MonoBehaviour
