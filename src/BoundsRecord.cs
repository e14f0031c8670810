/// <summary>
/// A mutable holder for two signed minimum coordinates, two unsigned maximum coordinates, a count
/// and a capacity. Each field has a plain getter and setter, and every field starts at zero.
/// Nothing here keeps the count within the capacity or the minimums below the maximums.
/// </summary>
internal sealed class BoundsRecord
{
    private int minX;
    
    private int minY;
	
    private uint maxX;
    
    private uint maxY;
    
    private uint count;
    
    private uint capacity;

    public BoundsRecord()
    {
    }

    public int GetMinX()
    {
        return minX;
    }

    public void SetMinX(int value)
    {
        minX = value;
    }

    public int GetMinY()
    {
        return minY;
    }

    public void SetMinY(int value)
    {
        minY = value;
    }

    public uint GetMaxX()
    {
        return maxX;
    }

    public void SetMaxX(uint value)
    {
        maxX = value;
    }

    public uint GetMaxY()
    {
        return maxY;
    }

    public void SetMaxY(uint value)
    {
        maxY = value;
    }

    public uint GetCount()
    {
        return count;
    }

    public void SetCount(uint value)
    {
        count = value;
    }

    public uint GetCapacity()
    {
        return capacity;
    }

    public void SetCapacity(uint value)
    {
        capacity = value;
    }
}
