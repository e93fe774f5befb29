/// <summary>
/// Five random item kinds, Acc through Fragment, numbered 0 to 4.
/// </summary>
public enum ERANDOM_ITEM_TYPE
{
	Acc,
	Money,
	Hinder,
	Chest,
	Fragment
}
