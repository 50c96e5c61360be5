/*
 * InsetItem adds a copy of Item under Parent, one sprite height above the previous copy, and
 * shifts the clipped panel. ReadFile writes the eventId of each entry in the ButtonList resource
 * to tmp.txt.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Test : MonoBehaviour {
	int offset=0;
	public GameObject Item;
	public GameObject Parent;
	public UIPanel panel;

	MainControl mainControl;
	int startPosY=35;
	int curPosY=35;

	public UISprite Fade;
	
	void Start () {
	
	}

	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.C))
		{
		}
	}

	void Result(Hashtable table)
	{
		Debug.Log ("haha");
	}

	void InsetItem()
	{
		GameObject go=NGUITools.AddChild(Parent,Item);
		int height=Item.GetComponent<UISprite>().height;
		// Each copy goes one sprite height above curPosY. With a height of 40, the first copy
		// lands at y 75 and curPosY becomes 75.
		go.transform.localPosition=new Vector3(0,curPosY+height);

		go.SetActive(true);
		panel.transform.localPosition=new Vector3(0,-240-offset);
		panel.clipOffset=new Vector2(0,offset);
		offset+=height;
		curPosY+=height;
	}

	void ReadFile()
	{
		TextAsset files = Resources.Load<TextAsset>("ButtonList");
		ArrayList list=(ArrayList)NGUIJson.jsonDecode(files.text) ;
		
		string[] eventIds=new string[list.Count];
		for (int i=0;i<list.Count;i++) {
			Hashtable dic=(Hashtable)list[i];
			eventIds[i]=dic["eventId"].ToString();
		}
		// Writes one eventId per line, in the order of the JSON array.
		System.IO.File.WriteAllLines (DataBase.dynamicPath+ "tmp.txt", eventIds);
		Debug.Log ("export ok");
	}

}
