/// <summary>
/// Three mass grades, from light to dense, with no numbers attached.
/// </summary>
public enum MaterialMassFactor
{
    Light,
    Medium,
    Dense
}
