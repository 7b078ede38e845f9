/*
 * Holds one color's red, green, blue and alpha as unchecked integers.
 */
namespace csv2map_lib
{
    public class RGBAColor
    {
        public int Red;
        public int Green;
        public int Blue;
        public int Alpha;
    }
}
