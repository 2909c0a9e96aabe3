using System;
using UnityEngine;

/// <summary>
/// Holds the sound and music sources and gates playback on the sound and music flags in GlobalData.
/// Awake registers this instance statically and keeps its object across scene loads.
/// </summary>
[System.Serializable]
public class SoundManager : MonoBehaviour
{
    public static SoundManager fuckMe;
	public AudioSource[] mySounds;
	public AudioSource[] exploSounds;
	public AudioSource[] musics;
	public int curMusic;
	// Use this for initialization
	public virtual void  Awake (){
        fuckMe = this;
		GlobalData.sound2D=this;
		DontDestroyOnLoad(gameObject);
        // A missing preference key defaults to 1, so sound and music start enabled on a first run.
        // Music track 5 starts only when music is enabled.
        if(PlayerPrefs.GetInt("enableSound",1)==1)
			GlobalData.enableSound=true;
		else
			GlobalData.enableSound=false;
		if(PlayerPrefs.GetInt("enableMusic",1)==1)
		{
			GlobalData.enableMusic=true;
			PlayMusic(5);
		}
		else
			GlobalData.enableMusic=false;
	}
	
	/// <summary>
	/// Index 2 plays a random entry of exploSounds, and any other index plays that entry of
	/// mySounds. Nothing plays while GlobalData.enableSound is false.
	/// </summary>
	public  virtual void  Play ( int index  ){
		if(GlobalData.enableSound)
			if(index==2)
				exploSounds[UnityEngine.Random.Range(0,exploSounds.Length)].Play();
			else
				mySounds[index].Play();
	}
	
	public virtual void  PlayMusic (int index  ){
		// Asking for the track already in curMusic does nothing, so repeated calls don't restart
		// it. A value of -1 in curMusic means no track is playing, so nothing is stopped first.
		if(GlobalData.enableMusic && index!=curMusic)
		{
			if(curMusic!=-1)
				musics[curMusic].Stop();
			musics[index].Play();
			curMusic=index;
		}
	}
	
	public virtual void  StopMusic (  ){
		if(curMusic!=-1)
			musics[curMusic].Stop();
		// Resetting to -1 lets the next PlayMusic call start any index, including the one just
		// stopped.
		curMusic=-1;
	}
}


/// <summary>
/// Keeps a static reference to itself once Start runs. Its static reporting and display methods
/// have empty bodies, so calls to them have no effect.
/// </summary>
[System.Serializable]
public class GameCenterManager : MonoBehaviour
{
    public static GameCenterManager fuckme;
    public virtual void Start()
    {
        fuckme = this;

    }
    public static void ShowLeaderBoard()
    {
    }
    public static void ShowAchievements()
    {
    }
    public static void ReportScore(int score, string id)
    {
    }
    public static void ReportAchivement(string name,float rate)
    {
    }
}

/// <summary>
/// Keeps its object across scene loads and starts or stops one background AudioSource on request.
/// </summary>
[System.Serializable]
public class BGMManager : MonoBehaviour
{
	public AudioSource myBGM;
	
	public virtual void  Start (){
		DontDestroyOnLoad(this.gameObject);
	}
	
	public virtual void  EnableMusic ( bool  isenable  ){
		if(isenable)
		myBGM.Play();
		else
		myBGM.Stop();
	
	}
}
/// <summary>
/// Applies the texture chosen by GlobalData.levelTextureType when the level type is marked
/// available, and otherwise hides the whole object.
/// </summary>
[System.Serializable]
public class ChangeTexture : MonoBehaviour{
	public Renderer myRenderer;
	public Texture[] myTexture;
	public bool[] have;
	
	/// <summary>
	/// These defaults give three texture slots, all marked available. levelTextureType must be a
	/// valid index into both have and myTexture.
	/// </summary>
	public ChangeTexture (){
		myTexture= new Texture[3];
		have = new bool[]{true,true,true};
	}
	
