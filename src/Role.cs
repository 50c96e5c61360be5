/*
 * Blinks a character's face by toggling its curFace child. Once StartBlink runs, curFace is shown
 * for 0.2 seconds, then hidden for a random 1 or 2 seconds, and this repeats until StopBlink
 * leaves it shown.
 */
using UnityEngine;

public class Role : MonoBehaviour {

	public Color color=Color.white;
	public float posX=-100;
	//控制 眨眼

	public bool canBlink;
	private bool Blinking;
	private bool show;
	private float time;
	private float FaceSpeed=1;


	//面部动作组件
	private GameObject curFace;
	private GameObject preFace;

	void Start () 
	{
		curFace=transform.Find("curFace").gameObject;
		preFace=transform.Find("preFace").gameObject;

	}

	void Update()
	{
		if(Blinking)
		{
			time+=Time.deltaTime;
			if(time>FaceSpeed)
			{
					show=!show;
					curFace.SetActive(show);
					time=0;
					if(show)
					{
						FaceSpeed=0.2f;
					}else
					{
						// The int overload of Random.Range excludes its maximum, so the pause is 1
						// or 2 whole seconds.
						FaceSpeed=UnityEngine.Random.Range(1,3);
					}
			}
		} 
	} 

	private void SetFace()
	{
		curFace.GetComponent<UISprite>().color=new Color(1,1,1);
		curFace.GetComponent<UISprite>().spriteName="2";
		preFace.GetComponent<UISprite>().spriteName="1";
	}
	
	//开始开始眨眼
	public  void StartBlink()
	{
		SetFace();
		Blinking=true;
	}

	//停止眨眼
	public void StopBlink()
	{
		Blinking=false;
		curFace.SetActive(true);
	}
}
