public enum EActivityType
{
}
