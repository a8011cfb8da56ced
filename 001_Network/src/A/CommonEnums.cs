/*
 * Three nested enums; Category and Kind reserve -1 as None for an unset value, while Mode has no
 * such entry and starts at 0.
 */
namespace A
{
    public class CommonEnums
    {
        public enum Category
        {
            None = -1,
            Category0 = 0,
            Category1 = 1,
            Category2 = 2,
            Category3 = 3,
            Category4 = 4,
            Category5 = 5,
        }

        public enum Mode
        {
            Mode0 = 0,
            Mode1 = 1,
            Mode2 = 2,
        }

        public enum Kind
        {
            None = -1,
            Kind0 = 0,
            Kind1 = 1,
            Kind2 = 2,
            Kind3 = 3,
            Kind4 = 4,
        }
    }
}
