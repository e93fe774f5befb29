/// <summary>
/// Static holder of ae, a delegate type taking no arguments and returning nothing.
/// </summary>
public static class CompilerGenerated
{
	public delegate void ae();
}
