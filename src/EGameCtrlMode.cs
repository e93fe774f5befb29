public enum EGameCtrlMode
{
}
