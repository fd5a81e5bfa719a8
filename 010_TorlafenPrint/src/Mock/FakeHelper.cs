/*
 * Lets fake methods succeed, fail or throw, and record setter arguments, by reading attributes on
 * the calling method through reflection. Each public helper takes the caller's name from
 * CallerMemberName and looks up a public method of that name on the object's runtime type, so it
 * must be called directly from the fake method. A ShouldSucceedAttribute, if present, names a bool
 * field that decides success. A setter that succeeds then writes its arguments into the properties
 * that PrinterSettingAttribute lists. The async forms do the work synchronously and return
 * completed tasks.
 */
#nullable enable

namespace Torlafen.Print.Mock;

using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public static class FakeHelper
{
    /// <summary>
    /// Returns value unchanged when the caller should succeed. A failing getter throws either the
    /// attribute's exception type or, when none is set, an InvalidOperationException, so it never
    /// returns a value on failure.
    /// </summary>
    public static T GetterMethod<T>(object obj, T value, [CallerMemberName] string methodName = "")
    {
        var callingType = obj.GetType();
        var method = callingType.GetMethod(methodName);
        if (!RespondToShouldSucceedAttribute(obj, callingType, method))
        {
            throw new InvalidOperationException("Getter methods that fail should not return values.");
        }

        return value;
    }

    public static Task<T> GetterMethodAsync<T>(object obj, T value, [CallerMemberName] string methodName = "")
    {
        return Task.FromResult(GetterMethod(obj, value, methodName));
    }

    public static bool SetterMethod(object obj, object[] settings, [CallerMemberName] string methodName = "")
    {
        var callingType = obj.GetType();
        var method = callingType.GetMethod(methodName);
        if (!RespondToShouldSucceedAttribute(obj, callingType, method))
        {
            return false;
        }

        // Reached only after the success check, so a failing setter leaves the object's properties
        // as they were.
        RespondToPrinterSettingAttribute(obj, settings, method);

        return true;
    }

    public static Task<bool> SetterMethodAsync(object obj, object[] settings, [CallerMemberName] string methodName = "")
    {
        var callingType = obj.GetType();
        var method = callingType.GetMethod(methodName);
        if (!RespondToShouldSucceedAttribute(obj, callingType, method))
        {
            return Task.FromResult(false);
        }

        RespondToPrinterSettingAttribute(obj, settings, method);

        return Task.FromResult(true);
    }

    private static bool GetReflectedShouldSucceedValue(object obj, Type callingType, ShouldSucceedAttribute? shouldSucceedAttribute)
    {
        if (shouldSucceedAttribute == null)
            return true;

        // AssociatedField names a field, not a property, on the calling type. Its value must be a
        // bool and is read on every call, so a test can flip it between calls.
        var field = callingType.GetField(shouldSucceedAttribute.AssociatedField);
        return (bool)field!.GetValue(obj)!;
    }

        private static void RespondToPrinterSettingAttribute(object obj, object[] settings, MethodBase method)
        {
            var printerSetting = method.GetCustomAttribute<PrinterSettingAttribute>();

            if (printerSetting == null)
            {
                throw new InvalidOperationException("Calling method must have PrinterSettingAttribute");
            }

            var passedSettingSize = settings.Length;
            var numAssociatedSettings = printerSetting.AssociatedSettings.Length;

            // Settings are paired with AssociatedSettings by position, so a method listing three
            // names needs exactly three values. Passing two values against three names throws here
            // before anything is written.
            if (settings.Length != printerSetting.AssociatedSettings.Length)
            {
                throw new ArgumentException($"Associated settings [count: {numAssociatedSettings}] " +
                    $"does not match provided settings [count: {passedSettingSize}]. These must match.");
            }

            for (var i = 0; i < passedSettingSize; i++)
            {
                var associatedSetting = printerSetting.AssociatedSettings[i];
                var setting = settings[i];

                var association = method.DeclaringType.GetProperty(associatedSetting);
                // Non-public accessors are included, and the one returning void is the setter, so
                // a property with a private set can still be written.
                var settings2 = association.GetAccessors(true);
                MethodInfo foundSettings = null;
                foreach (var accessor in settings2)
                {
                    if (accessor.ReturnType == typeof(void))
                    {
                        foundSettings = accessor;
                    }
                }

                if (foundSettings == null)
                {
                    throw new InvalidOperationException("Could not find the correct setter");
                }

                foundSettings.Invoke(obj, new[] { setting });
            }
        }

        private static bool RespondToShouldSucceedAttribute(object obj, Type callingType, MethodBase method)
        {
            var shouldSucceedAttribute = method.GetCustomAttribute<ShouldSucceedAttribute>();
            var shouldSucceed = GetReflectedShouldSucceedValue(obj, callingType, shouldSucceedAttribute);

            if (!shouldSucceed)
            {
                TryThrowReflectedFailureException(shouldSucceedAttribute);
                return false;
            }

            return true;
        }

        private static void TryThrowReflectedFailureException(ShouldSucceedAttribute? shouldSucceedAttribute)
        {
            if (shouldSucceedAttribute == null || shouldSucceedAttribute.ThrowException == null)
            {
                return;
            }

            // The exception type needs a public parameterless constructor, and the new instance is
            // thrown without a message.
            throw (Exception)shouldSucceedAttribute.ThrowException.GetConstructor(Type.EmptyTypes)!.Invoke(Array.Empty<object>());
        }
}
