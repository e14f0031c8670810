/// <summary>
/// Names this assembly, through typeof(AssemblyAnchor).Assembly.
/// </summary>
internal class AssemblyAnchor
{
}
