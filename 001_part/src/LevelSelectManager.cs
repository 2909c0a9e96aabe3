/*
 * Drives the level selection screen. Start loads each level's saved occupancy, reports achievement
 * progress, restores the selected level, fills the level panel and grants any pending award.
 * Update turns mouse or touch input into presses for dealcontrol and glides the map toward the
 * selected level. dealcontrol handles presses in priority order: the help pages, the mode panel
 * and the award panel take a press before the level arrows and buttons do. It starts the main game
 * with the chosen level and mode stored in GlobalData, while CheckCurLevelCouldPlay swaps the lock
 * and unlock groups to match the current level.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSelectManager : MonoBehaviour
{
	public LevelDiffData[] levelData;
	/// <summary>
	/// Being static, the selection persists across scene loads within a session.
	/// </summary>
	public static int curLevel;
	public int maxLevel = 9;
	public int curMode;
	public int[] occupyLevel;
	
	public Texture[] diffTexture;
	public GameObject levelUnlockGroup;
	public GameObject levelLockGroup;
	public GameObject modeGroup;
	public GameObject awardGroup;
	public GUIText levelText;
	public GUIText modeText;
	
	public GUITexture levelPlusBut;
	public GUITexture levelMinuBut;
	public GUITexture[] modeBut;
	public GUITexture playBut;
	public GUITextureFadeOut playButSpt;
	public GUITexture toupgradeBut;
	public Transform mapTF;
	
	public Vector2[] mapPos;
	public GUITexture diffGUI;
	public GUIText[] modeInfo;
	public Vector3[] playButPos;
	public GUITexture exitBut;
	public GUIText occupyInfo;
	public GUITexture survBut;
	public GUIText awardText;
	
	public GUITexture helpShower;
	public int helpIndex;
	public Texture[] helpPage1;
	public Texture[] helpPage2;
	
	public GUITexture loadingPage;
	
	public Rect levelPlusRect;
	public Rect levelMinuRect;
	public Rect[] modeRect;
	public Rect playRect;
	public Rect toupgradeRect;
/////////////////////////for iphone	
//ctrler	
	public static int controlphase=0;
	
	public bool notonmob;
	public Vector2 touchpoint;
	public Vector2 lasttouchpoint;
	public TouchPhase touchphase;
	public int lasttouchcount = 0;
	public bool didntmove;
	public bool lasttouchongui = false;
	
	public int touchphasetoint;

/////////////////////////for iphone

	public string[] occupy = new string[]{"■OCCUPY\n", "■占领度\n"};
	
	public string[] modeNameKillBegin = new string[]{"Kill\n", "击毁\n"};
	public string[] modeNameKillEnd = new string[]{" robots.", " 台机器人"};
	
	public string[] modeNameTimeBegin = new string[]{"Survive for\n", "生存\n"};
	public string[] modeNameTimeEnd = new string[]{" seconds.", " 秒"};
	
	public string[] modeNameRunBegin = new string[]{"Advance\n", "前进\n"};
	public string[] modeNameRunEnd = new string[]{" meters.", " 米"};
	
	public int i;
	public int j;
	
	public virtual void Start (){
		controlphase=0;
		
		
		if(Application.platform == RuntimePlatform.IPhonePlayer||Application.platform == RuntimePlatform.Android){
			notonmob=false;
		}
		else{
			notonmob=true;
		}
		
		
		j=0;
		
		// There is one slot per level from 0 to maxLevel. levelData, diffTexture and mapPos are
		// indexed by the same level numbers and need at least as many entries.
		occupyLevel=new int[(maxLevel+1)];
		for(i=0;i < occupyLevel.Length;i++){
			occupyLevel[i]=PlayerPrefs.GetInt("occupyLevel"+i);	
			
			// Values are clamped to 100, and j counts the fully occupied levels.
			if(occupyLevel[i]>=100){
				occupyLevel[i]=100;
				j+=1;
			}
		}
		
		if(j!=0){
			// Progress uses integer division against 1, 5 and 10 levels, so a j of 3 reports 300,
			// 60 and 30.
			GameCenterManager.ReportAchivement("aibuster_stage_0",(100*j)/1);
			GameCenterManager.ReportAchivement("aibuster_stage_1",(100*j)/5);
			GameCenterManager.ReportAchivement("aibuster_stage_2",(100*j)/10);
		}
			
		// The survival button stays hidden until level 4 is fully occupied.
		if(occupyLevel[4]<100)
			survBut.gameObject.active=false;
		
		// Button rects are taken once here and reused by every press test that goes through
		// isinguirect.
		levelPlusRect=levelPlusBut.GetScreenRect();
		levelMinuRect=levelMinuBut.GetScreenRect();
		
		modeRect=new Rect[modeBut.Length];
		for(i=0;i < modeBut.Length;i++){
			modeRect[i]=modeBut[i].GetScreenRect();
		}
		
		playRect=playBut.GetScreenRect();
		toupgradeRect=toupgradeBut.GetScreenRect();
		
		
		levelText.text="Level : "+curLevel;
		modeText.text="Mode : "+curMode;
		// A curLevel of 0, the static default, is replaced by the saved LastLevel, which reads 0
		// if never saved. The map's z is forced to -10 after each move.
		if(curLevel==0)
			curLevel=PlayerPrefs.GetInt("LastLevel");
		mapTF.position=mapPos[curLevel];
		Vector3 mapPosition=mapTF.position;
		mapPosition.z=-10;
		mapTF.position=mapPosition;
		levelText.text=levelData[curLevel].levelName[GlobalData.langType];
		diffGUI.texture=diffTexture[curLevel];
		
		modeInfo[0].text=modeNameKillBegin[GlobalData.langType]+levelData[curLevel].killModeTotal
			+modeNameKillEnd[GlobalData.langType];
		
		modeInfo[1].text=modeNameRunBegin[GlobalData.langType]+levelData[curLevel].runModeTotal
			+modeNameRunEnd[GlobalData.langType];
		
		
		modeInfo[2].text=modeNameTimeBegin[GlobalData.langType]+levelData[curLevel].survModeTotal
			+modeNameTimeEnd[GlobalData.langType];
		
		occupyInfo.text=occupy[GlobalData.langType]+ occupyLevel[curLevel]+"%";
		
		CheckCurLevelCouldPlay();
		// A pending area award is consumed once: the flag is cleared, the award text is shown, its
		// gems are added and its weapon is marked as owned.
		if(PlayerPrefs.GetInt("lastGameTaveoverAnArea")!=0){
			PlayerPrefs.SetInt("lastGameTaveoverAnArea",0);
			awardGroup.SetActiveRecursively(true);
			i=PlayerPrefs.GetInt("lastGameTaveoverAreaNum");
			awardText.text=levelData[i].awardName[GlobalData.langType];
			PlayerPrefs.SetInt("gem",PlayerPrefs.GetInt("gem")+levelData[i].awardGem);
			
			PlayerPrefs.SetInt("gunHave"+levelData[i].awardWeapon,1);
		}
		else{
			awardGroup.SetActiveRecursively(false);	
		}
		
		
		// The help overlay opens on page 1 only while this key is still 0.
		if(PlayerPrefs.GetInt("RetardLookLevelTut")==0){
			PlayerPrefs.SetInt("RetardLookLevelTut",1);
			helpShower.enabled=true;
			helpShower.texture=helpPage1[GlobalData.langType];
		}
		
	}
	
	
	public virtual void Update (){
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
				for(int touch=0; touch<Input.touches.Length;touch++){
					touchpoint=Input.touches[touch].position;
					touchphase=Input.touches[touch].phase;
					
					dealcontrol();
				}
			}
		}
		
		
		
		
		// Vector2.Lerp drops z, so z is set back to -10 afterward. A t of deltaTime*10, for
		// example 0.2 at 0.02 s, closes 20% of the remaining distance each frame.
		mapTF.position=Vector2.Lerp(mapTF.position,mapPos[curLevel],Time.deltaTime*10);
		
		Vector3 mapPosition=mapTF.position;
		mapPosition.z=-10;
		mapTF.position=mapPosition;
		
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
		
		
		// Only presses act, and the first matching branch consumes the press.
		if(touchphasetoint == 1){//down
			if(helpShower.enabled){
				// The first press shows page 2, and the next press hides the overlay.
				if(helpIndex==0){
					helpShower.texture=helpPage2[GlobalData.langType];
					helpIndex=1;
				}
				else{
					helpShower.enabled=false;			
				}
			}
			else if(modeGroup.active){
				for(i=0;i < modeRect.Length;i++){
					// A mode button counts only if its object is active. The chosen level and mode
					// go to GlobalData for the main game scene, and the statements after LoadLevel
					// still run before the return.
					if(isinguirect(modeRect[i]) && modeBut[i].gameObject.active){
						loadingPage.enabled=true;
						curMode=i;
						modeText.text="Mode : "+curMode;
						GlobalData.curLevel=curLevel;
						GlobalData.curMode=curMode;
						GlobalData.levelTextureType=levelData[curLevel].levelTextureType;
						PlayerPrefs.SetInt("LastLevel",curLevel);
						
						Application.LoadLevel("maingame");
						if (SoundManager.fuckMe)
							SoundManager.fuckMe.StopMusic();
						GlobalData.Play2DSound(0);
						return;	
						
					}
				}
				// A press that misses every active mode button closes the mode panel.
				modeGroup.SetActiveRecursively(false);
				
			}
			else if(awardGroup.active){
				awardGroup.SetActiveRecursively(false);	
			}
			else if(isinguirect(levelPlusRect)){
				// The arrows wrap: with maxLevel 9, plus from 9 gives 0 and minus from 0 gives 9.
				// The panel text is then rebuilt for the new level.
				curLevel++;
				if(curLevel>maxLevel)
					curLevel=0;
				
				levelText.text=levelData[curLevel].levelName[GlobalData.langType];
				diffGUI.texture=diffTexture[curLevel];
				
				modeInfo[0].text=modeNameKillBegin[GlobalData.langType]+levelData[curLevel].killModeTotal
					+modeNameKillEnd[GlobalData.langType];
				
				modeInfo[1].text=modeNameRunBegin[GlobalData.langType]+levelData[curLevel].runModeTotal
					+modeNameRunEnd[GlobalData.langType];
						
				
				modeInfo[2].text=modeNameTimeBegin[GlobalData.langType]+ levelData[curLevel].survModeTotal
					+modeNameTimeEnd[GlobalData.langType];
				
				occupyInfo.text=occupy[GlobalData.langType]+ occupyLevel[curLevel]+"%";
				
				CheckCurLevelCouldPlay();
				GlobalData.Play2DSound(0);
			}
			else if(isinguirect(levelMinuRect)){
				curLevel--;
				if(curLevel<0)
					curLevel=maxLevel;
				
				levelText.text=levelData[curLevel].levelName[GlobalData.langType];
				diffGUI.texture=diffTexture[curLevel];
				
				modeInfo[0].text=modeNameKillBegin[GlobalData.langType]+ levelData[curLevel].killModeTotal
					+modeNameKillEnd[GlobalData.langType];
				
				modeInfo[1].text=modeNameRunBegin[GlobalData.langType]+levelData[curLevel].runModeTotal
					+modeNameRunEnd[GlobalData.langType];
						
				
				modeInfo[2].text=modeNameTimeBegin[GlobalData.langType]+ levelData[curLevel].survModeTotal
					+modeNameTimeEnd[GlobalData.langType];
				
				occupyInfo.text=occupy[GlobalData.langType]+occupyLevel[curLevel]+"%";
				
				CheckCurLevelCouldPlay();
				GlobalData.Play2DSound(0);
			}
			else if(isingui(playBut) && playBut.gameObject.active){
				modeGroup.SetActiveRecursively(true);
				GlobalData.Play2DSound(0);
			}
			else if(isinguirect(toupgradeRect)){
				Application.LoadLevel("upgrade");
				GlobalData.Play2DSound(0);
			}
			else if(isingui(exitBut)){
				Application.LoadLevel("menu");
				GlobalData.Play2DSound(0);
			}else if(isingui(survBut)&&survBut.gameObject.active){
				// Survival uses the fixed level 10 and mode 99 with a random texture type from 0
				// to 2, since the int Range excludes 3.
				loadingPage.enabled=true;
				GlobalData.curLevel=10;
				GlobalData.curMode=99;
				GlobalData.levelTextureType=UnityEngine.Random.Range(0,3);
				Application.LoadLevel("maingame");
				GlobalData.Play2DSound(0);
				if (SoundManager.fuckMe)
					SoundManager.fuckMe.StopMusic();
			}
			
		}
	}//END OF dealcontrol
	
	
	public bool tempbol;
	public Rect temprect;
	
	public virtual void CheckCurLevelCouldPlay(){
		// Level 0 is always playable, and any other level unlocks once the level before it reaches
		// 100 occupancy; for example, level 3 needs occupyLevel[2] at 100.
		if(curLevel==0)
			tempbol=true;
		else if(occupyLevel[curLevel-1]>=100)
			tempbol=true;
		else
			tempbol=false;
		
		if(tempbol){
			// Unlocking also closes the mode panel, so a newly shown level starts with it shut.
			levelUnlockGroup.SetActiveRecursively(true);
			levelLockGroup.SetActiveRecursively(false);
			modeGroup.SetActiveRecursively(false);
		}
		else//LOCK
		{
			levelUnlockGroup.SetActiveRecursively(false);
			levelLockGroup.SetActiveRecursively(true);
		}
	}//END OF CheckCurLevelCouldPlay
	
	
	public virtual bool isingui(GUIElement guitransform){
		temprect=guitransform.GetScreenRect();
		return temprect.Contains(touchpoint);
	}
    
	public virtual bool isinguirect(Rect guirect){
		return guirect.Contains(touchpoint);
	}
	
	/// <summary>
	/// Gives the zero vector when the touch is outside the element, otherwise the offset from the
	/// touch to the rect centre, so a touch at the exact centre also gives zero.
	/// </summary>
	public virtual Vector3 isinguiwithpos(GUIElement guitransform){
		temprect=guitransform.GetScreenRect();
		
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
