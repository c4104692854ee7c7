/// <summary>
/// Integer-backed enum with two values: tendina is 0 and testuale is 1.
/// </summary>
public enum tipoSelOrario : int
{
    tendina = 0,
    testuale = 1,
}
