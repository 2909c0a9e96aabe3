/*
 * Scrolls a layered background with the camera's horizontal movement. Start clones each renderer's
 * material and spawns a scattered set of small building props. After that, a caller feeds camera
 * movement to bGRolling, which shifts texture offsets, and to smallBuildingRollong, which slides
 * the props and wraps them across a fixed zone. Start must run before either scrolling method,
 * because it fills the material and instance arrays they read.
 */
using System;
using UnityEngine;

[Serializable]
public class BackGroundManager : MonoBehaviour
{
	public Renderer[] bGRenderer;
	public Material[] bGMat;
	public float[] bGRollingSpeed;
	public float[] bGOffset;
	
	
	public float smallBuildingRollingSpeedNormal=0.5f;
	public GameObject[] smallBuildingPerfab;
	public int[] smallBuildingNeedCrate;
	public Transform[] smallBuildingInstance;
	public float[] smallBuildingRollingSpeed;
	public Transform smallBuildingRoot;
	public Vector3 smallBuildingGenZone;
	
	public float bigBuildingRollingSpeedNormal=0.3f;
	public GameObject[] bigBuildingPerfab;
	public int[] bigBuildingNeedCrate;
	public Transform[] bigBuildingInstance;
	public float[] bigBuildingRollingSpeed;
	public Transform bigBuildingRoot;
	public Vector3 bigBuildingGenZone;
	
	public int i;
	public float foo;
	public GameObject tempGO;
	public Transform tempTF;
    
	public virtual void Start (){
		
		// Reading .material gives each renderer its own material instance, so offset changes
		// affect only that renderer. bGRenderer needs at least as many entries as bGMat.
		for(i=0;i < bGMat.Length;i++)
			bGMat[i]=bGRenderer[i].material;
		
		
		smallBuildingInstance=new Transform[smallBuildingNeedCrate.Length];
		smallBuildingRollingSpeed=new float[smallBuildingNeedCrate.Length];
		creatAllSmallBuilding();
		
	}
	
	
	public virtual void bGRolling ( float cameraMovex  ){
		
		for(i=0;i < bGMat.Length;i++)
		{
			bGOffset[i]=bGOffset[i]+bGRollingSpeed[i]*cameraMovex*Time.deltaTime;
			// A single step of wrapping keeps the offset near [-1, 1]: an offset of 0.95 plus
			// 0.2*5*0.1 = 0.1 gives 1.05, which is stored as 0.05.
			if(bGOffset[i]>1)
				bGOffset[i]=bGOffset[i]-1;
			else if(bGOffset[i]< -1)
				bGOffset[i]=bGOffset[i]+1;
			
			
			float offsetX=bGOffset[i];
			Vector2 textureOffset=bGMat[i].mainTextureOffset;
			textureOffset.x=offsetX;
			bGMat[i].mainTextureOffset=textureOffset;
		}
		
	}
	
	
	
	public virtual void smallBuildingRollong ( float cameraMovex  ){
		for(i=0;i < smallBuildingInstance.Length;i++)
		{
			foo=smallBuildingInstance[i].localPosition.x;
			// Wrapping is tested on local x, but movement uses world x. A wrapped prop lands 0.01
			// inside the opposite edge so it is not wrapped straight back, and it skips moving
			// that frame; for example, a zone x of 10 sends 10.2 to -9.99.
			if(foo>smallBuildingGenZone.x)
			{
				Vector3 wrapPos=smallBuildingInstance[i].localPosition;
				wrapPos.x=-smallBuildingGenZone.x+0.01f;
				smallBuildingInstance[i].localPosition=wrapPos;
			}
			else if(foo< -smallBuildingGenZone.x)
			{
				Vector3 wrapPos=smallBuildingInstance[i].localPosition;
				wrapPos.x=smallBuildingGenZone.x-0.01f;
				smallBuildingInstance[i].localPosition=wrapPos;
			}
			else
			{
				float posX=smallBuildingInstance[i].position.x;
				posX=posX-smallBuildingRollingSpeed[i]*cameraMovex;
				
				Vector3 movePos=smallBuildingInstance[i].position;
				movePos.x=posX;
				smallBuildingInstance[i].position=movePos;
			}
		}
	}
	
	
	
	
	public virtual void creatAllSmallBuilding (){
		for(i=0;i < smallBuildingNeedCrate.Length;i++){
			tempGO=(GameObject)Instantiate(smallBuildingPerfab[smallBuildingNeedCrate[i]]);
			tempTF=tempGO.transform;
			
			smallBuildingInstance[i]=tempTF;
			tempTF.position=smallBuildingRoot.position;
			tempTF.parent=smallBuildingRoot;
			
			
			float posX=tempTF.position.x+UnityEngine.Random.Range(-smallBuildingGenZone.x,smallBuildingGenZone.x);
			Vector3 temp_2=tempTF.position;
			temp_2.x=posX;
			tempTF.position=temp_2;
			
			// foo keeps the z jitter so that the speed and scale below depend on it. With a normal
			// speed of 0.5, foo 0.5 gives speed 0.25 and scale times 1.05, while foo -0.5 gives
			// 0.75 and 1.35.
			foo=UnityEngine.Random.Range(-smallBuildingGenZone.z,smallBuildingGenZone.z);
			float posZ=tempTF.position.z+foo;
			Vector3 temp_3=tempTF.position;
			temp_3.z=posZ;
			tempTF.position=temp_3;
			
			smallBuildingRollingSpeed[i]=smallBuildingRollingSpeedNormal*(1-foo);
			tempTF.localScale=tempTF.localScale*((1-foo*0.25f)*1.2f);
			
		}
	}
		
}
