// Groups of preloaded objects, as bits of the mask that ObjectLoader.ShowPreLoad is given.
public enum EPreLoadType
{
	Common = 1,
	Speed = 2,
	Prop = 4,
}
