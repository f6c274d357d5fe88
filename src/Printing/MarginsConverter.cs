/*
 * Type converter that lets a Margins value be edited and stored as text. A string of four integers
 * separated by the culture's list separator becomes a Margins, and a Margins becomes either that
 * string or an InstanceDescriptor for code generation. A property grid can also rebuild a Margins
 * from its Left, Right, Top and Bottom sub-values through CreateInstance. Both directions fall
 * back to the current culture, so text written by ConvertTo parses back with ConvertFrom under the
 * same culture.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Printing;
using System.Globalization;
using System.Reflection;

#endregion

namespace Brabevex.Printing {
    public class MarginsConverter : ExpandableObjectConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(InstanceDescriptor) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            string data = value as string;
            // Non-string input goes to the base converter, which throws NotSupportedException for
            // source types it cannot handle.
            if (data == null) {
                return base.ConvertFrom(context, culture, value);
            }

            data = data.Trim();

            // Empty or whitespace-only text yields null rather than a Margins.
            if (data.Length == 0) {
                return null;
            }

            if (culture == null) {
                culture = CultureInfo.CurrentCulture;
            }

            // We now have a string of form "{left}, {right}, {top}, {bottom}".  First,
            // get the values in there seperately.
            //
            char sep = culture.TextInfo.ListSeparator[0];
            // Only the first character of the list separator is used; under en-US, "10, 20, 30,
            // 40" splits on the comma into four tokens.
            string[] tokens = data.Split(sep);
            int[] values = new int[tokens.Length];

            // Now convert each of the values, using the type converters.
            TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
            for (int i = 0; i < values.Length; i++) {
                // A token that is not an integer makes the int converter throw before the count
                // check below runs.
                values[i] = (int) intConverter.ConvertFromString(context, culture, tokens[i]);
            }

            // Three or five values, as in "10, 20, 30", are rejected here.
            if (values.Length != 4) {
                throw new ArgumentException("Format is invalid (left, right, top, bottom).");
            }

            return new Margins(values[0], values[1], values[2], values[3]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if (destinationType == null) {
                throw new ArgumentNullException("destinationType");
            }

            if (value is Margins) {
                if (destinationType == typeof(string)) {
                    Margins v = (Margins) value;

                    if (culture == null) {
                        culture = CultureInfo.CurrentCulture;
                    }

                    // The separator plus a space gives "10, 20, 30, 40" under en-US, the same
                    // shape that ConvertFrom splits.
                    string sep = culture.TextInfo.ListSeparator + " ";
                    TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                    string[] args = new string[4];
                    int nArg = 0;

                    // Note that ConvertToString will raise an exception if value cannot be converted to a string.
                    args[nArg++] = intConverter.ConvertToString(context, culture, v.Left);
                    args[nArg++] = intConverter.ConvertToString(context, culture, v.Right);
                    args[nArg++] = intConverter.ConvertToString(context, culture, v.Top);
                    args[nArg++] = intConverter.ConvertToString(context, culture, v.Bottom);

                    return string.Join(sep, args);
                }

                if (destinationType == typeof(InstanceDescriptor)) {
                    Margins v = (Margins) value;

                    // The four-int constructor lets generated code recreate the value as new
                    // Margins(left, right, top, bottom); if it is not found, the call falls
                    // through to the base.
                    ConstructorInfo ctor = typeof(Margins).GetConstructor(new[] {typeof(int), typeof(int), typeof(int), typeof(int)});

                    if (ctor != null) {
                        return new InstanceDescriptor(ctor, new Object[] {v.Left, v.Right, v.Top, v.Bottom});
                    }
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) {
            if (propertyValues == null) {
                throw new ArgumentNullException("propertyValues");
            }

            object left = propertyValues["Left"];
            object right = propertyValues["Right"];
            object top = propertyValues["Top"];
            object bottom = propertyValues["Bottom"];

            // Every entry must be non-null and a boxed int; a null entry or any other type throws
            // ArgumentException.
            if (left == null || right == null || bottom == null || top == null || !(left is int) || !(right is int) || !(bottom is int) || !(top is int)) {
                throw new ArgumentException("(int)Left, (int)Right, (int)Top, (int)Bottom");
            }

            return new Margins((int) left, (int) right, (int) top, (int) bottom);
        }

        /// <summary>
        /// Returning true tells the property grid to build a new Margins through CreateInstance
        /// whenever one of the sub-properties changes.
        /// </summary>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) {
            return true;
        }
    }
}
