/*
 * An abstract value base that adds boxed get and set, value equality, and a declared Type that
 * starts as null.
 */
using System;

internal abstract class TypedValue : ValueBase
{
	private Type declaredType;

	public abstract object GetBoxedValue();

	public abstract void SetBoxedValue(object value);

	public abstract bool EqualsValue(TypedValue other);

	protected TypedValue()
	{
	}

	public Type GetDeclaredType()
	{
		return declaredType;
	}

	public void SetDeclaredType(Type type)
	{
		declaredType = type;
	}
}
