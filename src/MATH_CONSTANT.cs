/// <summary>
/// Float comparisons of the menus: FLOAT_EPSILON is the tolerance.
/// </summary>
public static class MATH_CONSTANT
{
    public const float FLOAT_ZERO = 0f;
    public const float FLOAT_EPSILON = 1e-5f;
}
