#region Using directives
using System;
#endregion

namespace Quabevel
{
    /// <summary>
    /// A plain value pair. Nothing here forces Min to be less than or equal to Max.
    /// </summary>
    public struct Range<T>
    {
        public T Min;
        public T Max;
        /// <summary>
        /// Empty has both fields at default(T), which is 0 for numbers. It is a mutable static
        /// field.
        /// </summary>
        public static Range<T> Empty = new Range<T>();

        public Range(T min, T max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// A single value gives a zero-width range, so IsExact is true for it.
        /// </summary>
        public Range(T value)
        {
            Min = value;
            Max = value;
        }
    }

    internal static class Range
    {
        /// <summary>
        /// Calculates target value tolerance range by absolute distance from target.
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="d">Tolerance amount.</param>
        /// <returns>Tolerance Range.</returns>
        public static Range<double> GetRangeByTolerance(double value, double d)
        {
            // For example, value 10 with d 2 gives the range 8 to 12. A negative d gives Min
            // greater than Max.
            return new Range<double>(value - d, value + d);
        }

        /// <summary>
        /// Calculates target value tolerance range by ratio from a specific target.
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="r">Ratio factor.</param>
        /// <returns></returns>
        public static Range<double> GetRangeByRatio(double value, double r)
        {
            // The ratio is scaled by value, so a negative value flips the bounds. For example, -10
            // with r 0.1 gives -9 to -11.
            return GetRangeByTolerance(value, value * r);
        }

        /// <summary>
        /// Calculates target value tolerance range by percentage.
        /// Example: Ranges dY to (1 + p/100) * dY
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="p">Percentage value.</param>
        /// <returns>Tolerance range.</returns>
        public static Range<double> GetRangeByPercentage(double value, double p)
        {
            // For example, 200 at 5% gives 190 to 210, a spread of 5% on each side.
            return GetRangeByRatio(value, p / 100.0);
        }

        // Instance Extension Methods
        public static double Mid(this Range<double> r)
        {
            // Equal bounds are returned directly, without averaging.
            if (r.Min == r.Max)
                return r.Min;
            return (r.Min + r.Max) / 2.0;
        }
        public static bool IsExact(this Range<double> r)
        { return r.Min == r.Max; }
        /// <summary>
        /// Means both bounds are zero, which is the same as the default struct. A real range of 0
        /// to 0 also counts as empty.
        /// </summary>
        public static bool IsEmpty(this Range<double> r)
        { return r.Min == 0.0 && r.Max == 0.0; }
        public static bool IsInRange(this Range<double> r, double value)
        {
            return value >= r.Min && value <= r.Max;
        }
        public static double Constrain(this Range<double> r, double value)
        {
            // Clamps to the bounds, assuming Min is less than or equal to Max. If the bounds are
            // reversed, Min is always returned.
            return Math.Max(r.Min, Math.Min(value, r.Max));
        }

        /// <summary>
        /// Returns if the given value is within certain tolerance of the target (absolute tolerance).
        /// Example: Checks if it is within -d and +d of target (targetValue - d, targetValue + d).
        /// </summary>
        /// <param name="v">Value to test.</param>
        /// <param name="target">Target value.</param>
        /// <param name="tolerance">Tolerance amount.</param>
        /// <returns>Within tolerance.</returns>
        public static bool IsWithinToleranceOf(double v, double target, double tolerance)
        {
            // The absolute value of tolerance is used, so a negative tolerance from a negative
            // target still works. The boundary is inclusive.
            return Math.Abs(v - target) <= Math.Abs(tolerance);
        }

        /// <summary>
        /// Returns if the given value is within certain ratio of the target.
        /// Example: Checks if it is within -v*r and +v*r of target.
        /// </summary>
        /// <param name="v"></param>
        /// <param name="target"></param>
        /// <param name="ratio"></param>
        /// <returns>Within ratio.</returns>
        public static bool IsWithinRatioOf(double v, double target, double ratio)
        {
            // The tolerance is scaled by the target, not by v. For example, a target of 50 with
            // ratio 0.02 accepts 49 to 51. A target of 0 accepts only exactly 0.
            return IsWithinToleranceOf(v, target, target * ratio);
        }

        /// <summary>
        /// Returns if the given value is within certain percentage of the target.
        /// Example: Checks if it is within ((100 - p)/100)*v and ((100 + p)/100)*v of target (targetValue*((100 - p)/100), targetValue*((100 + p)/100)).
        /// </summary>
        /// <param name="v">Value to check.</param>
        /// <param name="target">Target value.</param>
        /// <param name="percentage">Tolerance perecentage by range.</param>
        /// <returns>Within Percentage.</returns>
        public static bool IsWithinPercentageOf(double v, double target, double percentage)
        {
            // For example, a target of 30 at 1% accepts 29.7 to 30.3.
            return IsWithinRatioOf(v, target, percentage / 100.0);
        }

