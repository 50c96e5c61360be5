/*
 * Gives the save folder: the persistent data path plus a slash, ready for a file name.
 */
using UnityEngine;

public class DataBase {
	//本地存档目录
	public static string dynamicPath { get { return Application.persistentDataPath+"/"; } }
}
