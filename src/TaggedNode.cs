/// <summary>
/// An abstract base for nodes that report a one-byte tag; NodeRecord returns 4.
/// </summary>
internal abstract class TaggedNode
{
	public abstract byte GetTag();

	protected TaggedNode()
	{
	}
}
