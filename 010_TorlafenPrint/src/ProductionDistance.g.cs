using UnitsNet;
using System;

namespace Torlafen.Print
{
	public class ProductionDistance : LengthResolution<ushort, Count1200>
	{
		public ProductionDistance(ushort count) : base(count)
		{
		}
		public static ProductionDistance FromLength(Length length)
		{
			int num = UnitHelper.FromInches(length, 1200);
			if (num > 65535)
			{
				throw new global::System.ArgumentException($"Value cannot exceed {(ushort)65535}");
			}
			if (num < 0)
			{
				throw new global::System.ArgumentException($"Value must be at least {(ushort)0}");
			}
			return new ProductionDistance(Convert.ToUInt16(num));
		}
	}
}
