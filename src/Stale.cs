/// <summary>
/// Compile-time constants only; const values are copied into the code that uses them.
/// </summary>
public class Stale
{
    /** Display Values*/
    public const float DEF_DEGREES_PER_SECONDS = -40;

    /** Game*/
    public const int MAX_LEVEL = 10;
}
