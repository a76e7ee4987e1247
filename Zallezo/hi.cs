/// <summary>
/// Has no fields or methods, so instances carry no state.
/// </summary>
internal class hi
{
}
