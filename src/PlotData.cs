/*
 * Loads three story tables from JSON resources on first use, each keyed by the integer id of its
 * rows. It builds choice, button and text objects from those rows: a choice lists button ids, and
 * a button points to a text id.
 */
using UnityEngine;
using System;
using System.Collections;

//剧情表：ChooseList(id,musicId,btns) ButtonList(id,textId,eventId) TextList(id,text)
public class PlotData {
	private static Hashtable chooses;
	private static Hashtable buttons;
	private static Hashtable texts;

	private static Hashtable Load(string path)
	{
		Hashtable table=new Hashtable();
		foreach(Hashtable row in (ArrayList)NGUIJson.jsonDecode(Resources.Load<TextAsset>(path).text))
		{
			// The id is converted to int so that the int lookups below find it; a repeated id
			// keeps the last row.
			table[Convert.ToInt32(row["id"])]=row;
		}
		return table;
	}

	public static SelectObject GetChoose(int id)
	{
		if(chooses==null) chooses=Load("ChooseList");
		Hashtable row=(Hashtable)chooses[id];
		ArrayList list=(ArrayList)row["btns"];
		SelectObject select=new SelectObject();
		select.musicId=Convert.ToInt32(row["musicId"]);
		select.btns=new int[list.Count];
		for(int i=0;i<list.Count;i++)
		{
			select.btns[i]=Convert.ToInt32(list[i]);
		}
		return select;
	}

	public static BtnObject GetBtn(int id)
	{
		if(buttons==null) buttons=Load("ButtonList");
		Hashtable row=(Hashtable)buttons[id];
		BtnObject btn=new BtnObject();
		btn.textId=Convert.ToInt32(row["textId"]);
		btn.eventId=Convert.ToInt32(row["eventId"]);
		return btn;
	}

	public static string GetText(int id)
	{
		if(texts==null) texts=Load("TextList");
		return ((Hashtable)texts[id])["text"].ToString();
	}
}
