/*
 * Exposes fixed maximum lengths as static properties, each getter returning a constant, so callers
 * share one set of limits.
 */
namespace SharedKernel.AdditionalHR
{
    public class PropertiesLengthFields
    {
   

        /// <summary>
        /// Both name limits return 150, the same value for the plain and Arabic names.
        /// </summary>
        public static int NameMaxLength
        {
            get { return 150; }
        }

        public static int Arabic_NameMaxLength
        {
            get { return 150; }
        }

        /// <summary>
        /// Each numeric-named property returns the number in its name, for example _10_ returns 10.
        /// </summary>
        public static int _10_
        {
            get { return 10; }
        }

        public static int _20_
        {
            get { return 20; }
        }

        public static int _30_
        {
            get { return 30; }
        }

        public static int _50_
        {
            get { return 50; }
        }

        public static int _200_
        {
            get { return 200; }
        }

        public static int _250_
        {
            get { return 250; }
        }

        public static int _500_
        {
            get { return 500; }
        }

        public static int _1000_
        {
            get { return 1000; }
        }
        /// <summary>
        /// Declared last, out of numeric order with the others.
        /// </summary>
        public static int _100_
        {
            get { return 100; }
        }
    }
}
