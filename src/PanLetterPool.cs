/*
 * Hands out letter tiles, taking the first from the unused list, or instantiating the prefab when
 * the list is empty; nothing here adds tiles back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanLetterPool : MonoBehaviour {

	public List<PanLetter> unUsedPanLetterList;
	public PanLetter panLetterPrefab;

	public PanLetter GetPanLetter(){

		if(unUsedPanLetterList.Count > 0){
			PanLetter _available = unUsedPanLetterList[0];
			unUsedPanLetterList.Remove (_available);
			return _available;
		}else{
			return InitPanLetter ();
		}
	}

	PanLetter InitPanLetter(){
		return Instantiate (panLetterPrefab);
	}
}