        /// <summary>
        /// Calculates target value tolerance range by absolute distance from target.
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="d">Tolerance amount.</param>
        /// <returns>Tolerance Range.</returns>
        public static Range<float> GetRangeByTolerance(float value, double d)
        {
            // The tolerance is cast to float before adding, so very small tolerances can be lost
            // against large values.
            return new Range<float>(value - (float)d,
                value + (float)d);
        }

        /// <summary>
        /// Calculates target value tolerance range by ratio from a specific target.
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="r">Ratio factor.</param>
        /// <returns></returns>
        public static Range<float> GetRangeByRatio(float value, double r)
        {
            return GetRangeByTolerance(value, value * r);
        }

        /// <summary>
        /// Calculates target value tolerance range by percentage.
        /// Example: Ranges dY to (1 + p/100) * dY
        /// </summary>
        /// <param name="value">Target value.</param>
        /// <param name="p">Percentage value.</param>
        /// <returns>Tolerance range.</returns>
        public static Range<float> GetRangeByPercentage(float value, double p)
        {
            return GetRangeByRatio(value, p / 100.0);
        }

        // Instance Extension Methods
        public static float Mid(this Range<float> r)
        {
            if (r.Min == r.Max)
                return r.Min;
            return (r.Min + r.Max) / 2.0f;
        }
        public static bool IsExact(this Range<float> r)
        { return r.Min == r.Max; }
        public static bool IsEmpty(this Range<float> r)
        { return r.Min == 0.0 && r.Max == 0.0; }
        public static bool IsInRange(this Range<float> r, float value)
        {
            return value >= r.Min && value <= r.Max;
        }
        public static float Constrain(this Range<float> r, float value)
        {
            return Math.Max(r.Min, Math.Min(value, r.Max));
        }

        /// <summary>
        /// Returns if the given value is within certain tolerance of the target (absolute tolerance).
        /// Example: Checks if it is within -d and +d of target (targetValue - d, targetValue + d).
        /// </summary>
        /// <param name="v">Value to test.</param>
        /// <param name="target">Target value.</param>
        /// <param name="tolerance">Tolerance amount.</param>
        /// <returns>Within tolerance.</returns>
        public static bool IsWithinToleranceOf(float v, float target, double tolerance)
        {
            // The float difference is computed in float before it is widened to double for the
            // comparison.
            return Math.Abs(v - target) <= Math.Abs(tolerance);
        }

        /// <summary>
        /// Returns if the given value is within certain ratio of the target.
        /// Example: Checks if it is within -v*r and +v*r of target.
        /// </summary>
        /// <param name="v"></param>
        /// <param name="target"></param>
        /// <param name="ratio"></param>
        /// <returns>Within ratio.</returns>
        public static bool IsWithinRatioOf(float v, float target, double ratio)
        {
            // The tolerance is computed in double from the float target.
            return IsWithinToleranceOf(v, target, target * ratio);
        }

        /// <summary>
        /// Returns if the given value is within certain percentage of the target.
        /// Example: Checks if it is within ((100 - p)/100)*v and ((100 + p)/100)*v of target (targetValue*((100 - p)/100), targetValue*((100 + p)/100)).
        /// </summary>
        /// <param name="v">Value to check.</param>
        /// <param name="target">Target value.</param>
        /// <param name="percentage">Tolerance perecentage by range.</param>
        /// <returns>Within Percentage.</returns>
        public static bool IsWithinPercentageOf(float v, float target, double percentage)
        {
            return IsWithinRatioOf(v, target, percentage / 100.0);
        }

        // Instance Extension Methods
        public static int Mid(this Range<int> r)
        {
            if (r.Min == r.Max)
                return r.Min;
            // Integer division rounds toward zero, so 3 and 6 give 4, and -3 and 0 give -1. The
            // sum can overflow for bounds near int.MaxValue.
            return (r.Min + r.Max) / 2;
        }
        public static bool IsExact(this Range<int> r)
        { return r.Min == r.Max; }
        public static bool IsEmpty(this Range<int> r)
        { return r.Min == 0 && r.Max == 0; }
        /// <summary>
        /// Takes a float, so fractional values between the integer bounds also count as in range.
        /// </summary>
        public static bool IsInRange(this Range<int> r, float value)
        {
            return value >= r.Min && value <= r.Max;
        }
        public static int Constrain(this Range<int> r, int value)
        {
            return Math.Max(r.Min, Math.Min(value, r.Max));
        }
    }
}
