/*
 * Places a player picture on the map. It scales the picture by the width revision, loads the image
 * for id at 64 by 64, and parents it to the first CheckStage whose episode and stage match.
 */
using UnityEngine;

public class MapFriendSetting : MonoBehaviour {

	public PackedSprite Ps_Image;


	public void Init(int episode, int stage, string id)
	{

		transform.localScale = new Vector3(transform.localScale.x * ResolutionController.widthRevision, transform.localScale.y * ResolutionController.widthRevision, 1);
		Ps_Image.PlayAnim(0);
		//이미지 설정 
		Android_Facebook.Instance.SetImage(Ps_Image, id, 64, 64);
		

		//맵 스테이지 위치를 찾음 
		CheckStage[] list = FindObjectsOfType(typeof(CheckStage)) as CheckStage[];
		// With no match, the object keeps its current parent and is not placed at any stage.
		if(list != null)
		{
			for(int i=0; i<list.Length; i++)
			{
				if( (int)list[i].myEpisode == episode &&  (int)list[i].myStage == stage) {
					
					transform.parent = list[i].transform;
					
					
					list[i].FBPictureLocation(gameObject);
					break;
				}
			}
		}
	}



}
