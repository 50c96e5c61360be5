/*
 * Story dialog on GamePanel: Awake publishes the instance, and JumpToStep shows a step's line,
 * found through its button's text id.
 */
using UnityEngine;

//剧情对话，挂在GamePanel上
public class DialogControl : MonoBehaviour {
	public static DialogControl Instance;
	public int curStep;

	void Awake()
	{
		Instance=this;
	}

	//跳到这一步，对话框显示这一步的台词
	public void JumpToStep(int id)
	{
		curStep=id;
		transform.Find("Dialog/Label").GetComponent<UILabel>().text=PlotData.GetText(PlotData.GetBtn(id).textId);
	}
}
