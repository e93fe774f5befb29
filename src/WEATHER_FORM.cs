public enum WEATHER_FORM
{
}
