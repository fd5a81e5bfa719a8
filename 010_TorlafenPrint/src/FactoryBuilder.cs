/*
 * Builds attributed device-factory entries from the OEM switch tables held in Oems. For a device
 * id it starts a registration from the matching factory, then attaches driver info and a
 * plug-and-play id when those tables have one. The enum-based helpers wrap each value in a
 * DeviceEnumValue and drop models that have no factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Common.Utilities;
using Torlafen.Print.OEM;
using Torlafen.Print.Registration.DeviceFactory;
using Torlafen.Print.Registration.PredicatedObject;

namespace Torlafen.Print
{
    public class FactoryBuilder
    {
        public FactoryBuilder(RegisteredSwitches oems)
        {
            Oems = oems;
        }
        public RegisteredSwitches Oems { get; }

        #region Retrieval

        /// <summary>
        /// Creates a predicate attributed object based upon an <see cref="IDeviceFactory"/>. The attributes for the 
        /// object are selected based upon the "Model".
        /// </summary>
        public PredicateAttributedObject<IDeviceFactory>[] GetAll<TEnum>()
            where TEnum : struct, Enum
        {
            // Enumerates every value of TEnum. Values with no factory give null, and NotNull
            // removes them, so the array can be shorter than the enum or empty.
            return EnumUtil.ToEnumerable<TEnum>()
               .Select(GetEnumValue)
               .NotNull()
               .ToArray();
        }

        public PredicateAttributedObject<IDeviceFactory>? GetEnumValue<TEnum>(TEnum model)
            where TEnum : Enum
        {
            var modelvalue = new DeviceEnumValue<TEnum>(model);
            return GetModelValue(modelvalue);
        }


        public PredicateAttributedObject<IDeviceFactory>? GetModelValue(IDeviceId deviceId)
        {
            var factory = Oems.Factories.GetModelValue(deviceId);
            // Without a factory no entry is produced at all, even if driver or plug-and-play data
            // exist for the id.
            if (factory == null) return null;

            var modelObject = factory.StartRegistration();
            var driverInfo = Oems.Drivers.GetModelValue(deviceId);
            // Driver and plug-and-play data are optional. A model missing either one is still
            // returned, just without that attribute.
            if (driverInfo != null)
            {
                modelObject.RegisterDriverInfo(driverInfo);
            }
            var id = Oems.PlugAndPlayIds.GetModelValue(deviceId);
            if (id != null)
            {
                modelObject.RegisterPlugAndPlay(id);
            }
            return modelObject;
        }

        public IReadOnlyList<PredicateAttributedObject<IDeviceFactory>> GetModelValues<TEnum>(IEnumerable<TEnum> models)
        where TEnum : Enum
        {
            return models
                            .Select(GetEnumValue)
                            .NotNull()
                            .ToList();
        }

        /// <summary>
        /// Params wrapper over GetModelValues; calling it with no models yields an empty list.
        /// </summary>
        public IReadOnlyList<PredicateAttributedObject<IDeviceFactory>> GetMultipleModels<TEnum>(params TEnum[] models)
            where TEnum : Enum
        {
            return GetModelValues(models);
        }
        #endregion

    }
}
