public enum EComboState
{
}
