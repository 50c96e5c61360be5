//按钮：文字id和事件id（1好 2坏）
public class BtnObject {
	public int textId;
	public int eventId;
}
