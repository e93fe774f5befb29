public enum EComboType
{
}
