/*
 * Minimal record pairing a numeric ID with a title string.
 */
namespace common
{
    public class SubSchoolClass
    {
        public long ID;
        public string Title;
    }
}
