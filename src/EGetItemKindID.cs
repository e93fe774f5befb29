public enum EGetItemKindID
{
}