	public virtual void  Start (){
		if(have[GlobalData.levelTextureType])
		{
			myRenderer.material.mainTexture=myTexture[GlobalData.levelTextureType];
			// Only this component is removed, because its work is done after one texture swap. The
			// renderer and its object stay.
			Destroy(this);
		}
		else
			gameObject.SetActiveRecursively(false);
	
	}
}
[System.Serializable]
public class DontDelete : MonoBehaviour{
	
	public virtual void  Start (){
		DontDestroyOnLoad(gameObject);
	}
}
/// <summary>
/// FadeOut makes the texture fully transparent, and Update then raises its alpha until it reaches
/// half opacity.
/// </summary>
[System.Serializable]
public class GUITextureFadeOut : MonoBehaviour{
	public GUITexture myTexture;
	public float fadeOutSpeed;
	
	public GUITextureFadeOut (){
		fadeOutSpeed=1;
	}
	
	public virtual void  Update (){
		float targetAlpha;
		// Stopping at 0.5 caps the visible alpha. The final step can overshoot 0.5 by up to one
		// frame's increment.
		if(myTexture.color.a>=0.5f)
			return;
		// Alpha rises by fadeOutSpeed per second. At the default speed of 1, going from 0 to 0.5
		// takes about half a second.
		targetAlpha = myTexture.color.a + Time.deltaTime*fadeOutSpeed;
		Color oldColor = myTexture.color;
		oldColor.a = targetAlpha;
		myTexture.color = oldColor;
	}
	
	public virtual void  FadeOut (  ){
		gameObject.active=true;
		float targetAlpha=0;
		Color oldColor = myTexture.color;
		oldColor.a = targetAlpha;
		myTexture.color = oldColor;
	}
}
/// <summary>
/// Static settings and level state shared across scenes. sound2D is the SoundManager that registers
/// itself in its Awake, and Play2DSound and EnableMusic route through it.
/// </summary>
[System.Serializable]
public class GlobalData : MonoBehaviour{
	//Favorite Setting
	public static bool enableSound;
	public static bool enableMusic;
	public static BGMManager bgmManager;	
	public static int controlType; //0: Simple 1:Pro
	public static bool playerFacingLeft;
	//Randmom Level
	public static bool isRandomLevel; //Use in random mode, randomly generate level
	public static int randomEnemyArrayIndex;
	public static float enemyHPModifer;
	public static float enemyAttackModifer;
	public static float enemySpeedModifer;
	//Level Info
	public static bool randomGround; //Random generate ground or not
	public static int langType;
	public static int DefaultLang;
	public static int curLevel;
	public static int curMode;
	public static int levelTextureType;
	public static SoundManager sound2D;
	
	// Sharing
	public static bool alreadyAskForReview;
	public static bool fbfucked;
	
	public static int textureType;
	
	public static float foo;
	
	
	// Use this for initialization
	public virtual void  Start (){
		ResetData();
	
	}
	
	public static void  ResetGunData (  ){
	}
	
	public static void  ResetData (  ){
		DefaultLang=0;
		// DefaultLang is set first so that it serves as the fallback when no saved language
		// exists.
		langType=PlayerPrefs.GetInt("langType",DefaultLang);
		controlType=PlayerPrefs.GetInt("controlType",0);
	}
	
	public static void  EnableMusic ( bool  isenable  ){
		if(isenable)
		{
			// The flag must be set before PlayMusic, because PlayMusic checks enableMusic and
			// would otherwise do nothing.
			enableMusic=true;
			sound2D.PlayMusic(5);
		}
		else
		{
			enableMusic=false;
			sound2D.StopMusic();
		}
	
	}
	
	public static void  Play2DSound (int index  ){
		// The Unity object test skips playback when no SoundManager has registered yet or when it
		// has been destroyed.
		if(sound2D)
		sound2D.Play(index);
	}
}
/// <summary>
/// Applies the font, material, scale and optional text for the current language to a GUIText, then
/// tints its material.
/// </summary>
[System.Serializable]
public class TextControler: MonoBehaviour{
	public Transform myTF;
	public GUIText myText;
	public Color color;
	
