/*
 * Maps a logical cartridge ID to an object holding that cartridge family's spit capacity, empty
 * threshold and ink type. ValuesFromID picks the family and sets Type from the ID. Each family
 * class then reports constants, with Juno alone changing its capacity by ink type.
 * MissingCartridge and any unlisted ID give null, so callers must check for null before use.
 */
namespace Torlafen.Print.Modules
{
	internal static class CartridgeFactory
	{
		public static ICartridgeValue ValuesFromID( LogicalCartridgeID brand )
		{
			switch ( brand )
			{
				case LogicalCartridgeID.CartridgeJunoColor:
					return new JunoCartridge { Type = InkJetType.Dye };
				case LogicalCartridgeID.CartridgeJunoPigment:
					return new JunoCartridge { Type = InkJetType.Pigment };
				case LogicalCartridgeID.CartridgeLotusBW:
				// The black-and-white and colour Lotus IDs both give a Dye LotusCartridge, so the
				// two cannot be told apart from the result.
				case LogicalCartridgeID.CartridgeLotusColor:
					return new LotusCartridge { Type = InkJetType.Dye };
				case LogicalCartridgeID.CartridgeLotusVaritronicsPigmentColor:
					return new LotusCartridge { Type = InkJetType.Pigment };
				case LogicalCartridgeID.CartridgeRushmoreBW:
				case LogicalCartridgeID.CartridgeRushmoreColor:
					return new RushmoreCartridge { Type = InkJetType.Dye };
				case LogicalCartridgeID.CartridgeDXLColor:
					return new DXLCartridge { Type = InkJetType.Dye };
				case LogicalCartridgeID.CartridgeLotusDXLPigmentColor:
					return new DXLCartridge { Type = InkJetType.Pigment };
				case LogicalCartridgeID.MissingCartridge:
				default:
					return null;
			}
		}
	}

	internal class  DXLCartridge : ICartridgeValue
	{
		public CartridgeType Brand => CartridgeType.DXL;
		/// <summary>
		/// 2,455,000,000 is above int.MaxValue (2,147,483,647), so the long return type is needed.
		/// </summary>
		public long MaxSpitCount => 2455000000;
		public double PercentAtEmpty => -0.2;
		public InkJetType Type { get; set; }
	}

	internal class JunoCartridge : ICartridgeValue
	{
		public CartridgeType Brand => CartridgeType.Juno;
		/// <summary>
		/// Pigment gives 3,000,000,000 spits and any other type gives 3,300,000,000.
		/// </summary>
		public long MaxSpitCount => Type == InkJetType.Pigment ? 3000000000 : 3300000000;
		public double PercentAtEmpty => -0.2 ;
		public InkJetType Type { get; set; }
	}

	internal class  LotusCartridge : ICartridgeValue
	{
		public CartridgeType Brand => CartridgeType.Lotus;
		public long MaxSpitCount => 1444000000 ;
		public double PercentAtEmpty => -0.2;
		public InkJetType Type { get; set; }

		/// <summary>
		/// This one is public, static and mutable, unlike the instance constants; its 1444 equals
		/// MaxSpitCount counted in millions.
		/// </summary>
		public static int LowInkMillionSpitsColor = 1444;
	}

	internal class  RushmoreCartridge : ICartridgeValue
	{
		public CartridgeType Brand => CartridgeType.Rushmore;
		public long MaxSpitCount => 463000000;
		public double PercentAtEmpty => -0.2;
		public InkJetType Type { get; set; }

		public static int LowInkMillionSpitsColor = 463;
	}
}
