using System;

namespace Torlafen.Print.OEM
{
    /// <summary>
    /// Device id made of one model enum value; two ids are equal when their values are.
    /// </summary>
    public class DeviceEnumValue<TEnum> : IDeviceId
        where TEnum : Enum
    {
        public DeviceEnumValue(TEnum value)
        {
            Value = value;
        }

        public TEnum Value { get; }

        object IDeviceId.Value => Value;

        public bool Equals(IDeviceId other) => other != null && Equals(Value, other.Value);

        public override bool Equals(object obj) => obj is IDeviceId other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => $"{typeof(TEnum).Name}.{Value}";
    }

    public static class DeviceEnumValueExtensions
    {
        public static IDeviceId WrapId<TEnum>(this TEnum value)
            where TEnum : Enum => new DeviceEnumValue<TEnum>(value);
    }
}
