// Stand-in for the NGUI plug-in: the widgets the scripts set (UILabel, UISprite, UIPanel), UIButton with
// its onClick delegates and Click(), the host's way to press it, EventDelegate, NGUITools and NGUIJson
// (JSON to Hashtable/ArrayList/string/double/bool/null and back, parsed by System.Text.Json).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;
	public int height;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	internal override Component Copy()
	{
		UIButton copy = (UIButton)base.Copy();
		copy.onClick = new List<EventDelegate>(onClick);
		return copy;
	}

	// What a tap on the button does: current is this button while its delegates run.
	public void Click()
	{
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
	}
}

public class EventDelegate
{
	public delegate void Callback();
	private readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Set(List<EventDelegate> list, Callback call)
	{
		list.Clear();
		list.Add(new EventDelegate(call));
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate each in list.ToList()) each.callback();
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t) Object.Destroy(child.gameObject);
	}
}

public static class NGUIJson
{
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	// null when the text is not JSON.
	public static object jsonDecode(string json)
	{
		try { return Decode(JsonDocument.Parse(json).RootElement); }
		catch (JsonException) { return null; }
	}

	private static object Decode(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
				return table;
			case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Decode).ToList());
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string jsonEncode(object value)
	{
		return JsonSerializer.Serialize(Plain(value), options);
	}

	// Hashtable and ArrayList as the dictionaries and lists System.Text.Json writes.
	private static object Plain(object value)
	{
		if (value is IDictionary dic) return dic.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => Plain(dic[k]));
		if (value is IList list) return list.Cast<object>().Select(Plain).ToList();
		return value;
	}
}
