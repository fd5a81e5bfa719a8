/*
 * Holds an ordering of eight laser ids, in two banks of four, and converts it to and from a pair
 * of 16-bit words, one per bank. Every constructor call rejects repeated ids and computes both
 * words at once, so each instance is an immutable, already-encoded value. Move, Swap and Transform
 * never change the instance. Each returns a new one built through the same constructor, so the
 * same checks apply to the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Print;

public record LaserAssignments
{
    /// <summary>
    /// Each bank word packs four ids as id minus 1, one per 4-bit nibble. Bits 12–15 hold the
    /// bank's second laser, bits 8–11 its first, bits 4–7 its fourth and bits 0–3 its third.
    /// </summary>
    private readonly ushort _bankAEncoded;
    private readonly ushort _bankBEncoded;
    private readonly LaserID _laser1;
    private readonly LaserID _laser2;
    private readonly LaserID _laser3;
    private readonly LaserID _laser4;
    private readonly LaserID _laser5;
    private readonly LaserID _laser6;
    private readonly LaserID _laser7;
    private readonly LaserID _laser8;

    protected virtual System.Type EqualityContract => typeof(LaserAssignments);

    public LaserAssignments(LaserID laser1, LaserID laser2, LaserID laser3, LaserID laser4, LaserID laser5, LaserID laser6, LaserID laser7, LaserID laser8)
    {
        _laser1 = laser1;
        _laser2 = laser2;
        _laser3 = laser3;
        _laser4 = laser4;
        _laser5 = laser5;
        _laser6 = laser6;
        _laser7 = laser7;
        _laser8 = laser8;
        var lasers = ListLasersInOrder();
        // Ids are compared by Value, so two LaserID instances with the same number count as a
        // repeat. Any repeat throws before encoding starts.
        if (lasers.Select(l => l.Value).Distinct().Count() != 8)
        {
            throw new ArgumentException("There were duplicate lasers found. No lasers can be repeated.");
        }

        // For ids 1–8 in order, bank A = (0<<8)|(1<<12)|2|(3<<4) = 0x1032 and bank B =
        // (4<<8)|(5<<12)|6|(7<<4) = 0x5476. An id below 1 makes the int negative, and
        // Convert.ToUInt16 then throws OverflowException.
        _bankAEncoded = Convert.ToUInt16((((laser1 - 1) << 8) | ((laser2 - 1) << 12)
                                          | (laser3 - 1) | (((laser4 - 1) << 4))));
        _bankBEncoded = Convert.ToUInt16((((laser5 - 1) << 8) | ((laser6 - 1) << 12)
                                          | (laser7 - 1) | (((laser8 - 1) << 4))));
    }
    
    public ushort BankAEncoded => _bankAEncoded;

    public ushort BankBEncoded => _bankBEncoded;

    public LaserID Laser1 => _laser1;

    public LaserID Laser2 => _laser2;

    public LaserID Laser3 => _laser3;

    public LaserID Laser4 => _laser4;

    public LaserID Laser5 => _laser5;

    public LaserID Laser6 => _laser6;

    public LaserID Laser7 => _laser7;

    public LaserID Laser8 => _laser8;

    /// <summary>
    /// Reverses the constructor's packing by reading each nibble back and adding 1, so 0x1032,
    /// 0x5476 gives ids 1–8 in order. Words with a nibble repeated in either bank fail the
    /// duplicate check and throw ArgumentException.
    /// </summary>
    public static LaserAssignments Decode(ushort bankA, ushort bankB)
    {
        var laser1 = ((bankA >> 8) & 0x0F);
        var laser2 = ((bankA >> 12) & 0x0F);
        var laser3 = ((bankA & 0x0F));
        var laser4 = ((bankA >> 4) & 0x0F);
        var laser5 = ((bankB >> 8) & 0x0F);
        var laser6 = ((bankB >> 12) & 0x0F);
        var laser7 = ((bankB & 0x0F));
        var laser8 = ((bankB >> 4) & 0x0F);

        return new LaserAssignments((LaserID)(laser1 + 1), (LaserID)(laser2 + 1), (LaserID)(laser3 + 1), (LaserID)(laser4 + 1), (LaserID)(laser5 + 1), (LaserID)(laser6 + 1), (LaserID)(laser7 + 1), (LaserID)(laser8 + 1));
    }

    public override string ToString()
    {
        return $"0x{BankAEncoded:X4} 0x{BankBEncoded:X4}: 1={Laser1},2={Laser2},3={Laser3},4={Laser4},5={Laser5},6={Laser6},7={Laser7},8={Laser8}";
    }

    /// <summary>
    /// Only bank-A positions 1–4 are accepted. For example, Move(1, 3) on 1,2,3,4,… gives
    /// 2,3,1,4,…, because removing the first item shifts the rest left before the insert at index
    /// 2.
    /// </summary>
    public LaserAssignments Move(int startPosition, int endPosition)
    {
        if (startPosition < 1 || startPosition > 4)
            throw new ArgumentException("Start position out of bounds. Acceptable range is 1-4.", nameof(startPosition));
        if (endPosition < 1 || endPosition > 4)
            throw new ArgumentException("End position out of bounds. Acceptable range is 1-4.", nameof(endPosition));

        if (startPosition == endPosition) return this;

        var lasersInOrder = ListLasersInOrder();
        var startIndex = startPosition - 1;
        var endIndex = endPosition - 1;

        var laser = lasersInOrder[startIndex];
        lasersInOrder.RemoveAt(startIndex);
        lasersInOrder.Insert(endIndex, laser);

        return new LaserAssignments(lasersInOrder[0], lasersInOrder[1], lasersInOrder[2], lasersInOrder[3], lasersInOrder[4], lasersInOrder[5], lasersInOrder[6], lasersInOrder[7]);
    }

    /// <summary>
    /// Each output position gets the 1-based index where that laser's id appears in pattern, since
    /// the transpose is the inverse permutation. With pattern 2,1,3,…,8, ids 1,2,3,… become
    /// 2,1,3,…. The ids must be exactly 1–8 or NormalMatrix throws FormatException, and pattern
    /// needs eight entries for Values[0..7] to exist.
    /// </summary>
    public LaserAssignments Transform(NormalMatrix pattern)
    {
        var matrix = new NormalMatrix((int)Laser1, (int)Laser2, (int)Laser3, (int)Laser4, (int)Laser5, (int)Laser6, (int)Laser7, (int)Laser8);
        var product = (pattern * matrix.GetTranspose()).GetTranspose();

        return new LaserAssignments((LaserID)product.Values[0], (LaserID)product.Values[1], (LaserID)product.Values[2], (LaserID)product.Values[3], (LaserID)product.Values[4], (LaserID)product.Values[5], (LaserID)product.Values[6], (LaserID)product.Values[7]);
    }

    /// <summary>
    /// Exchanges two bank-A positions (1–4) and leaves the other six in place. Equal positions
    /// return this same instance.
    /// </summary>
    public LaserAssignments Swap(int position1, int position2)
    {
        if (position1 < 1 || position1 > 4)
            throw new ArgumentException("First position out of bounds. Acceptable range is 1-4.", nameof(position1));
        if (position2 < 1 || position2 > 4)
            throw new ArgumentException("Second position out of bounds. Acceptable range is 1-4.", nameof(position2));

        if (position1 == position2) return this;

        var lasersInOrder = ListLasersInOrder();
        var index1 = position1 - 1;
        var index2 = position2 - 1;

        var laser1 = lasersInOrder[index1];
        var laser2 = lasersInOrder[index2];
        lasersInOrder[index1] = laser2;
        lasersInOrder[index2] = laser1;

        return new LaserAssignments(lasersInOrder[0], lasersInOrder[1], lasersInOrder[2], lasersInOrder[3], lasersInOrder[4], lasersInOrder[5], lasersInOrder[6], lasersInOrder[7]);
    }

    /// <summary>
    /// Counts 2 and 4 get fixed orderings. Any other valid count, which means 1 or 8, gets ids 1–8
    /// in order. The int literals become LaserID through its implicit conversion.
    /// </summary>
    public static LaserAssignments Identity(LaserCount count)
    {
        if (count == new LaserCount(2))
        {
            return new LaserAssignments(3, 4, 5, 1, 2, 6, 7, 8);
        }
        else if (count == new LaserCount(4))
        {
            return new LaserAssignments(5, 6, 1, 2, 3, 4, 7, 8);
        }
        else
        {
            return new LaserAssignments(1, 2, 3, 4, 5, 6, 7, 8);
        }
    }

    /// <summary>
    /// Builds a fresh list on each call, so Move and Swap can edit it without touching this
    /// instance.
    /// </summary>
    private List<LaserID> ListLasersInOrder()
    {
        return new List<LaserID>()
        {
            Laser1, Laser2, Laser3, Laser4, Laser5, Laser6, Laser7, Laser8
        };
    }
}