	public bool haveMutilLang;
	public bool useSingleText;
	public bool justChangeTheStupidText;
	public Font[] fonts;
	public Material[] fontsMat;
	public Vector3[] fontsSize;
	public String[] fontsText;
	
	public virtual void  Start (){
		// Every per-language array used here must have an entry at GlobalData.langType.
		if(haveMutilLang)
		{
			myText.font=fonts[GlobalData.langType];
			myText.material=fontsMat[GlobalData.langType];
			myTF.localScale=fontsSize[GlobalData.langType];
			if(useSingleText)
				myText.text=fontsText[GlobalData.langType];
		}
		myText.material.color=color;
		// This path sets the text from fontsText even when haveMutilLang is false.
		if(justChangeTheStupidText)
			myText.text=fontsText[GlobalData.langType];
	}
}
/// <summary>
/// Swaps a GUITexture between its normal and pressed images. The pressed image lasts for a
/// countdown of frames.
/// </summary>
[System.Serializable]
public class TextureControler : MonoBehaviour{
	public GUITexture myTexture;
	public bool haveMutilLang;
	//0->En 1->Sc 2->Tc
	public int langIndex;
	public Texture[] unPushedTexture;
	public Texture[] pushedTexture;

	public int bePushedInfo;
	
	public virtual void  Start (){
		myTexture=this.guiTexture;
		if(haveMutilLang)
			langIndex=GlobalData.langType;
		else
		{
			langIndex=GlobalData.DefaultLang;
			// When the language arrays are too short for langIndex, they are replaced with arrays
			// sized langIndex+1, filled from the current texture. With DefaultLang 0, as ResetData
			// sets it, slot 0 of both arrays receives that texture.
			if(unPushedTexture.Length<=langIndex)
			{
				unPushedTexture=new Texture[langIndex+1];
				pushedTexture=new Texture[langIndex+1];
				unPushedTexture[langIndex]=myTexture.texture;
				pushedTexture[0]=myTexture.texture;
			}
		}
		myTexture.texture=unPushedTexture[langIndex];
	}

	public   virtual void  Update (  ){
		// Counts down one step per frame and restores the unpressed image when the count reaches
		// 0. Pressing again while lit only refreshes the count.
		if(bePushedInfo>0)
		{
			bePushedInfo--;
			if(bePushedInfo<=0)
				myTexture.texture=unPushedTexture[langIndex];
		}
	}
	public virtual void  BePushed (  ){
		if(bePushedInfo<=0)
			myTexture.texture=pushedTexture[langIndex];
		bePushedInfo=2;
	}
	public virtual void  BePushed ( int lightTime  ){
		if(bePushedInfo<=0)
			myTexture.texture=pushedTexture[langIndex];
		bePushedInfo=lightTime;
	}
}
/// <summary>
/// Places each icon along a shared scroll animation according to how far the static scroll position
/// IAPManager.iconpos is from this icon's index.
/// </summary>
[System.Serializable]
public class IAPIcon : MonoBehaviour{
	public AnimationState myAnimState;
	public int myindex;
	public static float foo;
	
	public virtual void  Start (){
		// The animation speed is set to 0 so that the clip never advances on its own. Update sets
		// its time directly instead.
		myAnimState=animation["IapIconScroll"];
		myAnimState.speed=0;
	}

	public virtual void  Update (  ){
		// For example, with iconpos 2 and myindex 1, the value is 1/5+0.5 = 0.7, so the clip sits
		// at 70% of its length. Icons whose index is 2.5 or more away from iconpos reach the
		// clamp.
		foo=IAPManager.iconpos-myindex;
		foo/=5;
		foo+=0.5f;
		if(foo<0.01f)
			foo=0.01f;
		else if(foo>0.99f)
			foo=0.99f;
		myAnimState.time=myAnimState.length*foo;
	}
}
/// <summary>
/// Runs the purchase screen. Update turns mouse or touch input into a touch phase and calls
/// dealcontrol. Dragging in gunIconZone moves the static iconpos, and the nearest whole page
/// becomes gunIconSelect. Tapping a buy button sends a store request and shows waitGroup, which
/// blocks input until GetIapAnswer hides it. The loop counter i is a field shared by several
/// methods, so a method called inside an i loop must not loop over i itself.
/// </summary>
[System.Serializable]
public class IAPManager : MonoBehaviour{
	//Data
	public int curWeapon;
	public int money;
	public int gem;
	//UI
	public static float iconpos;

