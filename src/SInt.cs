/// <summary>
/// An int kept in a guarded form: the value is stored XOR'ed with a key of its own instance, so
/// the plain number never sits in memory. get()/Get() read it, set()/Set() write it, Add() adds to
/// it (a float is truncated toward zero, as an (int) cast). It compares with an int directly.
/// </summary>
public class SInt
{
	static int keySeed = 0x2F6B1D3;

	private int key;
	private int hidden;

	public SInt()
	{
		key = NextKey();
		hidden = key;
	}

	static int NextKey()
	{
		keySeed = keySeed * 1103515245 + 12345;
		return keySeed ^ (keySeed >> 16);
	}

	public int get()
	{
		return hidden ^ key;
	}

	public int Get()
	{
		return get();
	}

	public void set(int value)
	{
		// A new key on every write, so the stored form changes even when the value does not.
		key = NextKey();
		hidden = value ^ key;
	}

	public void Set(int value)
	{
		set(value);
	}

	public void Add(int value)
	{
		set(get() + value);
	}

	public void Add(float value)
	{
		set(get() + (int)value);
	}

	public override string ToString()
	{
		return get().ToString();
	}

	public static bool operator ==(SInt a, int b)
	{
		return !ReferenceEquals(a, null) && a.get() == b;
	}

	public static bool operator !=(SInt a, int b)
	{
		return !(a == b);
	}

	public static bool operator ==(int a, SInt b)
	{
		return b == a;
	}

	public static bool operator !=(int a, SInt b)
	{
		return !(b == a);
	}

	public static bool operator <(SInt a, int b)
	{
		return a.get() < b;
	}

	public static bool operator >(SInt a, int b)
	{
		return a.get() > b;
	}

	public static bool operator <=(SInt a, int b)
	{
		return a.get() <= b;
	}

	public static bool operator >=(SInt a, int b)
	{
		return a.get() >= b;
	}
}
