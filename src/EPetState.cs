public enum EPetState
{
}
