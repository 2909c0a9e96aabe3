/*
 * Runs the first-launch flow. On the first run it seeds saved upgrades, ammo, currency and
 * starting guns, then shows language selection; on later runs it goes straight to the menu scene.
 * Mouse or touch input is turned into touch phases for dealcontrol, which moves controlPhase from
 * 0 (pick language) to 1 (welcome), and then, on the next press, saves the language and loads the
 * menu.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeScene : MonoBehaviour
{
	public int[] intiAmmo;
	public string thankYouText;
	public bool testonmac;
	
	
	public int controlPhase;
	
	
	/////////////////////////for iphone	
//ctrler	
	public bool notonmob;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase touchphase;
	public int lasttouchcount = 0;
	public bool didntmove;
	public bool lasttouchongui = false;
	
	public int touchphasetoint;
/////////////////////////for iphone

	public GUIElement englishBut;
	public GUIElement chineseBut;
	
	public GameObject langSelectGroup;
	public GameObject welcomeGroup;
	
	public int i;
	public float foo;
	public Rect temprect;
	
	public virtual void Start (){
		controlPhase=0;
		
		
		foo=PlayerPrefs.GetFloat("FirstVision",0);
		// The float key reads 0 until it is set, so only the first launch enters this branch.
		// intiAmmo needs at least 10 entries for the loop.
		if(foo==0){ //first time
			PlayerPrefs.SetFloat("FirstVision",1);
		
			for(i=0;i < 10;i++){
				PlayerPrefs.SetInt("gunUpgrade1Level"+i,0);
				PlayerPrefs.SetInt("gunUpgrade2Level"+i,0);
				
				PlayerPrefs.SetInt("gunAmmo"+i,intiAmmo[i]);
			}
			
			PlayerPrefs.SetInt("money",1000);
			PlayerPrefs.SetInt("gem",10);
			
			PlayerPrefs.SetInt("gunHave0",1);
			PlayerPrefs.SetInt("gunHave1",1);
			PlayerPrefs.SetInt("gunHave2",1);
			
	
			langSelectGroup.SetActiveRecursively(true);
		
		}
		else//no first time
		{
			// Start still runs the platform check below after requesting the menu.
			Application.LoadLevel("menu");
		}
		
		
		if(Application.platform == RuntimePlatform.IPhonePlayer||Application.platform == RuntimePlatform.Android){
			notonmob=false;
		}
		else{
			notonmob=true;
		}
		
		
	}
	
	
	public virtual void Update (){
		// Desktop input emulates a single touch. A held mouse gives Stationary or Moved by
		// comparing with last frame's position, and press and release override that. With no
		// button activity the phase stays Canceled, so dealcontrol is skipped.
		if(notonmob){
			touchpoint=Input.mousePosition;
			touchphase=TouchPhase.Canceled;
			if(Input.GetMouseButton(0)){
				if(touchpoint==lasttouchpoint)
					touchphase=TouchPhase.Stationary;
				else
					touchphase=TouchPhase.Moved;
			}
			if(Input.GetMouseButtonDown(0)){
				touchphase=TouchPhase.Began;
			}
			if(Input.GetMouseButtonUp(0)){
				touchphase=TouchPhase.Ended;
			}
			
			
			if(touchphase != TouchPhase.Canceled)
			{
				dealcontrol();
			}
			lasttouchpoint=touchpoint;
		}
		else
		{
			if(Input.touchCount>0)
			{
				// Each touch is handled in turn, so two presses in one frame can move controlPhase
				// from 0 and then load the menu.
				for(i=0; i<Input.touches.Length;i++){
					touchpoint=Input.touches[i].position;
					touchphase=Input.touches[i].phase;
					
					dealcontrol();
				}
			}
		}
		
		
	}
	
	public virtual void dealcontrol(){
		touchphasetoint=0;
		if(touchphase == TouchPhase.Began){
			touchphasetoint=1;
		}
		else if(touchphase == TouchPhase.Moved ||touchphase == TouchPhase.Stationary){
			touchphasetoint=2;
		}
		else if(touchphase == TouchPhase.Ended){
			touchphasetoint=3;
		}
		
		
		if(controlPhase==0)
		{
			// Only presses act, and a press outside both language buttons does nothing.
			if(touchphasetoint == 1){//down
				if(isingui(englishBut)){
					GlobalData.langType=0;
					controlPhase=1;
					welcomeGroup.SetActiveRecursively(true);
					langSelectGroup.SetActiveRecursively(false);
				}
				else if(isingui(chineseBut)){
					GlobalData.langType=1;
					controlPhase=1;
					welcomeGroup.SetActiveRecursively(true);
					langSelectGroup.SetActiveRecursively(false);
				}
			}
		}
		else if(controlPhase==1)
		{
			if(touchphasetoint==1){
				PlayerPrefs.SetInt("langType",GlobalData.langType);
				Application.LoadLevel("menu");
			}
		}
		
	}//END OF dealcontrol
	
	public virtual bool isingui(GUIElement guitransform){
		temprect=guitransform.GetScreenRect();
		return temprect.Contains(touchpoint);
	}
    
	public virtual bool isinguirect(Rect guirect){
		return guirect.Contains(touchpoint);
	}
	
	public virtual Vector3 isinguiwithpos(GUIElement guitransform){
		temprect=guitransform.GetScreenRect();
		
		// Returns the offset from the touch to the rect centre, or zero when the touch is outside,
		// so a touch exactly at the centre also yields zero.
		if(!temprect.Contains(touchpoint)){
			return new Vector3(0,0,0);
		}
		return new Vector3(temprect.x+temprect.width/2-this.touchpoint.x,temprect.y+temprect.height/2-this.touchpoint.y,0);
	}
	
	public virtual Vector3 isinguirectwithpos(Rect guirect){
		if(!guirect.Contains(touchpoint)){
			return new Vector3(0,0,0);
		}
		
		return new Vector3(guirect.x+guirect.width/2-this.touchpoint.x,guirect.y+guirect.height/2-this.touchpoint.y,0);
	}
	
	public virtual Vector3 inguipos(Rect guirect){
		return new Vector3(guirect.x+guirect.width/2-this.touchpoint.x,guirect.y+guirect.height/2-this.touchpoint.y,0);
	}
}
