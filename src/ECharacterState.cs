public enum ECharacterState
{
}
