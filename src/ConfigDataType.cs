/// <summary>
/// Config value kinds: Undefined, Float, String, Table and Array, numbered 0 to 4.
/// </summary>
public enum ConfigDataType
{
	Undefined,
	Float,
	String,
	Table,
	Array,
}
