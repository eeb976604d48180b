/*
 * Converts a COMException from the capture API into a KFSReleaseException. It uses the low 16 bits
 * of the HRESULT as a KfxApiErr value, looks up a custom message for that code, and falls back to
 * a default message if none is mapped.
 */
namespace Galtarix.VelmeNix.Release
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using global::Galtarix.IKFSLib.Release;
    using global::Galtarix.AscentCaptureModule;

    using System;

    public class ReleaseExceptionHelper
    {
        public static KFSReleaseException ConvertException(
            COMException originalException,
            IDictionary<KfxApiErr, string> errorMap,
            string defaultMessage)
        {
            int Win32ErrorCode = originalException.ErrorCode;
            // Keeps the low 16 bits, sign-extended. For example, 0x80041234 shifts to 0x12340000
            // and back to 0x1234 (4660).
            Win32ErrorCode = Win32ErrorCode << 16 >> 16;

            var errorCode = NumToEnum<KfxApiErr>(Win32ErrorCode);

            string mappedMessage;
            errorMap.TryGetValue(errorCode, out mappedMessage);

            // Marks the fault as known only when the map had a message for this code.
            var isKnownFault = mappedMessage != null;
            mappedMessage = mappedMessage ?? defaultMessage;

            return new KFSReleaseException(mappedMessage, originalException, isKnownFault);
        }

        public static T NumToEnum<T>(int number)
        {
            // Enum.ToObject accepts values that have no named member, so unmapped codes still
            // convert and then simply miss the lookup.
            return (T)Enum.ToObject(typeof(T), number);
        }
    }
}
