public enum AchvStatus {
	COMPLETEDYET,		//未达成
	WAITFORRECOVERY,	//达成未领取
	COMPLETED			//已领取
}
