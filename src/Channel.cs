/*
 * Copies the inspector-chosen channel into static CurChannel on Start, where login, payment and
 * request code read it.
 */
using UnityEngine;

public class Channel : MonoBehaviour
{
	public static ChannelCode CurChannel;
	public ChannelCode channel;
	public enum ChannelCode  
	{
		GENERAL=0,QIHOO=1,XIAOMI=2,HUAWEI=3,OPPO=4,QQ=5,UC=6,IOS=7,WO=8,MIGU=9,AiGame=10
	}  

	// Use this for initialization	
	void Start ()
	{
		CurChannel = channel;
	}
	
}
