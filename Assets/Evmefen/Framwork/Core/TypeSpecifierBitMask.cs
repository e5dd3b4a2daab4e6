/*
 * Wraps a list of types and provides implicit conversions in both directions. The conversions hand
 * over the same list instance without copying it.
 */
namespace Evmefen.Framwork.Core
{
	using System;
	using System.Collections.Generic;

	public class TypeSpecifierBitMask<TBaseType>
	{
		public List<Type> Type = new List<Type>();

		public TypeSpecifierBitMask()
		{
		}

		public TypeSpecifierBitMask(List<Type> type)
		{
			this.Type = type;
		}

		public static implicit operator List<Type>(TypeSpecifierBitMask<TBaseType> specifier)
		{
			return specifier.Type;
		}

		public static implicit operator TypeSpecifierBitMask<TBaseType>(List<Type> type)
		{
			var result = new TypeSpecifierBitMask<TBaseType>();
			result.Type = type;
			return result;
		}

		public override bool Equals(object obj)
		{
			var other = obj as TypeSpecifierBitMask<TBaseType>;
			// Equality and the hash code follow the list reference, so two masks with equal
			// contents but different list instances are not equal.
			return other != null && this.Type == other.Type;
		}

		public override int GetHashCode()
		{
			return this.Type.GetHashCode();
		}
	}
}
