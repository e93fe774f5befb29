public enum EActvJumpTo
{
}
