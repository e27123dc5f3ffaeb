// Stand-in for FFImageLoading.Forms, which no registry serves here: its cached image view is a
// plain Forms image with Source and Aspect; nothing is drawn or cached without a renderer.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
    }
}
