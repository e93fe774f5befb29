public enum EPetRarity
{
}
