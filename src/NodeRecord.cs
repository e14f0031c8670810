internal sealed class NodeRecord : TaggedNode
{
	private byte flags;
	private Node head;
	private string name;
	private Node[] children;
	private Node[] attributes;
	private Node parent;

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

	/// <summary>
	/// Bit 0 of flags.
	/// </summary>
	public bool HasFlag1()
	{
		return (GetFlags() & 1) != 0;
	}

	public bool IsHidden()
	{
		// Bit 1 of flags.
		return (GetFlags() & 2) != 0;
	}

	public Node GetHead()
	{
		return head;
	}

	public void SetHead(Node value)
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

	public Node[] GetChildren()
	{
		return children;
	}

	public void SetChildren(Node[] value)
	{
		children = value;
	}

	public Node[] GetAttributes()
	{
		return attributes;
	}

	public void SetAttributes(Node[] value)
	{
		attributes = value;
	}

	public Node GetParent()
	{
		return parent;
	}

	public void SetParent(Node value)
	{
		parent = value;
	}

	public override byte GetTag()
	{
		// 4 is this record's tag.
		return 4;
	}
}