	public    float screenHeight;
	public    Vector2 gunIconLastPos;
	public    bool lastFrameInGunIconRect;
	public 	  float gunIconScrollSpeed;
	public 	  float gunIconScrollLength;
	public    int gunIconSelect;
	public    int lastGunIconSelect;
	//IAP
	public 	  int[] packageHave;
	public    Store store;
	
	
	//UI GroupsR
	public 	  GameObject iapButGroup;
	public    GameObject[] iapPageGroup;
	public 	  GameObject waitGroup;
	
	
	public    GUIText moneyText;
	public    GUIText gemText;
	public    GUITexture gunIconZone;
	public    GUITexture quitBut;
	//Iap
	public    GUITexture[] buyCashBut;
	public    GUITexture[] buyGemBut;
	public    GUITexture[] buyPackageBut;
	//Control
	public static int controlphase;
	public    bool notonmob;
	public    Vector2 touchpoint;
	public    Vector2 lasttouchpoint;
	public    TouchPhase touchphase;
	public    int lasttouchcount;
	public    bool didntmove;
	public    bool lasttouchongui;
	public    int touchphasetoint;
	
	//For foreach usage
	public 	 float foo;
	public   int i;
	public 	 Rect temprect;
	public 	 String tempStr;

	public  IAPManager (){
		gunIconScrollSpeed=5;
		gunIconScrollLength=3;
		store=new Store();
	}
	
	public virtual void  Start (){
		controlphase=0;
		// On platforms other than Android and iPhone, the mouse stands in for a single touch.
		if(Application.platform==RuntimePlatform.Android ||  Application.platform==RuntimePlatform.IPhonePlayer) 
			notonmob=false;
		else
			notonmob=true;
		LoadPerf();
		//icon zone
		iapButGroup.SetActiveRecursively(false);
		iapPageGroup[gunIconSelect].SetActiveRecursively(true);
	}

	public virtual void  Update (  ){
		// Each frame, GetIapAnswer is handed to the store's Poll.
		store.Poll(GetIapAnswer);
		if(notonmob)
		{
			touchpoint=Input.mousePosition;
			touchphase=TouchPhase.Canceled;
			// Later checks override earlier ones. A press counts as Began and a release as Ended,
			// whatever the held state was. With no button activity the phase stays Canceled, and
			// dealcontrol is skipped.
			if(Input.GetMouseButton(0))
			{
				if(touchpoint==lasttouchpoint)
					touchphase=TouchPhase.Stationary;
				else
					touchphase=TouchPhase.Moved;
			}
			if(Input.GetMouseButtonDown(0))
			{
				touchphase=TouchPhase.Began;
			}
			if(Input.GetMouseButtonUp(0))
			{
				touchphase=TouchPhase.Ended;
			}
			if(touchphase!=TouchPhase.Canceled)
				dealcontrol();
			lasttouchpoint=touchpoint;
		}
		else
		{
			// Only the first touch is read.
			if(Input.touchCount>0)
			{
				touchpoint=Input.touches[0].position;
				touchphase=Input.touches[0].phase;
				dealcontrol();
			}
		}
		gunIconSelect=(int)Mathf.Round(iconpos);
		if(gunIconSelect!=lastGunIconSelect)
		{
			RefleshGunInfo(gunIconSelect);
			lastGunIconSelect=gunIconSelect;
		}
		// When no drag is active, the scroll position eases toward the nearest page. At 60 fps,
		// each frame closes about 0.12 of the remaining gap.
		if(!lastFrameInGunIconRect)
			iconpos= Mathf.Lerp(iconpos,gunIconSelect,Time.deltaTime*7);
	}

