/// <summary>
/// Holds an id and a flag that no member of the class reads or writes.
/// </summary>
internal sealed class ReaderState
{
    private int graphID;
    private bool graph;

    public ReaderState()
    {
    }
}
