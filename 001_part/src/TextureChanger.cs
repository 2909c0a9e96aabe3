/*
 * Applies the material picked by GlobalData.textureType at Start, so mats must cover that index.
 */
using System;
using UnityEngine;

[Serializable]
public class TextureChanger : MonoBehaviour
{
	public Material[] mats;
	
	
	
	public virtual void Start (){
		GetComponent<Renderer>().material= mats[GlobalData.textureType];
	}
	
}
