/*
 * On first Open, looks up the Btn_Disclaimer panel under the UI root and wires its close button to
 * hide the panel; every Open then shows it.
 */
using UnityEngine;

public class ViewAbouting  {
	private static bool isInit;
	
	private static GameObject Panel;
	
	public static void Open()
	{
		Init();
		Panel.SetActive(true);
	}
	
	private static void Init()
	{
		if(isInit)
		{
			return;
		}
		isInit=true;
		
		Panel=ViewGlobal.UIRoot.transform.Find("Btn_Disclaimer").gameObject;
		
		UIButton Btn=Panel.transform.Find("Btn_Close").GetComponent<UIButton>();
		EventDelegate.Set(Btn.onClick,Close);
	}
	
	private static void Close()
	{
		Panel.SetActive(false);
	}

}
