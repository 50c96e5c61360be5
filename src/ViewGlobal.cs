/*
 * Finds UI Root and Logic by name on each call; an inactive object isn't found.
 */
using UnityEngine;

public class ViewGlobal {
	public static GameObject UIRoot { get { return GameObject.Find("UI Root"); } }
	public static GameObject Logic { get { return GameObject.Find("Logic"); } }
}
