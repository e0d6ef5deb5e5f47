/*
 * Declares two marker types aliased to string; TFileName tags the side-table name properties of
 * TBatchMove.
 */
namespace Elrevia.Vcl
{
	using System;
	using Elrevia.Delphi;

	[TAlias(typeof(string))]
	public class TFileName : TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(string);
		}

		public TFileName()
		{
		}
	}

	[TAlias(typeof(string))]
	public class TIndexName : TUniqueTypeModifier
	{
		public static Type GetImplType()
		{
			return typeof(string);
		}

		public TIndexName()
		{
		}
	}
}
