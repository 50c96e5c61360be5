/*
 * Keeps each story's progress as the decoded plotStr, hands it back re-encoded for saving, and
 * reads one story's counters.
 */
using System;
using System.Collections;

//剧情数据：plotStr为{"故事id":{"pass":..,"failCount":..,"complete":..}}
public class PlotManage {
	public static readonly PlotManage Instance=new PlotManage();

	private static Hashtable plots=new Hashtable();

	public void SetPlotStr(string str)
	{
		plots=(Hashtable)NGUIJson.jsonDecode(str) ?? new Hashtable();
	}

	public string GetPlotStr()
	{
		return NGUIJson.jsonEncode(plots);
	}

	//没有记录的故事全为0
	public static Story GetStory(int id)
	{
		// A story with no record gives all counters 0, because Convert.ToInt32 turns a missing
		// key's null into 0; text that is not JSON leaves an empty table.
		Hashtable record=(Hashtable)plots[id.ToString()] ?? new Hashtable();
		Story story=new Story();
		story.pass=Convert.ToInt32(record["pass"]);
		story.failCount=Convert.ToInt32(record["failCount"]);
		story.complete=Convert.ToInt32(record["complete"]);
		return story;
	}
}
