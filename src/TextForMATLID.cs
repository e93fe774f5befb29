public enum TextForMATLID
{
}
