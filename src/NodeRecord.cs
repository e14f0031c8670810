/// <summary>
/// A node with tag 4 that holds a flags byte, a head node, a name, child and attribute arrays, and
/// a parent link. Each setter stores its argument directly, so setting children leaves their parent
/// links untouched. HasFlag1 tests flag value 1, and IsHidden tests flag value 2.
/// </summary>
internal sealed class NodeRecord : TaggedNode
{
	private byte flags;
	private TaggedNode head;
	private string name;
	private TaggedNode[] children;
	private TaggedNode[] attributes;
	private TaggedNode parent;

	public NodeRecord()
	{
	}

	public byte GetFlags()
	{
		return flags;
	}

	public void SetFlags(byte value)
	{
		flags = value;
	}

	public bool HasFlag1()
	{
		return (GetFlags() & 1) != 0;
	}

	public bool IsHidden()
	{
		return (GetFlags() & 2) != 0;
	}

	public TaggedNode GetHead()
	{
		return head;
	}

	public void SetHead(TaggedNode value)
	{
		head = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public TaggedNode[] GetChildren()
	{
		return children;
	}

	public void SetChildren(TaggedNode[] value)
	{
		children = value;
	}

	public TaggedNode[] GetAttributes()
	{
		return attributes;
	}

	public void SetAttributes(TaggedNode[] value)
	{
		attributes = value;
	}

	public TaggedNode GetParent()
	{
		return parent;
	}

	public void SetParent(TaggedNode value)
	{
		parent = value;
	}

	public override byte GetTag()
	{
		return 4;
	}
}
