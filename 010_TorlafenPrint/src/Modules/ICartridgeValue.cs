/*
 * Describes a cartridge kind: brand, ink-jet type, maximum spit count and percent at empty.
 */
using System;

namespace Torlafen.Print.Modules
{
  internal interface ICartridgeValue
  {
    CartridgeType Brand { get; }

    long MaxSpitCount { get; }

    double PercentAtEmpty { get; }

    InkJetType Type { get; }
  }
}
