// Slots of CareerChildData.mTime (3 floats); the survival length is the END slot.
public enum ETimeType
{
	END = 2,
	MAX = 3
}
