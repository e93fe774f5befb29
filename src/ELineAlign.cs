public enum ELineAlign
{
}
