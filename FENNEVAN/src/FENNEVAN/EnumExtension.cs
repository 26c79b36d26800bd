using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;

namespace FENNEVAN
{
    internal static class EnumExtension
    {
        //
        // Extension method to list strings corresponding to set bits of a flags enum 
        public static List<string> FlagsToList<E> (this E arg) where E : struct, IConvertible
        {
            // A zero-valued name is listed only when the whole value is zero, since zero matches
            // every value under the bitwise test.
            List<string> names = new List<string>();
            // Converting to int limits this to enums whose values fit in 32 bits.
            int value = arg.ToInt32(System.Globalization.CultureInfo.InvariantCulture);
            string[] enumNames       = Enum.GetNames(typeof(E));
            Array    enumValues      = Enum.GetValues(typeof(E));

            for (int i = 0; i < enumNames.Length; i++)
            {
                // The unboxing cast to int throws for enums whose underlying type is not int.
                int thisValue = (int)enumValues.GetValue(i);
                if (thisValue == value)
                {
                    names.Add((string)enumNames.GetValue(i));
                }
                // A name with several bits is listed only when all of them are set.
                else if (thisValue != 0 && (value & thisValue) == thisValue)
                {
                    names.Add((string)enumNames.GetValue(i));
                }
            }
            return names;
        }

        //
        // Extension method to convert flags enum to string with one set bit per line and optional prefix stripped off
        public static string FlagsToString<E> (this E arg, string prefix = null, IEnumerable<E> exclude = null) where E : struct, IConvertible
        {
            List<string> optionNames = arg.FlagsToList();
            // Exclusion compares names, so an excluded value that shares its number with another
            // name only removes the name GetName returns.
            if (exclude != null) optionNames = optionNames.Except(exclude.Select (e => Enum.GetName (typeof(E), e))).ToList();
            // Set flags are joined with '|' on a single line, each with the prefix stripped.
            return string.Join( "|", optionNames.Select( name => name.StripPrefix (prefix)) );
        }
    
        //
        // Extension method to convert an enum value to its name as a string or to hex if there is no corresponding value name.
        public static string EnumToStringOrHex<E> (this E arg, string prefix = null) where E : struct, IConvertible
        {
            Type et = arg.GetType();
            System.Diagnostics.Debug.Assert (et.IsEnum);

            Array    values = et.GetEnumValues();
            string[] names  = et.GetEnumNames ();

            for (int i = 0; i < values.Length; i += 1)
            {
                // The cast to int fails for enums with a non-int underlying type.
                int thisValue = (int)values.GetValue(i);
                if (thisValue == arg.ToInt32( System.Globalization.CultureInfo.InvariantCulture ) )
                {
                    return names[i].StripPrefix (prefix);
                }
            }
            // Unnamed values, including combined flags, come out as eight-digit hex; negative
            // values appear as their two's-complement pattern.
            return ((uint)arg.ToInt32(System.Globalization.CultureInfo.InvariantCulture)).ToPaddedHex();
        }

        public static string Reason(this ProsperoTMLib.eEvictionFlags reason)
        {
            switch (reason)
            {
                case ProsperoTMLib.eEvictionFlags.REASON_NO_RESOURCE           : return "Due to the target exceeding the maximum number of connections, one or more Console Output streams have been disconnected";
                case ProsperoTMLib.eEvictionFlags.REASON_HOST_TOO_SLOW         : return "Due to a large backlog of Console Output on the Target, one or more Console Output streams have been disconnected";
                case ProsperoTMLib.eEvictionFlags.REASON_API_OUT_OF_BUFFER_SPACE: return "Due to a large backlog of Console Output on the host, one or more Console Output streams have been disconnected";
            }
            // Any other flag, or a combination of several reasons, falls through to "unknown".
            return "unknown";
        }
    }
}
