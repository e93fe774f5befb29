public enum ECharacterAnimType
{
}
