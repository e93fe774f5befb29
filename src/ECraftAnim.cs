// Animation names of the craft model; AnimationIDToName and CraftAnimTranslate index the names by value, so they run 0..MAX.
public enum ECraftAnim
{
	FeiTingIdle,
	FeiTingSpeedup,
	FeiTingZhaFei,
	FeiTingXuanZhuan,
	FeiTingShangYao,
	FeiTingChuiQi,
	FeiTingZhen,
	MAX
}
