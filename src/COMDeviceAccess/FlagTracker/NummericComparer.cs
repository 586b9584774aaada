/*
 * Compares two boxed numbers by value even when their boxed types differ, so
 * FlagTracker.FlagChanged does not report a change for a boxed int 5 against a boxed long 5. The
 * runtime type of the first value picks the branch: the second value is converted to that type
 * with Convert and the two are compared with ==. A failed conversion is logged and yields false.
 */
namespace torneTec.PlatformObjects.ECUDiagnostics2.COMDeviceAccess.FlagTracker
{
    using torneTec.ExceptionLogger;
    using System;
    using System.Reflection;

    /// <summary>
    /// Performs a full comparison of all number types.
    /// </summary>
    public class NummericComparer
    {
        /// <summary>
        /// Compares the value of the given objects and checks, that both are the same or not.
        /// </summary>
        /// <param name="value1">First value.</param>
        /// <param name="value2">Second value.</param>
        /// <returns>True if both values are numerically equal, otherwise false.</returns>
        public static bool CompareNummeric(object value1, object value2)
        {
            try
            {
                if (value1 is int)
                {
                    // Example: value1 = 5 (int) and value2 = 5.6 (double) converts to 6, so the
                    // result is false. A null value2 converts to 0 here and raises no exception.
                    int val2 = Convert.ToInt32(value2);
                    return (int)value1 == val2;
                }

                if (value1 is uint)
                {
                    // A negative value2 throws OverflowException here, so the catch block returns
                    // false.
                    uint val2 = Convert.ToUInt32(value2);
                    return (uint)value1 == val2;
                }

                if (value1 is long)
                {
                    long val2 = Convert.ToInt64(value2);
                    return (long)value1 == val2;
                }

                if (value1 is ulong)
                {
                    ulong val2 = Convert.ToUInt64(value2);
                    return (ulong)value1 == val2;
                }

                if (value1 is short)
                {
                    short val2 = Convert.ToInt16(value2);
                    return (short)value1 == val2;
                }

                if (value1 is ushort)
                {
                    ushort val2 = Convert.ToUInt16(value2);
                    return (ushort)value1 == val2;
                }

                if (value1 is byte)
                {
                    byte val2 = Convert.ToByte(value2);
                    return (byte)value1 == val2;
                }

                if (value1 is float)
                {
                    // Precision drops to float first, so 0.1f and the double 0.1 compare equal.
                    float val2 = Convert.ToSingle(value2);
                    return (float)value1 == val2;
                }

                if (value1 is double)
                {
                    double val2 = Convert.ToDouble(value2);
                    return (double)value1 == val2;
                }
            }
            catch (Exception excep)
            {
                // Reached on InvalidCastException or OverflowException from a Convert call.
                UnexpectedExceptionLogFactory.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType?.Name).Error(excep);
                return false;
            }

            // Reached when value1 is null or of any other type, such as decimal, sbyte or string.
            return false;
        }
    }
}