 //-------------Save&Load-----------------//

	public virtual void  LoadPerf (  ){
		// On a first run, the player gets 500 money and 50 gems. Ownership flags are stored per
		// package index as "packageHave0", "packageHave1", and so on, one for each buy package
		// button.
		money=PlayerPrefs.GetInt("money",500);
		gem=PlayerPrefs.GetInt("gem",50);
		packageHave=new int[buyPackageBut.Length];
		for( i=0;i<packageHave.Length;i++)
		{
			packageHave[i]=PlayerPrefs.GetInt("packageHave"+i,0);
		}
		RefleshMoney();
	}

	//---------------Tool----------------//
	public virtual void  RefleshMoney (  ){
		moneyText.text="";
		// Pads with one zero for each power 10^1 to 10^8 that exceeds the value. For example,
		// money 500 gives six zeros, "000000500", and gem 50 gives "0050".
		for(i=8;i>0;i--)
		{
			if(Mathf.Pow(10,i)>money)
				moneyText.text+="0";
		}
		moneyText.text+=money;
		gemText.text="";
		for(i=3;i>0;i--)
		{
			if(Mathf.Pow(10,i)>gem)
				gemText.text+="0";
		}
		gemText.text+=gem;
	}
	public virtual void  SavePerf (  ){
		PlayerPrefs.SetInt("money",money);
		PlayerPrefs.SetInt("gem",gem);
		for(i=0;i<packageHave.Length;i++)
		{
			PlayerPrefs.SetInt("packageHave"+i,packageHave[i]);
		}
		// Money and gems live only in fields until this call, while GetPackage writes the gun keys
		// to PlayerPrefs directly.
		PlayerPrefs.Save();
	}
	
	public virtual void  dealcontrol (  ){
		// Maps the phase to 1 for Began, 2 for Moved or Stationary, 3 for Ended, and 0 for
		// anything else.
		touchphasetoint=0;
		if(touchphase==TouchPhase.Began)
			touchphasetoint=1;
		else if(touchphase==TouchPhase.Moved || touchphase==TouchPhase.Stationary)
			touchphasetoint=2;
		else if(touchphase==TouchPhase.Ended)
			touchphasetoint=3;
		
		if(waitGroup.active)
			return;
		if(isingui(gunIconZone))
		{
			// A drag is applied only when the previous frame was also inside the zone, so the
			// first contact just records a position. For example, moving 100 px up on a 1000 px
			// screen at speed 5 adds 0.5 to iconpos, which is clamped to the range 0 to
			// gunIconScrollLength.
			if(lastFrameInGunIconRect)
			{
				iconpos+= (touchpoint.y-gunIconLastPos.y)/Screen.height*gunIconScrollSpeed;
				if(iconpos>gunIconScrollLength)
					iconpos=gunIconScrollLength;
				else if(iconpos<0)
					iconpos=0;
			}
			gunIconLastPos=touchpoint;
			// A release inside the zone ends the drag, which lets Update snap iconpos to a page.
			if(touchphasetoint!=3)
				lastFrameInGunIconRect=true;
			else 
				lastFrameInGunIconRect=false;
		}
		else
		{
			lastFrameInGunIconRect=false;
			// The quit button reacts in any phase. It saves before loading the "upgrade" scene.
			if(isingui(quitBut))
			{
				SavePerf();
				Application.LoadLevel("upgrade");
				GlobalData.Play2DSound(0);
			}
			else if(touchphasetoint==1)
			{//Buy
				// Purchases fire only on Began. The page currently shown decides which row of
				// buttons is tested. The item name combines a prefix with the button index, for
				// example "iap_gem_1".
				if(gunIconSelect==0)
				{
					for(i=0;i<buyCashBut.Length;i++)
					{
						if(isingui(buyCashBut[i]))
						{
							sendIapMessage("iap_cash_"+i);
							waitGroup.SetActiveRecursively(true);
							return;
						}
					}
				}
				else if(gunIconSelect==1)
				{
					for(i=0;i<buyGemBut.Length;i++)
					{
						if(isingui(buyGemBut[i]))
						{
							sendIapMessage("iap_gem_"+i);
							waitGroup.SetActiveRecursively(true);
							return;
						}
					}
				}
				else if(gunIconSelect==2)
				{
					for(i=0;i<buyPackageBut.Length;i++)
					{
						// Packages with a nonzero ownership flag are not offered again.
						if(isingui(buyPackageBut[i]) && packageHave[i]==0)
						{
							sendIapMessage("iap_package_"+i);
							waitGroup.SetActiveRecursively(true);
							return;
						}
					}
				}
			}
		}
	}


