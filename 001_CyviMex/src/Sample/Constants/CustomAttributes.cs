/*
 * Defines three empty attribute classes nested in a holder class, whose only effect is whether
 * they are applied.
 */
namespace CyviMex.Sample.Constants
{
    public class CustomAttributes
    {
        public CustomAttributes()
        {
        }

        /// <summary>
        /// Without AttributeUsage, this attribute can go on any target, but only once per target.
        /// </summary>
        public class Solid : System.Attribute
        {
            public Solid()
            {

            }
        }

        public class Brands : System.Attribute
        {
            public Brands()
            {

            }
        }

        public class Regular : System.Attribute
        {
            public Regular()
            {

            }
        }
    }
}
