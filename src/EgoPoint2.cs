/*
 * Two-float value type with component-wise arithmetic, exact equality and an implicit conversion
 * to Unity's Vector2.
 */
using UnityEngine;

public struct EgoPoint2
{
	public float x;
	public float y;

	public EgoPoint2(float x,float y)
	{
		this.x = x;
		this.y = y;
	}

	public override string ToString () 
	{
		return x + "," + y;
	}

	public override bool Equals (object obj)
	{
		if (!(obj is EgoPoint2))
		{
			return false;
		}

		EgoPoint2 p = (EgoPoint2)obj;
		// Compares floats exactly, so values that differ only by rounding are unequal.
		return p.x == x && p.y == y;
	}

	public static EgoPoint2 operator + (EgoPoint2 a, EgoPoint2 b) 
	{
		return new EgoPoint2(a.x + b.x, a.y + b.y);
	}

	public static EgoPoint2 operator - (EgoPoint2 a, EgoPoint2 b) 
	{
		return new EgoPoint2(a.x - b.x, a.y - b.y);
	}

	public static EgoPoint2 operator * (EgoPoint2 a, EgoPoint2 b) 
	{
		// Multiplication and division work per component, e.g. (2,3)*(4,5) is (8,15); dividing by
		// a zero component follows float rules and gives infinity or NaN.
		return new EgoPoint2(a.x * b.x, a.y * b.y);
	}

	public static EgoPoint2 operator / (EgoPoint2 a, EgoPoint2 b) 
	{
		return new EgoPoint2(a.x / b.x, a.y / b.y);
	}

	public static bool operator == (EgoPoint2 a, EgoPoint2 b) 
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator != (EgoPoint2 a, EgoPoint2 b) 
	{

		return a.x != b.x || a.y != b.y;
	}


	public static implicit operator Vector2(EgoPoint2 f) 
	{
		return new Vector2(f.x,f.y);
	}


	public int IntX
	{
		get
		{
			// The cast truncates toward zero, so -1.7 becomes -1.
			return (int)x;
		}
	}

	public int  IntY
	{
		get
		{
			return (int)y;
		}
	}
	
	public override int GetHashCode ()
	{
		return base.GetHashCode ();
	}
}
