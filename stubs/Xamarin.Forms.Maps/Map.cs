// Stand-in for Xamarin.Forms.Maps: the map is drawn by a native renderer on the phone, which is not
// here, so the view holds nothing and shows nothing.
namespace Xamarin.Forms.Maps
{
    public class Map : View
    {
    }
}
