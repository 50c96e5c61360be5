// The start. Unity would load the game's scene, make its objects and run their Start; the scene is not
// written, so this does Unity's part and no more: Build makes the objects that the scripts look up, a frame
// runs so that MainControl.Start logs in, then each button path given on the command line (relative to
// UI Root) is clicked, a frame after each. Last it prints the labels on screen.
using System;
using UnityEngine;

public static class GameScene
{
	public static void Main(string[] args)
	{
		Build();
		Engine.Frame();
		foreach (string path in args)
		{
			Click(path);
			Engine.Frame();
		}
		PrintLabels(ViewGlobal.UIRoot.transform, "");
	}

	// A tap on the button at path; a button that is not on screen can't be tapped.
	public static void Click(string path)
	{
		Transform button = ViewGlobal.UIRoot.transform.Find(path);
		Debug.Log("click " + path + (button.gameObject.activeInHierarchy ? "" : ": not on screen"));
		if (button.gameObject.activeInHierarchy) button.GetComponent<UIButton>().Click();
	}

	public static void Build()
	{
		GameObject android = new GameObject("Android") { tag = "Android" };
		android.AddComponent<AndroidLogic>();
		android.AddComponent<Channel>();

		new GameObject("UI Root");
		Node("NavPanel/Top/Gold", typeof(UILabel));
		Node("NavPanel/Top/Charm", typeof(UILabel));
		foreach (string name in new[] { "Btn_Achv", "Btn_Ball", "Btn_About" }) Node("NavPanel/" + name, typeof(UIButton));
		Node("NavPanel/AchvPanel/Panel/Grid");
		foreach (string name in new[] { "Label", "Add", "Value" }) Node("NavPanel/AchvPanel/SourceItem/" + name, typeof(UILabel));
		Node("NavPanel/AchvPanel/SourceItem/Get", typeof(UIButton));
		Node("NavPanel/AchvPanel/SourceItem/Complete");
		Node("Btn_Disclaimer/Btn_Close", typeof(UIButton));
		Node("BallPanel/Line/ball", typeof(Rigidbody2D));
		Node("BallPanel/Btn", typeof(UIButton));
		Node("BallPanel/Btn_Close", typeof(UIButton));
		Node("BallPanel/boxes");
		Node("BallPanel/obses");
		Node("BallPanel/prop/value", typeof(UILabel));
		Node("BallPanel/Top/Num", typeof(UILabel));
		Node("BallPanel/box/price", typeof(UILabel));
		Node("GamePanel", typeof(DialogControl));
		Node("GamePanel/Dialog/Label", typeof(UILabel));
		for (int i = 0; i < 4; i++) Node("GamePanel/ChoosePanel/Btns/Btn_" + i + "/Label", typeof(UILabel)).transform.parent.gameObject.AddComponent<UIButton>();
		Node("StorePanel/Gold", typeof(UILabel));
		Node("MsgBox/Label", typeof(UILabel));
		Node("MsgBox/Btn_OK", typeof(UIButton));
		Node("MsgBox/Btn_Retry", typeof(UIButton));
		Node("Tip/Label", typeof(UILabel));
		Node("NetBox");
		foreach (string hidden in new[] { "NavPanel", "NavPanel/AchvPanel", "Btn_Disclaimer", "BallPanel", "BallPanel/prop", "BallPanel/box", "GamePanel/ChoosePanel", "StorePanel", "MsgBox", "Tip", "NetBox" })
			Node(hidden).SetActive(false);

		GameObject logic = new GameObject("Logic");
		logic.AddComponent<MsgSend>();
		logic.AddComponent<MainControl>();
	}

	// The object at path under UI Root, made where missing, with the given components added.
	private static GameObject Node(string path, params Type[] components)
	{
		Transform t = ViewGlobal.UIRoot.transform;
		foreach (string part in path.Split('/'))
		{
			Transform child = t.Find(part);
			if (child == null)
			{
				child = new GameObject(part).transform;
				child.SetParent(t);
			}
			t = child;
		}
		foreach (Type type in components) t.gameObject.AddComponent(type);
		return t.gameObject;
	}

	private static void PrintLabels(Transform t, string path)
	{
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.text != "") Debug.Log(path + ": " + label.text);
		foreach (Transform child in t) PrintLabels(child, (path == "" ? "" : path + "/") + child.name);
	}
}