	public virtual void  AddCash (int amount  ){
		money+=amount;
		RefleshMoney();
	}
	
	public virtual void  AddGem (int amount  ){
		gem+=amount;
		RefleshMoney();
	}
	//-----------------Buy Function--------------//
	public virtual void  GetPackage ( int index  ){
		// Package 0 adds cash and gems and marks guns 0 to 9 as owned. Package 1 sets both upgrade
		// levels to 9 for those guns. Package 2 sets their ammo to 999. The cash and gem changes
		// reach storage only when SavePerf runs.
		packageHave[index]=1;
		if(index==0)
		{
			AddCash(298000);
			AddGem(149);
			for(i=0;i<10;i++)
				PlayerPrefs.SetInt("gunHave"+i,1);
		}
		else if(index==1)
		{
			for(i=0;i<10;i++)
			{
				PlayerPrefs.SetInt("gunUpgrade1Level"+i,9);
				PlayerPrefs.SetInt("gunUpgrade2Level"+i,9);
				PlayerPrefs.SetInt("gunHave"+i,1);
			}
		}
		else if(index==2)
		{
			for(i=0;i<10;i++)
				PlayerPrefs.SetInt("gunAmmo"+i,999);
		}
	}
	
	//------------UI Function--------------------//
	public virtual void  RefleshGunInfo ( int index  ){
		iapButGroup.SetActiveRecursively(false);
		iapPageGroup[gunIconSelect].SetActiveRecursively(true);
	}
	
	
	public virtual void  sendIapMessage ( String itemName  ){
		store.Buy(itemName);
	}

	// The store's answer closes the waiting group; an unpaid one grants nothing.
	public virtual void  GetIapAnswer ( String itemName, bool paid  ){
		waitGroup.SetActiveRecursively(false);
	}

	//------------UI Common------------
	public virtual bool isingui(GUIElement guitransform)     {	
		temprect=guitransform.GetScreenRect();// (0,0) is left bottom
		return temprect.Contains(touchpoint);
	}
	
	public virtual bool isinguirect (Rect guirect )     {
	    return guirect.Contains(touchpoint);
	}
	
	/// <summary>
	/// Returns the offset from the touch point to the element's center, or a zero vector when the
	/// touch is outside the element. For example, a rect at (100, 50) sized 40x20, touched at (110,
	/// 55), gives (10, 5).
	/// </summary>
	public virtual Vector3 isinguiwithpos(GUIElement guitransform)     {
		temprect=guitransform.GetScreenRect(); // (0,0) is left bottom
		if(!temprect.Contains(touchpoint))
			return Vector3.zero;
		else
			return new Vector3(temprect.x+temprect.width/2-touchpoint.x,temprect.y+temprect.height/2-touchpoint.y,0);
	}
	
	
	public virtual Vector3 isinguirectwithpos (Rect guirect )     {
	    if(!guirect.Contains(touchpoint))
			return Vector3.zero;
		else
			return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
	}
	
	
	/// <summary>
	/// Same offset as isinguirectwithpos, but without the containment check.
	/// </summary>
	public virtual Vector3 inguipos(Rect guirect)     {
		return new Vector3(guirect.x+guirect.width/2-touchpoint.x,guirect.y+guirect.height/2-touchpoint.y,0);
	}
}
