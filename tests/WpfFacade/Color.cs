// Stand-in for WPF's PresentationCore under Mono, for the tests only: the one type that the tested
// classes' signatures name (PayBase.BrandColor is a Color?). Nothing constructs or reads it.
namespace System.Windows.Media
{
    public struct Color
    {
        public byte A;
        public byte R;
        public byte G;
        public byte B;
    }
}
