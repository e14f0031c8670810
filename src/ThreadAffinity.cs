/// <summary>
/// An empty static class with no members.
/// </summary>
internal static class ThreadAffinity
{
}
