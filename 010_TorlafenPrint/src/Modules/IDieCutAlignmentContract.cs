/*
 * Paired getters and setters for die-cut alignment. Each name has two overloads: one takes a
 * status and reads the value, and one takes a value and builds the setting command. Factory
 * distances are UInt16 and user offsets are sbyte, the same types that IAlignment wraps in
 * LengthResolution.
 */
using System;

namespace Torlafen.Print.Modules
{
    public interface IDieCutAlignmentContract<TStatus, TCommand>
    {
        //DieCutAlignment
        UInt16 FactoryCutterDistance(TStatus status);
        UInt16 FactoryHorizontalDistance(TStatus status);
        UInt16 FactoryPresentDistance(TStatus status);
        UInt16 FactoryTopOfFormDistance(TStatus status);
        sbyte UserCutterOffset(TStatus status);
        sbyte UserHorizontalOffset(TStatus status);
        sbyte UserPresentOffset(TStatus status);
        sbyte UserTopOfFormOffset(TStatus status);


        TCommand FactoryCutterDistance(UInt16 value);
        TCommand FactoryHorizontalDistance(UInt16 value);
        TCommand FactoryPresentDistance(UInt16 value);
        TCommand FactoryTopOfFormDistance(UInt16 value);
        TCommand UserCutterOffset(sbyte value);
        TCommand UserHorizontalOffset(sbyte value);
        TCommand UserPresentOffset(sbyte value);
        TCommand UserTopOfFormOffset(sbyte value);

    }
}
