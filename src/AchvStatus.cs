/// <summary>
/// Set by AchvManage.CheckState. Claiming moves UNCLAIMED to COMPLETED.
/// </summary>
public enum AchvStatus {
	INCOMPLETE,		//未达成
	UNCLAIMED,		//达成未领取
	COMPLETED			//已领取
}
