/*
 * Holds immutable records that pair a media tag number with a raw remaining amount. The two
 * derived records keep that same raw value and also expose it in another form: as a label count,
 * or wrapped in LengthResolution with Count100.
 */
namespace Torlafen.Print.OEM
{
    public record SyranexMediaState
    {
        public SyranexMediaState(byte tagNumber, int mediaRemaining)
        {
            TagNumber = tagNumber;
            MediaRemaining = mediaRemaining;
        }

        public byte TagNumber { get; }
        public int MediaRemaining { get; }
    }

    public record LabelsMediaState : SyranexMediaState
    {
        public LabelsMediaState(byte tagNumber, int mediaRemaining) : base(tagNumber, mediaRemaining)
        {
            // LabelsRemaining is a plain copy of MediaRemaining, so both properties always report
            // the same number.
            LabelsRemaining = mediaRemaining;
        }

        public int LabelsRemaining { get; }
    }

    public record LengthMediaState : SyranexMediaState
    {
        public LengthMediaState(byte tagNumber, int mediaRemaining) : base(tagNumber, mediaRemaining)
        {
            // The raw value is passed to LengthResolution unchanged, and no scaling happens in
            // this record.
            LengthRemaining = new LengthResolution<int, Count100>(mediaRemaining);
        }

        public LengthResolution<int, Count100> LengthRemaining { get; }
    }
}
