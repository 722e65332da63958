/*
 * Base for setting classes that keep values in fields and report changes through a callback passed
 * to the constructor. SetValue writes a field by ref only when the new value differs and lies
 * within an inclusive range. It then hands the property name, filled in by CallerMemberName, to
 * the callback. A value outside the range is dropped with no notification. CheckNull and
 * RoundDecimalByUnit are helpers for subclass setters.
 */
using System;
using System.Runtime.CompilerServices;

namespace hdplcmnt
{
    public class AbstractMultiHopSetting
    {
        public delegate void NotifyPropertyChangedMethod([CallerMemberName] string propertyName = "");

        protected MultiHopSetting MultiHopSetting;

        protected NotifyPropertyChangedMethod NotifyPropertyChangedFunc;

        public AbstractMultiHopSetting(NotifyPropertyChangedMethod func)
        {
            NotifyPropertyChangedFunc = func;
        }

        /// <summary>
        /// A null callback makes notification a no-op.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = "")
        {
            if (NotifyPropertyChangedFunc != null)
            {
                NotifyPropertyChangedFunc(propertyName);
            }
        }

        /// <summary>
        /// Bounds are inclusive: a value equal to min or max passes.
        /// </summary>
        protected bool CheckValueRange<T>(T value, T min, T max, [CallerMemberName]string propertyName = "") where T : System.IComparable<T>
        {
            if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
            {
                return false;
            }
            return true;
        }

        protected void CheckNull(object value, [CallerMemberName]string propertyName = "")
        {
            if (value == null)
            {
                throw new ArgumentNullException(propertyName);
            }
        }

        /// <summary>
        /// Snaps to the nearest multiple of unit using Math.Round's default round-half-to-even: 1.3
        /// with unit 0.25 gives 5.2, then 5, then 1.25, while 1.125 gives 4.5, then 4, then 1.00. A
        /// zero unit throws DivideByZeroException.
        /// </summary>
        protected decimal RoundDecimalByUnit(decimal value, decimal unit)
        {
            return value % unit == 0 ? value : Math.Round(value / unit) * unit;
        }

        /// <summary>
        /// -1 skips the range check, so the empty sentinel can be stored; any other out-of-range
        /// value leaves data unchanged and sends no notification.
        /// </summary>
        protected void SetValue(int value, ref int data, int min, int max, [CallerMemberName]string propertyName = "")
        {
            if (data != value)
            {
                if (value != -1)
                {
                    if (!CheckValueRange(value, min, max))
                    {
                        return;
                    }
                }
                data = value;
                // CallerMemberName reports the calling property unless the caller passes the name.
                NotifyPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Unsigned variant with no sentinel: every new value must fall within min..max.
        /// </summary>
        protected void SetValue(uint value, ref uint data, uint min, uint max, [CallerMemberName]string propertyName = "")
        {
            if (data != value)
            {
                if (!CheckValueRange(value, min, max))
                {
                    return;
                }
                data = value;
                NotifyPropertyChanged(propertyName);
            }
        }
    }
}
